/*
 * Draws the collapsed tree-view box control. The data is the thumbnail data when the page allows
 * it, otherwise the cached element data. The box then shows either the StiLocHelper.LocAll entry
 * or the first fetched item, followed by the drop-down button. PaintContent wraps the drawing in a
 * saved graphics state and clip. It records success or the exception message in StiErrorStack
 * under the element key, and paints an error state instead of letting the exception escape.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using System.Drawing.Drawing2D;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using System;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public partial class StiTreeViewBoxElementGdiPainter : StiControlElementGdiPainter
    {
        #region methods.override
        public override void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
            // The element's error entry is reset before painting, so an error from an earlier pass
            // does not linger if this pass succeeds.
            StiErrorStack.SetOk(element.GetKey());

            var gs = g.Save();
            try
            {
                // The clip is set to the full rect first; ApplyCornerRadiusAndSetClip then returns
                // the rect that the rest of the drawing uses.
                g.SetClip(rect.ToRectangleF());
                rect = StiElementGdiPainter.ApplyCornerRadiusAndSetClip(g, rect, element);

                var dataTable = StiDbsThumbnaiModelHelper.AllowPage(element.Page) 
                    ? StiThumbnailDataHelper.Get(element) 
                    : StiElementDataCache.GetOrCreateWithProgress(element, StiDataRequestOption.All);

                // When there is no result, PaintNoResult replaces the whole box.
                if (IsNoResult(element, dataTable)) 
                { 
                    PaintNoResult(g, rect, element); 
                    return; 
                }

                PaintTreeViewBox(g, rect, element as StiTreeViewBoxElement, dataTable);
            }
            catch (Exception error)
            {
                StiErrorStack.SetError(element.GetKey(), error.Message);
                PaintError(g, rect.ToRectangleF(), element);
            }
            finally
            {
                // Restoring in finally undoes the clip after an early return or a caught error as
                // well.
                g.Restore(gs);
            }
        }
        #endregion

        #region methods
        private void PaintTreeViewBox(Graphics g, RectangleD rect, StiTreeViewBoxElement element, StiDataTable dataTable)
        {
            // Missing or empty data leaves the box blank, with no button.
            if (dataTable == null || dataTable.Rows.Count == 0)
                return;

            var realScaleElement = (float)StiElementScale.Factor(element);
            // realScaleElement scales only the font size, while scale also includes the global
            // StiScale factor and is used for geometry. For example, element factor 1.5 with
            // global factor 2 gives a font ×1.5 and geometry ×3.
            var scale = realScaleElement * StiScale.Factor;

            var font = GetFont(element) as Font;

            using (var sf = new System.Drawing.StringFormat())
            using (var newFont = StiFontUtils.ChangeFontSize(font, font.Size * realScaleElement))
            {
                // NoWrap with centred line alignment keeps the text on one vertically centred
                // line.
                sf.FormatFlags = StringFormatFlags.NoWrap;
                sf.LineAlignment = StringAlignment.Center;

                if (element.ShowAllValue)
                {
                    Color foreColor, backColor;
                    // In Single mode the All entry uses the selected colours and is centred
                    // horizontally; otherwise it uses the normal colours and the StringFormat
                    // default near alignment.
                    if (element.SelectionMode == StiItemSelectionMode.Single)
                    {
                        foreColor = GetSelectedForeColor(element);
                        backColor = GetSelectedBackColor(element);
                        sf.Alignment = StringAlignment.Center;
                    }
                    else
                    {
                        foreColor = GetForeColor(element);
                        backColor = GetBackColor(element);
                    }

                    PaintItem(g, rect.ToRectangleF(), element, StiLocHelper.LocAll, StiLocHelper.LocAll, newFont, foreColor, backColor, sf, (float)scale);
                }
                else
                {
                    var items = StiTreeViewHelper.FetchItems(dataTable, element.ShowBlanks, 1, true);
                    // If FetchItems returns null or nothing, no text is painted, but the button
                    // below is still drawn.
                    var firstItem = items?.FirstOrDefault();

                    var glyphColor = GetForeColor(element);
                    if (firstItem != null)
                    {
                        // The item key is passed for both text arguments and drawn in the fore
                        // colour over a transparent background.
                        PaintItem(g, rect.ToRectangleF(), element, firstItem.Key, firstItem.Key, newFont, glyphColor, Color.Transparent, sf, (float)scale);
                    }
                }

                PaintButton(g, rect.ToRectangleF(), element, (float)scale, true);
            }
        }
        #endregion
    }
}

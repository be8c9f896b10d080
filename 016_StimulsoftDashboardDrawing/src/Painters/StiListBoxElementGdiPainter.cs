using System;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// The GDI painter of the list box element: its items ("All" first where the element shows it) one after another in
    /// rows (side by side in a horizontal list), each with a checked box where many items can be selected.
    /// </summary>
    public class StiListBoxElementGdiPainter : StiControlElementGdiPainter
    {
        public override void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
            StiErrorStack.SetOk(element.GetKey());
            var state = g.Save();
            try
            {
                g.SetClip(rect.ToRectangleF());
                var dataTable = StiDbsThumbnaiModelHelper.AllowPage(element.Page)
                    ? StiThumbnailDataHelper.Get(element)
                    : StiElementDataCache.GetOrCreateWithProgress(element, StiDataRequestOption.All);

                if (IsNoResult(element, dataTable))
                    PaintNoResult(g, rect, element);
                else
                    PaintItems(g, rect.ToRectangleF(), (StiListBoxElement)element, dataTable);
            }
            catch (Exception e)
            {
                StiErrorStack.SetError(element.GetKey(), e.Message);
                PaintError(g, rect.ToRectangleF(), element);
            }
            finally
            {
                g.Restore(state);
            }
        }

        private void PaintItems(Graphics g, RectangleF rect, StiListBoxElement element, StiDataTable dataTable)
        {
            var labels = StiListBoxHelper.FetchItems(element, dataTable, element.ShowBlanks)?.Select(i => i.ToString()).ToList();
            if (labels == null) return;
            if (element.ShowAllValue) labels.Insert(0, StiLocHelper.LocAll);

            var realScaleElement = (float)StiElementScale.Factor(element);
            var scale = (float)(realScaleElement * StiScale.Factor);
            var isHorizontal = element.Orientation == StiItemOrientation.Horizontal;
            var itemSize = isHorizontal ? new SizeF(rect.Width / Math.Max(labels.Count, 1), rect.Height) : new SizeF(rect.Width, StiElementConsts.ListBox.ItemHeight * scale);
            var drawCheckBox = element.SelectionMode == StiItemSelectionMode.Multiple;
            var glyphSize = 16f * scale;

            var font = GetFont(element);
            using (var sf = new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            using (var newFont = StiFontUtils.ChangeFontSize(font, font.Size * realScaleElement))
            {
                for (var index = 0; index < labels.Count; index++)
                {
                    var itemRect = isHorizontal
                        ? new RectangleF(rect.X + index * itemSize.Width, rect.Y, itemSize.Width, itemSize.Height)
                        : new RectangleF(rect.X, rect.Y + index * itemSize.Height, itemSize.Width, itemSize.Height);
                    if (itemRect.Top >= rect.Bottom) break;

                    var textRect = RectangleF.Inflate(itemRect, -2 * scale, 0);
                    if (drawCheckBox)
                    {
                        StiCheckPainter.PaintCheckBox(g, new RectangleD(itemRect.X + 4 * scale, itemRect.Y + (itemRect.Height - glyphSize) / 2, glyphSize, glyphSize),
                            StiCheckState.Checked, GetGlyphColor(element), false, scale);
                        textRect.X += glyphSize + 6 * scale;
                        textRect.Width -= glyphSize + 6 * scale;
                    }

                    StiDrawing.DrawString(g, labels[index], newFont, GetForeColor(element), textRect, sf);
                }
            }
        }
    }
}

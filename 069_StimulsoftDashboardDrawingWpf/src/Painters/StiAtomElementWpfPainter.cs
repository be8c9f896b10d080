/*
 * Paints a data-backed dashboard element into a WPF DrawingContext. PaintContent clips to the
 * element bounds, clears the element's error entry and calls PaintAtom. PaintAtom fetches data and
 * either draws the no-result placeholder or hands the data to StiWpfElementAtom. Any exception is
 * recorded against the element key and drawn as an error instead.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public abstract class StiAtomElementWpfPainter : StiElementWpfPainter
    {
        #region Methods
        public override void PaintContent(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            // The entry is cleared first so a failure from an earlier paint is not still reported
            // after a successful one.
            StiErrorStack.SetOk(((Base.IStiAppCell)element).GetKey());
            try
            {
                dc.PushClip(new RectangleGeometry { Rect = rect.ToRect() });
                PaintAtom(dc, rect, element);
            }
            catch (Exception e)
            {
                StiErrorStack.SetError(((Base.IStiAppCell)element).GetKey(), e.Message);
                PaintError(dc, rect.ToRectangleF(), element);
            }
            finally
            {
                // Pops the clip pushed above on both the success and error paths, keeping the
                // DrawingContext push/pop stack balanced.
                dc.Pop();
            }
        }

        public virtual void PaintAtom(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            StiDataTable dataTable = null;

            // Thumbnail pages take data from the thumbnail helper. Other queryable elements load
            // data synchronously, and a null result ends painting with nothing drawn.
            // Non-queryable elements go on with a null table.
            if (StiDbsThumbnaiModelHelper.AllowPage(element.Page))
            {
                dataTable = StiWpfThumbnailDataHelper.Get(element);
            }
            else if(element.IsQuerable)
            {
                dataTable = StiElementDataCache.GetOrCreateWithProgress(element, StiDataRequestOption.ForcedAwait);
                if (dataTable == null) return;
            }

            #region No Result
            if (IsNoResult(element, dataTable))
            {
                PaintNoResult(dc, rect, element);
                return;
            }
            #endregion

            #region Empty Data
            if (IsNoResult(element, dataTable))
            {
                PaintNoResult(dc, rect, element);
                return;
            }
            #endregion

            StiWpfElementAtom.PaintElement(dc, rect, element, dataTable);
        }
        #endregion
    }
}

/*
 * Zoom commands for the designer. The fit commands measure the current page view and the current
 * page, compute a scale that fits the page inside the view minus a margin, round it to two
 * decimals and pass it to designer.SetZoom. Every command then rebuilds the report through
 * designer.Builder. Four of the five catch exceptions and show them through StiExceptionProvider,
 * while SetZoom with an explicit value lets them propagate to the caller.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Controls;
using System;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        #region Zoom
        public sealed class Zoom
        {
            #region Invoke
            /// <summary>
            /// Fits the whole page. Page width and height are converted with ConvertToHInches and
            /// scaled by StiScaleUI.Factor, a 40-unit margin scaled by StiScaleUI.X or Y is
            /// subtracted from the view size, and the smaller ratio wins. Example with every scale
            /// factor 1: a view of 840 by 640 and a page of 800 by 1000 give 800/800 = 1.0 and
            /// 600/1000 = 0.6, so the zoom is 0.6.
            /// </summary>
            public static void SetZoomOnePage(StiDesignerControl designer)
            {
                try
                {
                    var pageView = designer.PageView.GetCurrentPageView();
                    // With no page view yet there is nothing to measure, so the command returns
                    // without changing the zoom or rebuilding.
                    if (pageView == null) return;

                    var page = designer.Report.GetCurrentPage();
                    var pageWidth = page.Unit.ConvertToHInches(page.DisplayRectangle.Width) * StiScaleUI.Factor;
                    var pageHeight = page.Unit.ConvertToHInches(page.DisplayRectangle.Height) * StiScaleUI.Factor;
                    var pageViewWidth = pageView.Width;
                    var pageViewHeight = pageView.Height;
                    var widthZoom = (pageViewWidth - (40d * StiScaleUI.X)) / pageWidth;
                    var heightZoom = (pageViewHeight - (40d * StiScaleUI.Y)) / pageHeight;
                    designer.SetZoom((float)Math.Round(Math.Min(widthZoom, heightZoom), 2));
                    designer.Builder.BuildReport(true);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            /// <summary>
            /// Same computation using the width ratio only, so the page can extend past the view
            /// vertically.
            /// </summary>
            public static void SetZoomPageWidth(StiDesignerControl designer)
            {
                try
                {
                    var pageView = designer.PageView.GetCurrentPageView();
                    if (pageView == null) return;

                    var page = designer.Report.GetCurrentPage();
                    var width = page.Unit.ConvertToHInches(page.DisplayRectangle.Width) * StiScaleUI.Factor;
                    var pageViewWidth = pageView.Width;
                    designer.SetZoom(Math.Round((pageViewWidth - (40d * StiScaleUI.X)) / width, 2));
                    designer.Builder.BuildReport(true);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            /// <summary>
            /// Height-only counterpart of SetZoomPageWidth, so the page can extend past the view
            /// horizontally.
            /// </summary>
            public static void SetZoomPageHeight(StiDesignerControl designer)
            {
                try
                {
                    var pageView = designer.PageView.GetCurrentPageView();
                    if (pageView == null) return;

                    var page = designer.Report.GetCurrentPage();
                    var height = page.Unit.ConvertToHInches(page.DisplayRectangle.Height) * StiScaleUI.Factor;
                    int pageViewHeight = pageView.Height;
                    designer.SetZoom(Math.Round((pageViewHeight - (40d * StiScaleUI.Y)) / height, 2));
                    designer.Builder.BuildReport(true);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            public static void SetZoom100(StiDesignerControl designer)
            {
                try
                {
                    designer.SetZoom(1f);
                    designer.Builder.BuildReport(true);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            /// <summary>
            /// Passes the value through unrounded and without a try/catch, so any exception from
            /// SetZoom or BuildReport reaches the caller.
            /// </summary>
            public static void SetZoom(StiDesignerControl designer, double value)
            {
                designer.SetZoom(value);
                designer.Builder.BuildReport(true);
            }
            #endregion
        }
        #endregion
    }
}

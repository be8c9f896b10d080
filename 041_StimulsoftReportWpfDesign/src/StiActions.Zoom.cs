/*
 * Sets the designer's zoom, either to a given factor or to one computed so the current page fits
 * the visible page view by width, height or both. The fit methods convert the page's
 * DisplayRectangle with its Unit's ConvertToHInches, subtract a 40-unit margin from the view size,
 * divide, and round to two decimals before calling designer.SetZoom. Each method catches any
 * exception and passes it to StiWpfExceptionProvider.Show instead of letting it escape.
 */
using System;
using System.Windows;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.Exceptions;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiActions
    {

        #region Zoom

        public sealed class Zoom
        {
            #region Methods

            public static void SetZoomOnePage(StiWpfDesignerControl designer)
            {
                try
                {                    
                    // Without a current page view nothing is computed and the zoom stays as it
                    // was.
                    var pageView = designer.PageView.GetCurrentPageView();
                    if (pageView != null)
                    {
                        var width = designer.Report.GetCurrentPage().Unit.ConvertToHInches(designer.Report.GetCurrentPage().DisplayRectangle.Width);
                        var height = designer.Report.GetCurrentPage().Unit.ConvertToHInches(designer.Report.GetCurrentPage().DisplayRectangle.Height);
                        var desirWidth = pageView.Width;
                        var desirHeight = pageView.Height;

                        // For example, a view 840 wide and a page 800 wide give (840 - 40) / 800 =
                        // 1.0, and a view 1140 high and a page 1200 high give 1100 / 1200 ≈
                        // 0.9167.
                        var xZoom = (desirWidth - 40) / width;
                        var yZoom = (desirHeight - 40) / height;

                        // Taking the smaller factor keeps the whole page inside the view on both
                        // axes; in the example Min gives 0.9167, which rounds to 0.92 and is cast
                        // to float for SetZoom.
                        designer.SetZoom((float)Math.Round(Math.Min(xZoom, yZoom), 2));
                    }
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void SetZoomPageWidth(StiWpfDesignerControl designer)
            {
                try
                {
                    var pageView = designer.PageView.GetCurrentPageView();
                    if (pageView != null)
                    {
                        var width = designer.Report.GetCurrentPage().Unit.ConvertToHInches(designer.Report.GetCurrentPage().DisplayRectangle.Width);
                        var desirWidth = pageView.Width;

                        // Only the width is fitted here, and the page height is not considered, so
                        // the page may be taller than the view.
                        var xZoom = (desirWidth - 40) / width;

                        designer.SetZoom(Math.Round(xZoom, 2));
                    }
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void SetZoomPageHeight(StiWpfDesignerControl designer)
            {
                try
                {
                    var pageView = designer.PageView.GetCurrentPageView();
                    if (pageView != null)
                    {
                        var height = designer.Report.GetCurrentPage().Unit.ConvertToHInches(designer.Report.GetCurrentPage().DisplayRectangle.Height);
                        var desirHeight = pageView.Height;

                        // Mirrors the width fit using heights; a page 1200 high in a view 1140
                        // high gives 1100 / 1200, which rounds to 0.92.
                        var yZoom = (desirHeight - 40) / height;

                        designer.SetZoom(Math.Round(yZoom, 2));
                    }
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// The fit methods compute zoom as a plain ratio of view size to page size, so 1 here
            /// is the unscaled size.
            /// </summary>
            public static void SetZoom100(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.SetZoom(1f);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Passes value to designer.SetZoom unchanged, with no range check or rounding here, so
            /// any limits rest with SetZoom.
            /// </summary>
            public static void SetZoom(StiWpfDesignerControl designer, double value)
            {
                try
                {
                    designer.SetZoom(value);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            #endregion
        }

        #endregion
    }
}

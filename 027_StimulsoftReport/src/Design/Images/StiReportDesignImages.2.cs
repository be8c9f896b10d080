/*
 * Exposes named accessors for designer icons. The nested static classes Actions and Charts each
 * turn a method call into a fixed string key and pass it, with the requested size and cache flag,
 * to the shared helpers GetImage and GetChartImage, which produce the returned Image. The
 * accessors hold no state; each is a one-line pass-through, so the result for a given key depends
 * only on those helpers. Action keys take the form "Actions.<Name>", while chart keys are the bare
 * chart-type name. Only Sort and TopN also forward an error-processing mode and an optional
 * control theme.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Helpers;
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        #region Actions

        /// <summary>
        /// Groups the action icons. In every accessor here, the key text after "Actions." matches
        /// the method name exactly, so a new action icon is added by copying one method and
        /// changing both the name and the string together.
        /// </summary>
        public static class Actions
        {
            /// <summary>
            /// Callers that omit the arguments get StiImageSize.Size24 with allowCache true. Both
            /// values are forwarded unchanged, so what a false cache flag does is decided entirely
            /// by GetImage.
            /// </summary>
            public static Image RestoreDefaultBlockly(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                // The $@ prefix has no interpolation holes, so the argument is the plain constant
                // "Actions.RestoreDefaultBlockly". Only this string, not the method name, reaches
                // GetImage.
                return GetImage($@"Actions.RestoreDefaultBlockly", size, allowCache);
            }

            /// <summary>
            /// This is one of eight RestoreDefault accessors that differ only in the suffix of
            /// their key. Here the call passes "Actions.RestoreDefaultDataAdapters".
            /// </summary>
            public static Image RestoreDefaultDataAdapters(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RestoreDefaultDataAdapters", size, allowCache);
            }

            /// <summary>
            /// Passes the key "Actions.RestoreDefaultDesignerSettings". It keeps the same default
            /// size and cache flag as its neighbours.
            /// </summary>
            public static Image RestoreDefaultDesignerSettings(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RestoreDefaultDesignerSettings", size, allowCache);
            }

            /// <summary>
            /// Passes the key "Actions.RestoreDefaultGisMap". It has the same signature as the
            /// other RestoreDefault accessors.
            /// </summary>
            public static Image RestoreDefaultGisMap(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RestoreDefaultGisMap", size, allowCache);
            }

            /// <summary>
            /// Passes the key "Actions.RestoreDefaultNuGet".
            /// </summary>
            public static Image RestoreDefaultNuGet(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RestoreDefaultNuGet", size, allowCache);
            }

            /// <summary>
            /// Passes the key "Actions.RestoreDefaultSchedulerLogs".
            /// </summary>
            public static Image RestoreDefaultSchedulerLogs(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RestoreDefaultSchedulerLogs", size, allowCache);
            }

            /// <summary>
            /// Passes the key "Actions.RestoreDefaultThumbnails".
            /// </summary>
            public static Image RestoreDefaultThumbnails(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RestoreDefaultThumbnails", size, allowCache);
            }

            /// <summary>
            /// This is the last RestoreDefault accessor, passing
            /// "Actions.RestoreDefaultWindowsSettings".
            /// </summary>
            public static Image RestoreDefaultWindowsSettings(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RestoreDefaultWindowsSettings", size, allowCache);
            }

            /// <summary>
            /// RetrieveColumnsDown and RetrieveColumnsPlus are two separate keys, so each returns
            /// whatever GetImage yields for its own name.
            /// </summary>
            public static Image RetrieveColumnsDown(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RetrieveColumnsDown", size, allowCache);
            }

            /// <summary>
            /// Passes "Actions.RetrieveColumnsPlus". Calling it with no arguments is the same as
            /// calling it with (StiImageSize.Size24, true).
            /// </summary>
            public static Image RetrieveColumnsPlus(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RetrieveColumnsPlus", size, allowCache);
            }

            /// <summary>
            /// Run, RunQuery, RunQueryBuilder and RunStyleDesigner share a prefix in their names,
            /// but each sends its own full key. No lookup is shared between them in this code.
            /// </summary>
            public static Image Run(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Run", size, allowCache);
            }

            public static Image RunQuery(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RunQuery", size, allowCache);
            }

            public static Image RunQueryBuilder(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RunQueryBuilder", size, allowCache);
            }

            public static Image RunStyleDesigner(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.RunStyleDesigner", size, allowCache);
            }

            /// <summary>
            /// Passes "Actions.SaveFile". A caller wanting another size passes a different
            /// StiImageSize value, which reaches GetImage unchanged.
            /// </summary>
            public static Image SaveFile(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SaveFile", size, allowCache);
            }

            public static Image Script(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Script", size, allowCache);
            }

            /// <summary>
            /// Passes "Actions.Search".
            /// </summary>
            public static Image Search(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Search", size, allowCache);
            }

            public static Image SelectColumn(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SelectColumn", size, allowCache);
            }

            /// <summary>
            /// Passes "Actions.SelectedMulticolor". It sits among the Select accessors, but member
            /// order in this static class has no effect on which image is returned.
            /// </summary>
            public static Image SelectedMulticolor(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SelectedMulticolor", size, allowCache);
            }

            public static Image SelectPermissions(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SelectPermissions", size, allowCache);
            }

            public static Image SelectRow(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SelectRow", size, allowCache);
            }

            /// <summary>
            /// The key "Actions.Series" is separate from the chart key "SeriesNew" further down,
            /// which goes through GetChartImage instead.
            /// </summary>
            public static Image Series(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Series", size, allowCache);
            }

            public static Image SetCulture(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SetCulture", size, allowCache);
            }

            /// <summary>
            /// Passes "Actions.Settings".
            /// </summary>
            public static Image Settings(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Settings", size, allowCache);
            }

            public static Image SetupPage(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SetupPage", size, allowCache);
            }

            public static Image Share(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Share", size, allowCache);
            }

            /// <summary>
            /// Unlike most accessors in this class, Sort exposes throwError (default
            /// StiErrorProcessing.None) and a nullable controlTheme (default null) and forwards
            /// both to the five-argument GetImage call. Accessors that make the three-argument call
            /// leave both choices to GetImage.
            /// </summary>
            public static Image Sort(StiImageSize size = StiImageSize.Size24, bool allowCache = true, StiErrorProcessing throwError = StiErrorProcessing.None, StiControlTheme? controlTheme = null)
            {
                // Traced with no arguments, Sort() calls GetImage("Actions.Sort",
                // StiImageSize.Size24, true, StiErrorProcessing.None, null). Passing a theme
                // changes only the last argument.
                return GetImage($@"Actions.Sort", size, allowCache, throwError, controlTheme);
            }

            /// <summary>
            /// SortAndFilter uses the short signature, so, unlike Sort, it cannot forward an error
            /// mode or a theme.
            /// </summary>
            public static Image SortAndFilter(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SortAndFilter", size, allowCache);
            }

            /// <summary>
            /// SortAZ and SortZA are distinct keys that differ only in letter order.
            /// </summary>
            public static Image SortAZ(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SortAZ", size, allowCache);
            }

            public static Image SortZA(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SortZA", size, allowCache);
            }

            /// <summary>
            /// Passes "Actions.Struct".
            /// </summary>
            public static Image Struct(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Struct", size, allowCache);
            }

            public static Image Swap(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Swap", size, allowCache);
            }

            /// <summary>
            /// SwapCells has its own key and is not derived from the Swap key above it.
            /// </summary>
            public static Image SwapCells(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.SwapCells", size, allowCache);
            }

            /// <summary>
            /// Passes "Actions.Synchronize".
            /// </summary>
            public static Image Synchronize(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Synchronize", size, allowCache);
            }

            public static Image TextFormat(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.TextFormat", size, allowCache);
            }
 
            /// <summary>
            /// TopN mirrors Sort. It has the same extended parameters and defaults and the same
            /// five-argument call, differing only in the key "Actions.TopN".
            /// </summary>
            public static Image TopN(StiImageSize size = StiImageSize.Size24, bool allowCache = true, StiErrorProcessing throwError = StiErrorProcessing.None, StiControlTheme? controlTheme = null)
            {
                // With a theme given, for example TopN(StiImageSize.Size24, true,
                // StiErrorProcessing.None, theme), the wrapped theme value is passed straight
                // through to GetImage.
                return GetImage($@"Actions.TopN", size, allowCache, throwError, controlTheme);
            }

            public static Image VerticalPlacement(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.VerticalPlacement", size, allowCache);
            }

            /// <summary>
            /// View, ViewData, ViewDesktop and ViewMobile each pass their own "Actions."-prefixed
            /// key.
            /// </summary>
            public static Image View(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.View", size, allowCache);
            }

            public static Image ViewData(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.ViewData", size, allowCache);
            }

            public static Image ViewDesktop(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.ViewDesktop", size, allowCache);
            }

            public static Image ViewMobile(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.ViewMobile", size, allowCache);
            }

            /// <summary>
            /// The three view-mode accessors pass "Actions.ViewModeContinuous",
            /// "Actions.ViewModeMultiplePages" and "Actions.ViewModeSinglePage" respectively.
            /// </summary>
            public static Image ViewModeContinuous(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.ViewModeContinuous", size, allowCache);
            }

            public static Image ViewModeMultiplePages(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.ViewModeMultiplePages", size, allowCache);
            }

            public static Image ViewModeSinglePage(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.ViewModeSinglePage", size, allowCache);
            }

            /// <summary>
            /// Passes "Actions.Warning". It is an ordinary action icon routed through GetImage like
            /// the rest of this class.
            /// </summary>
            public static Image Warning(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Warning", size, allowCache);
            }

            /// <summary>
            /// The four Zoom accessors send "Actions.Zoom100", "Actions.ZoomHeight",
            /// "Actions.ZoomSize" and "Actions.ZoomWidth".
            /// </summary>
            public static Image Zoom100(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.Zoom100", size, allowCache);
            }

            public static Image ZoomHeight(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.ZoomHeight", size, allowCache);
            }

            public static Image ZoomSize(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetImage($@"Actions.ZoomSize", size, allowCache);
            }

            public static Image ZoomWidth(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                // This is the last action key, "Actions.ZoomWidth", after which the Actions class
                // closes.
                return GetImage($@"Actions.ZoomWidth", size, allowCache);
            }
        }

        #endregion

        #region Charts

        /// <summary>
        /// Groups the chart-type icons. Each accessor passes the bare type name with no
        /// "Actions."-style prefix to GetChartImage, together with size and allowCache only. No
        /// chart accessor takes an error mode or a theme.
        /// </summary>
        public static class Charts
        {
            /// <summary>
            /// Traced with no arguments, Area() calls GetChartImage("Area", StiImageSize.Size24,
            /// true).
            /// </summary>
            public static Image Area(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Area", size, allowCache);
            }
            
            /// <summary>
            /// Area3D keeps the capital D in its key, as Line3D and ClusteredColumn3D do.
            /// </summary>
            public static Image Area3D(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Area3D", size, allowCache);
            }

            public static Image BoxAndWhisker(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"BoxAndWhisker", size, allowCache);
            }

            public static Image Bubble(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Bubble", size, allowCache);
            }

            public static Image Candlestick(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Candlestick", size, allowCache);
            }

            /// <summary>
            /// ClusteredBar, ClusteredColumn and ClusteredColumn3D are three distinct keys, each
            /// matching its method name.
            /// </summary>
            public static Image ClusteredBar(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"ClusteredBar", size, allowCache);
            }
            
            public static Image ClusteredColumn(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"ClusteredColumn", size, allowCache);
            }
            
            public static Image ClusteredColumn3D(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"ClusteredColumn3D", size, allowCache);
            }
            
            public static Image Doughnut(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Doughnut", size, allowCache);
            }

            /// <summary>
            /// The FullStacked accessors each pass a key beginning with "FullStacked" followed by
            /// the series shape, such as "FullStackedArea" here.
            /// </summary>
            public static Image FullStackedArea(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"FullStackedArea", size, allowCache);
            }

            public static Image FullStackedBar(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"FullStackedBar", size, allowCache);
            }

            public static Image FullStackedColumn(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"FullStackedColumn", size, allowCache);
            }

            public static Image FullStackedColumn3D(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"FullStackedColumn3D", size, allowCache);
            }

            public static Image FullStackedLine(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"FullStackedLine", size, allowCache);
            }

            public static Image FullStackedSpline(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"FullStackedSpline", size, allowCache);
            }
            
            public static Image FullStackedSplineArea(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"FullStackedSplineArea", size, allowCache);
            }

            /// <summary>
            /// Passes "Funnel". The weighted variant further down uses the separate key
            /// "FunnelWeightedSlices".
            /// </summary>
            public static Image Funnel(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Funnel", size, allowCache);
            }

            /// <summary>
            /// Sankey sits between the two funnel accessors, but the order has no effect, since
            /// each method only supplies its own key.
            /// </summary>
            public static Image Sankey(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Sankey", size, allowCache);
            }

            public static Image FunnelWeightedSlices(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"FunnelWeightedSlices", size, allowCache);
            }

            public static Image Gantt(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Gantt", size, allowCache);
            }

            public static Image Histogram(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Histogram", size, allowCache);
            }

            public static Image Line(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Line", size, allowCache);
            }

            public static Image Line3D(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Line3D", size, allowCache);
            }

            /// <summary>
            /// Passes "Pareto".
            /// </summary>
            public static Image Pareto(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Pareto", size, allowCache);
            }

            /// <summary>
            /// Pictorial and PictorialStacked send separate keys.
            /// </summary>
            public static Image Pictorial(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Pictorial", size, allowCache);
            }

            public static Image PictorialStacked(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"PictorialStacked", size, allowCache);
            }

            public static Image Pie(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Pie", size, allowCache);
            }

            /// <summary>
            /// The key is passed exactly as "Pie3d", with a lower-case d, unlike "Area3D" and
            /// "Line3D". Keep the string as written when editing, because this string, not the
            /// method name, is what GetChartImage receives.
            /// </summary>
            public static Image Pie3d(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Pie3d", size, allowCache);
            }
            
            /// <summary>
            /// The three radar accessors pass "RadarArea", "RadarLine" and "RadarPoint".
            /// </summary>
            public static Image RadarArea(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"RadarArea", size, allowCache);
            }

            public static Image RadarLine(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"RadarLine", size, allowCache);
            }

            public static Image RadarPoint(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"RadarPoint", size, allowCache);
            }

            /// <summary>
            /// Polar and PolarStacked follow the same one-line pattern with their own keys.
            /// </summary>
            public static Image Polar(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Polar", size, allowCache);
            }

            public static Image PolarStacked(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"PolarStacked", size, allowCache);
            }

            /// <summary>
            /// Range and RangeBar are distinct keys, and SplineRange at the end of the class is a
            /// third.
            /// </summary>
            public static Image Range(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Range", size, allowCache);
            }

            public static Image RangeBar(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"RangeBar", size, allowCache);
            }

            public static Image Ribbon(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Ribbon", size, allowCache);
            }

            /// <summary>
            /// Scatter, ScatterLine and ScatterSpline each forward their own name as the key.
            /// </summary>
            public static Image Scatter(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Scatter", size, allowCache);
            }

            public static Image ScatterLine(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"ScatterLine", size, allowCache);
            }

            public static Image ScatterSpline(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"ScatterSpline", size, allowCache);
            }

			/// <summary>
			/// SeriesNew goes through GetChartImage with the key "SeriesNew", not through the
			/// action helper used by Actions.Series.
			/// </summary>
			public static Image SeriesNew(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"SeriesNew", size, allowCache);
            }

            public static Image Spline(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"Spline", size, allowCache);
            }

            /// <summary>
            /// Passes "SplineArea", which is separate from "FullStackedSplineArea" above.
            /// </summary>
            public static Image SplineArea(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"SplineArea", size, allowCache);
            }
            
            /// <summary>
            /// This is the last chart accessor, passing "SplineRange" with the same default size
            /// and cache flag as the others.
            /// </summary>
            public static Image SplineRange(StiImageSize size = StiImageSize.Size24, bool allowCache = true)
            {
                return GetChartImage($@"SplineRange", size, allowCache);
            }
        }

        #endregion
    }
}

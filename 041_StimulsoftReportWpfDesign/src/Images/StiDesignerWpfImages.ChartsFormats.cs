/*
 * Exposes the designer's icons as static accessor methods grouped into chart, check, editor and
 * format categories. Each accessor builds a dotted key from its category and icon name and passes
 * it to a shared lookup helper. Chart, check and editor accessors forward to GetImage with the
 * key, the constant 16 and a size. Format accessors forward to GetReportFormatImage with only the
 * key and size. Some accessors take an optional size that defaults to StiImageSize.Size100, while
 * others hard-code Size100, and none of them keeps state, so they can be called in any order.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region Charts
        [StiScaleIconCategoryDetailsTest("ObtaFen.Images.StiDesignerWpfImages, ObtaFen", "GetNamesCharts")]
        public static partial class Charts
        {
            /// <summary>
            /// Every accessor in this class follows one pattern: the key is "Charts." followed by
            /// the method name, and the size is passed through unchanged, so Funnel() becomes
            /// GetImage("Charts.Funnel", 16, StiImageSize.Size100). The key is a literal string,
            /// not derived from the method name, so renaming a method leaves its key unchanged, and
            /// a new chart icon needs both a method and a matching literal. Under C# rules the
            /// optional default is compiled into each call site, so changing Size100 here only
            /// affects callers once they are rebuilt.
            /// </summary>
            public static StiScaleImage Funnel(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Funnel", 16, size);
            public static StiScaleImage FunnelWeightedSlices(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.FunnelWeightedSlices", 16, size);
            public static StiScaleImage Sankey(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Sankey", 16, size);
            public static StiScaleImage Gantt(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Gantt", 16, size);
            public static StiScaleImage Histogram(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Histogram", 16, size);
            public static StiScaleImage Line(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Line", 16, size);
            public static StiScaleImage Pareto(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Pareto", 16, size);
            public static StiScaleImage Ribbon(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Ribbon", 16, size);
            public static StiScaleImage Pictorial(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Pictorial", 16, size);
            public static StiScaleImage PictorialStacked(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.PictorialStacked", 16, size);
            public static StiScaleImage Pie(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Pie", 16, size);
            public static StiScaleImage RadarArea(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.RadarArea", 16, size);
            public static StiScaleImage RadarLine(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.RadarLine", 16, size);
            public static StiScaleImage RadarPoint(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.RadarPoint", 16, size);
            public static StiScaleImage Polar(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Polar", 16, size);
            public static StiScaleImage PolarStacked(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.PolarStacked", 16, size);
            public static StiScaleImage Range(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Range", 16, size);
            public static StiScaleImage RangeBar(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.RangeBar", 16, size);
            public static StiScaleImage Scatter(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Scatter", 16, size);
            public static StiScaleImage ScatterLine(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.ScatterLine", 16, size);
            public static StiScaleImage ScatterSpline(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.ScatterSpline", 16, size);
            public static StiScaleImage Spline(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Spline", 16, size);
            public static StiScaleImage SplineArea(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.SplineArea", 16, size);
            public static StiScaleImage SplineRange(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.SplineRange", 16, size);
            public static StiScaleImage StackedArea(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.StackedArea", 16, size);
            public static StiScaleImage StackedBar(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.StackedBar", 16, size);
            public static StiScaleImage StackedColumn(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.StackedColumn", 16, size);
            /// <summary>
            /// Key casing copies the method name exactly, here ending in an upper-case "3D", while
            /// Pie3d further down ends in "3d". Nothing in this class adjusts case before calling
            /// GetImage, so a new key should copy the casing of the existing literal rather than
            /// normalize it.
            /// </summary>
            public static StiScaleImage StackedColumn3D(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.StackedColumn3D", 16, size);
            public static StiScaleImage StackedLine(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.StackedLine", 16, size);
            public static StiScaleImage StackedSpline(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.StackedSpline", 16, size);
            public static StiScaleImage StackedSplineArea(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.StackedSplineArea", 16, size);
            public static StiScaleImage SteppedArea(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.SteppedArea", 16, size);
            public static StiScaleImage SteppedLine(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.SteppedLine", 16, size);
            public static StiScaleImage SteppedRange(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.SteppedRange", 16, size);
            public static StiScaleImage Stock(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Stock", 16, size);
            public static StiScaleImage Sunburst(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Sunburst", 16, size);
            public static StiScaleImage Treemap(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Treemap", 16, size);
            /// <summary>
            /// Pie3d sits out of alphabetical order between Treemap and Waterfall. Its key comes
            /// from its literal, not from its position in the class.
            /// </summary>
            public static StiScaleImage Pie3d(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Pie3d", 16, size);
            /// <summary>
            /// Like every accessor here, this returns GetImage's result as is, with no check or
            /// fallback in this class.
            /// </summary>
            public static StiScaleImage Waterfall(StiImageSize size = StiImageSize.Size100) => GetImage("Charts.Waterfall", 16, size);
        }
        #endregion

        /// <summary>
        /// A class containing a list of icons in the "Check" category.
        /// </summary>
        public static class Check
        {
            /// <summary>
            /// Returns icon "First Page".
            /// </summary>
            public static StiScaleImage FirstPage() => GetImage("Check.FirstPage", 16, StiImageSize.Size100);

            /// <summary>
            /// Returns icon "Last Page".
            /// </summary>
            public static StiScaleImage LastPage() => GetImage("Check.LastPage", 16, StiImageSize.Size100);

            /// <summary>
            /// Returns icon "Next Page".
            /// </summary>
            public static StiScaleImage NextPage() => GetImage("Check.NextPage", 16, StiImageSize.Size100);

            /// <summary>
            /// The four page-navigation accessors in this class always request Size100 and give the
            /// caller no choice, but this one forwards a caller-chosen size, so NoErrors() with no
            /// argument still becomes GetImage("Check.NoErrors", 16, StiImageSize.Size100). Check
            /// is not declared partial, so any further Check icon must be added inside this
            /// declaration.
            /// </summary>
            public static StiScaleImage NoErrors(StiImageSize size = StiImageSize.Size100) => GetImage("Check.NoErrors", 16, size);

            /// <summary>
            /// Returns icon "Prev Page".
            /// </summary>
            public static StiScaleImage PrevPage() => GetImage("Check.PrevPage", 16, StiImageSize.Size100);
        }

        #region Editor
        /// <summary>
        /// Editor icons cover text, border, docking, alignment, page-margin and grid commands. Most
        /// accessors take no parameter and always request StiImageSize.Size100, while a few take an
        /// optional size. The class is not partial, so it cannot be extended from another part of
        /// the enclosing partial class.
        /// </summary>
        public static class Editor
        {
            /// <summary>
            /// A parameterless accessor like this one cannot be asked for any other size. Adding an
            /// optional StiImageSize parameter, as the page-margin accessors have, would keep
            /// source calls like AlignBottom() compiling and still return the Size100 variant.
            /// </summary>
            public static StiScaleImage AlignBottom() => GetImage("Editor.AlignBottom", 16, StiImageSize.Size100);
            public static StiScaleImage AlignCenter() => GetImage("Editor.AlignCenter", 16, StiImageSize.Size100);
            public static StiScaleImage AlignJustify() => GetImage("Editor.AlignJustify", 16, StiImageSize.Size100);
            public static StiScaleImage AlignLeft() => GetImage("Editor.AlignLeft", 16, StiImageSize.Size100);
            public static StiScaleImage AlignMiddle() => GetImage("Editor.AlignMiddle", 16, StiImageSize.Size100);
            public static StiScaleImage AlignRight() => GetImage("Editor.AlignRight", 16, StiImageSize.Size100);
            public static StiScaleImage AlignTop() => GetImage("Editor.AlignTop", 16, StiImageSize.Size100);
            public static StiScaleImage Blockquote() => GetImage("Editor.Blockquote", 16, StiImageSize.Size100);
            public static StiScaleImage BorderAll() => GetImage("Editor.BorderAll", 16, StiImageSize.Size100);
            public static StiScaleImage BorderBottom() => GetImage("Editor.BorderBottom", 16, StiImageSize.Size100);
            public static StiScaleImage BorderLeft() => GetImage("Editor.BorderLeft", 16, StiImageSize.Size100);
            public static StiScaleImage BorderNone() => GetImage("Editor.BorderNone", 16, StiImageSize.Size100);
            public static StiScaleImage BorderRight() => GetImage("Editor.BorderRight", 16, StiImageSize.Size100);
            public static StiScaleImage BorderShadow() => GetImage("Editor.BorderShadow", 16, StiImageSize.Size100);
            public static StiScaleImage BorderTop() => GetImage("Editor.BorderTop", 16, StiImageSize.Size100);
            public static StiScaleImage Brush() => GetImage("Editor.Brush", 16, StiImageSize.Size100);
            public static StiScaleImage Bullets() => GetImage("Editor.Bullets", 16, StiImageSize.Size100);
            public static StiScaleImage DockStyleBottom() => GetImage("Editor.DockStyleBottom", 16, StiImageSize.Size100);
            public static StiScaleImage DockStyleFill() => GetImage("Editor.DockStyleFill", 16, StiImageSize.Size100);
            public static StiScaleImage DockStyleLeft() => GetImage("Editor.DockStyleLeft", 16, StiImageSize.Size100);
            public static StiScaleImage DockStyleNone() => GetImage("Editor.DockStyleNone", 16, StiImageSize.Size100);
            public static StiScaleImage DockStyleRight() => GetImage("Editor.DockStyleRight", 16, StiImageSize.Size100);
            public static StiScaleImage DockStyleTop() => GetImage("Editor.DockStyleTop", 16, StiImageSize.Size100);
            public static StiScaleImage Fill() => GetImage("Editor.Fill", 16, StiImageSize.Size100);
            public static StiScaleImage FontColor() => GetImage("Editor.FontColor", 16, StiImageSize.Size100);
            public static StiScaleImage FontSizeDecrease() => GetImage("Editor.FontSizeDecrease", 16, StiImageSize.Size100);
            public static StiScaleImage FontSizeIncrease() => GetImage("Editor.FontSizeIncrease", 16, StiImageSize.Size100);
            public static StiScaleImage FontSubscript() => GetImage("Editor.FontSubscript", 16, StiImageSize.Size100);
            public static StiScaleImage FontSuperscript() => GetImage("Editor.FontSuperscript", 16, StiImageSize.Size100);
            public static StiScaleImage Function() => GetImage("Editor.Function", 16, StiImageSize.Size100);
            public static StiScaleImage Heading1() => GetImage("Editor.Heading1", 16, StiImageSize.Size100);
            public static StiScaleImage Heading2() => GetImage("Editor.Heading2", 16, StiImageSize.Size100);
            public static StiScaleImage Heading3() => GetImage("Editor.Heading3", 16, StiImageSize.Size100);
            public static StiScaleImage IconAlignmentBottom() => GetImage("Editor.IconAlignmentBottom", 16, StiImageSize.Size100);
            public static StiScaleImage IconAlignmentCenter() => GetImage("Editor.IconAlignmentCenter", 16, StiImageSize.Size100);
            public static StiScaleImage IconAlignmentLeft() => GetImage("Editor.IconAlignmentLeft", 16, StiImageSize.Size100);
            public static StiScaleImage IconAlignmentNone() => GetImage("Editor.IconAlignmentNone", 16, StiImageSize.Size100);
            public static StiScaleImage IconAlignmentRight() => GetImage("Editor.IconAlignmentRight", 16, StiImageSize.Size100);
            public static StiScaleImage IconAlignmentTop() => GetImage("Editor.IconAlignmentTop", 16, StiImageSize.Size100);
            public static StiScaleImage InlineCode() => GetImage("Editor.InlineCode", 16, StiImageSize.Size100);
            public static StiScaleImage LineSpacing() => GetImage("Editor.LineSpacing", 16, StiImageSize.Size100);
            public static StiScaleImage OrderedList() => GetImage("Editor.OrderedList", 16, StiImageSize.Size100);
            /// <summary>
            /// The three page-margin accessors are the first in Editor to take a size.
            /// PageMarginsNarrow() and PageMarginsNarrow(StiImageSize.Size100) make the same call,
            /// GetImage("Editor.PageMarginsNarrow", 16, StiImageSize.Size100).
            /// </summary>
            public static StiScaleImage PageMarginsNarrow(StiImageSize size = StiImageSize.Size100) => GetImage("Editor.PageMarginsNarrow", 16, size);
            public static StiScaleImage PageMarginsNormal(StiImageSize size = StiImageSize.Size100) => GetImage("Editor.PageMarginsNormal", 16, size);
            public static StiScaleImage PageMarginsWide(StiImageSize size = StiImageSize.Size100) => GetImage("Editor.PageMarginsWide", 16, size);
            /// <summary>
            /// Panels also accepts a size, and its key "Editor.Panels" matches the method name, as
            /// every key in the class does.
            /// </summary>
            public static StiScaleImage Panels(StiImageSize size = StiImageSize.Size100) => GetImage("Editor.Panels", 16, size);
            public static StiScaleImage Redo() => GetImage("Editor.Redo", 16, StiImageSize.Size100);
            public static StiScaleImage RotateText() => GetImage("Editor.RotateText", 16, StiImageSize.Size100);
            public static StiScaleImage SelectAll() => GetImage("Editor.SelectAll", 16, StiImageSize.Size100);
            public static StiScaleImage ShowGrid() => GetImage("Editor.ShowGrid", 16, StiImageSize.Size100);
            public static StiScaleImage ShowHeaders() => GetImage("Editor.ShowHeaders", 16, StiImageSize.Size100);
            public static StiScaleImage ShowOrder() => GetImage("Editor.ShowOrder", 16, StiImageSize.Size100);
            /// <summary>
            /// ShowQuickInfo is the only Show accessor with a size parameter, while ShowGrid,
            /// ShowHeaders, ShowOrder and ShowRulers always pass Size100. Adding an optional
            /// parameter to one of those keeps source calls compiling but changes its binary
            /// signature for callers that are already compiled.
            /// </summary>
            public static StiScaleImage ShowQuickInfo(StiImageSize size = StiImageSize.Size100) => GetImage("Editor.ShowQuickInfo", 16, size);
            public static StiScaleImage ShowRulers() => GetImage("Editor.ShowRulers", 16, StiImageSize.Size100);
            public static StiScaleImage SwitchAlignToGrid() => GetImage("Editor.SwitchAlignToGrid", 16, StiImageSize.Size100);
            public static StiScaleImage SwitchGridModeToDots() => GetImage("Editor.SwitchGridModeToDots", 16, StiImageSize.Size100);
            public static StiScaleImage SwitchGridModeToLines() => GetImage("Editor.SwitchGridModeToLines", 16, StiImageSize.Size100);
            public static StiScaleImage SwitchToDesktop() => GetImage("Editor.SwitchToDesktop", 16, StiImageSize.Size100);
            public static StiScaleImage SwitchToPhone() => GetImage("Editor.SwitchToPhone", 16, StiImageSize.Size100);
            public static StiScaleImage Symbol() => GetImage("Editor.Symbol", 16, StiImageSize.Size100);
            public static StiScaleImage TaskList() => GetImage("Editor.TaskList", 16, StiImageSize.Size100);
            public static StiScaleImage Text() => GetImage("Editor.Text", 16, StiImageSize.Size100);
            public static StiScaleImage ThematicBreak() => GetImage("Editor.ThematicBreak", 16, StiImageSize.Size100);
            /// <summary>
            /// Undo and Redo are fixed-size accessors like most of Editor. Each call goes through
            /// GetImage again, since nothing in this class holds on to an earlier result.
            /// </summary>
            public static StiScaleImage Undo() => GetImage("Editor.Undo", 16, StiImageSize.Size100);
        }
        #endregion

        #region Formats
        /// <summary>
        /// A class containing a list of icons in the "Formats" category.
        /// </summary>
        public static partial class Formats
        {
            /// <summary>
            /// Format icons take a different route: they call GetReportFormatImage with only the
            /// key and size, so the constant 16 that the other categories pass is not part of these
            /// calls. For example, Boolean() becomes GetReportFormatImage("Formats.Boolean",
            /// StiImageSize.Size100).
            /// </summary>
            public static StiScaleImage Boolean(StiImageSize size = StiImageSize.Size100) => GetReportFormatImage("Formats.Boolean", size);
            public static StiScaleImage Currency(StiImageSize size = StiImageSize.Size100) => GetReportFormatImage("Formats.Currency", size);
            public static StiScaleImage Date(StiImageSize size = StiImageSize.Size100) => GetReportFormatImage("Formats.Date", size);
            public static StiScaleImage DateAndTime(StiImageSize size = StiImageSize.Size100) => GetReportFormatImage("Formats.DateAndTime", size);
            /// <summary>
            /// All five format accessors accept a size. Formats is partial, so more format icons
            /// can be declared in another part of the class, following the "Formats." key prefix
            /// used here.
            /// </summary>
            public static StiScaleImage Format(StiImageSize size = StiImageSize.Size100) => GetReportFormatImage("Formats.Format", size);
        }
        #endregion
    }
}

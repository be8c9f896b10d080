/*
 * Exposes named design-time images as static methods grouped into nested classes of
 * StiReportDesignImages, so a caller picks an icon by member access instead of typing a key. Every
 * accessor is a one-line expression body that passes a fixed string key, plus the caller's size
 * and allowCache arguments, to StiReportDesignImages.GetImage and returns that call's Image as is.
 * Each key is the nested class name, a dot, and the method name, so Meters.Bubble requests
 * "Meters.Bubble". Nothing here keeps state or uses size or allowCache beyond passing them on.
 * Called with no arguments, an accessor sends default(StiImageSize) and true.
 */
using System.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.Images;

/// <summary>
/// Provides access to the embedded images for this assembly.
/// </summary>
public static partial class StiReportDesignImages
{
    public static partial class Layout
    {
        /// <summary>Image: Layout.Link</summary>
        public static Image Link(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.Link", size, allowCache);

        /// <summary>Image: Layout.Lock</summary>
        public static Image Lock(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.Lock", size, allowCache);

        /// <summary>Image: Layout.MakeHorizontalSpacingEqual</summary>
        public static Image MakeHorizontalSpacingEqual(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.MakeHorizontalSpacingEqual", size, allowCache);

        /// <summary>Image: Layout.MakeSameHeightAs</summary>
        public static Image MakeSameHeightAs(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.MakeSameHeightAs", size, allowCache);

        /// <summary>Image: Layout.MakeSameSizeAs</summary>
        public static Image MakeSameSizeAs(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.MakeSameSizeAs", size, allowCache);

        /// <summary>Image: Layout.MakeSameWidthAs</summary>
        public static Image MakeSameWidthAs(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.MakeSameWidthAs", size, allowCache);

        /// <summary>Image: Layout.MakeVerticalSpacingEqual</summary>
        public static Image MakeVerticalSpacingEqual(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.MakeVerticalSpacingEqual", size, allowCache);

        /// <summary>Image: Layout.Margins</summary>
        public static Image Margins(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.Margins", size, allowCache);

        /// <summary>Image: Layout.MoveBackward</summary>
        public static Image MoveBackward(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.MoveBackward", size, allowCache);

        /// <summary>Image: Layout.MoveForward</summary>
        public static Image MoveForward(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.MoveForward", size, allowCache);

        /// <summary>Image: Layout.Orientation</summary>
        public static Image Orientation(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.Orientation", size, allowCache);

        /// <summary>Image: Layout.OrientationLandscape</summary>
        public static Image OrientationLandscape(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.OrientationLandscape", size, allowCache);

        /// <summary>Image: Layout.OrientationPortrait</summary>
        public static Image OrientationPortrait(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.OrientationPortrait", size, allowCache);

        /// <summary>Image: Layout.SendToBack</summary>
        public static Image SendToBack(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.SendToBack", size, allowCache);

        /// <summary>Image: Layout.Size</summary>
        public static Image Size(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.Size", size, allowCache);

        /// <summary>Image: Layout.Watermark</summary>
        public static Image Watermark(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Layout.Watermark", size, allowCache);
    }

    /// <summary>
    /// Eighteen meter icons. Seven are base icons: Bubble, ColorScale, DataBars, Dimension,
    /// Indicator, Measure and Sparklines. Four are Sparklines variants: Area, Column, Line and
    /// WinLoss. Each of the seven base icons has a White counterpart, such as WhiteBubble for
    /// "Meters.WhiteBubble", but the four Sparklines variants have none. The class is not partial,
    /// so a new meter icon must be added in this body. Each key literal is written separately from
    /// its method name. Renaming a method leaves its key unchanged, and the compiler never compares
    /// the two, so key and name must be kept in step by hand.
    /// </summary>
    public static class Meters
    {
        /// <summary>Image: Meters.Bubble</summary>
        public static Image Bubble(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.Bubble", size, allowCache);

        /// <summary>Image: Meters.ColorScale</summary>
        public static Image ColorScale(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.ColorScale", size, allowCache);

        /// <summary>Image: Meters.DataBars</summary>
        public static Image DataBars(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.DataBars", size, allowCache);

        /// <summary>Image: Meters.Dimension</summary>
        public static Image Dimension(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.Dimension", size, allowCache);

        /// <summary>Image: Meters.Indicator</summary>
        public static Image Indicator(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.Indicator", size, allowCache);

        /// <summary>Image: Meters.Measure</summary>
        public static Image Measure(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.Measure", size, allowCache);

        /// <summary>Image: Meters.Sparklines</summary>
        public static Image Sparklines(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.Sparklines", size, allowCache);

        /// <summary>Image: Meters.SparklinesArea</summary>
        public static Image SparklinesArea(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.SparklinesArea", size, allowCache);

        /// <summary>Image: Meters.SparklinesColumn</summary>
        public static Image SparklinesColumn(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.SparklinesColumn", size, allowCache);

        /// <summary>Image: Meters.SparklinesLine</summary>
        public static Image SparklinesLine(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.SparklinesLine", size, allowCache);

        /// <summary>Image: Meters.SparklinesWinLoss</summary>
        public static Image SparklinesWinLoss(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.SparklinesWinLoss", size, allowCache);

        /// <summary>Image: Meters.WhiteBubble</summary>
        public static Image WhiteBubble(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.WhiteBubble", size, allowCache);

        /// <summary>Image: Meters.WhiteColorScale</summary>
        public static Image WhiteColorScale(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.WhiteColorScale", size, allowCache);

        /// <summary>Image: Meters.WhiteDataBars</summary>
        public static Image WhiteDataBars(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.WhiteDataBars", size, allowCache);

        /// <summary>Image: Meters.WhiteDimension</summary>
        public static Image WhiteDimension(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.WhiteDimension", size, allowCache);

        /// <summary>Image: Meters.WhiteIndicator</summary>
        public static Image WhiteIndicator(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.WhiteIndicator", size, allowCache);

        /// <summary>Image: Meters.WhiteMeasure</summary>
        public static Image WhiteMeasure(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.WhiteMeasure", size, allowCache);

        /// <summary>Image: Meters.WhiteSparklines</summary>
        public static Image WhiteSparklines(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Meters.WhiteSparklines", size, allowCache);
    }

    /// <summary>
    /// Fifteen page-size icons: ten Size_ accessors and five Landscape_Size_ accessors. Each
    /// Landscape_ member (A4, A5, Executive, Legal, Letter) has a Size_ member with the same
    /// suffix. The five ratio-named members (Size_1x1, Size_16x10, Size_5x4, Size_9x16, Size_9x18)
    /// have no Landscape_ partner, so code that switches between the two prefixes has a pair for
    /// only those five suffixes. Underscores in a method name appear unchanged in its key, so
    /// Landscape_Size_A4 requests "PageSizes.Landscape_Size_A4". The class is not partial, so every
    /// page-size accessor lives in this body.
    /// </summary>
    public static class PageSizes
    {
        /// <summary>Image: PageSizes.Landscape_Size_A4</summary>
        public static Image Landscape_Size_A4(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Landscape_Size_A4", size, allowCache);

        /// <summary>Image: PageSizes.Landscape_Size_A5</summary>
        public static Image Landscape_Size_A5(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Landscape_Size_A5", size, allowCache);

        /// <summary>Image: PageSizes.Landscape_Size_Executive</summary>
        public static Image Landscape_Size_Executive(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Landscape_Size_Executive", size, allowCache);

        /// <summary>Image: PageSizes.Landscape_Size_Legal</summary>
        public static Image Landscape_Size_Legal(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Landscape_Size_Legal", size, allowCache);

        /// <summary>Image: PageSizes.Landscape_Size_Letter</summary>
        public static Image Landscape_Size_Letter(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Landscape_Size_Letter", size, allowCache);

        /// <summary>Image: PageSizes.Size_1x1</summary>
        public static Image Size_1x1(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Size_1x1", size, allowCache);

        /// <summary>Image: PageSizes.Size_16x10</summary>
        public static Image Size_16x10(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Size_16x10", size, allowCache);

        /// <summary>Image: PageSizes.Size_5x4</summary>
        public static Image Size_5x4(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Size_5x4", size, allowCache);

        /// <summary>Image: PageSizes.Size_9x16</summary>
        public static Image Size_9x16(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Size_9x16", size, allowCache);

        /// <summary>Image: PageSizes.Size_9x18</summary>
        public static Image Size_9x18(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Size_9x18", size, allowCache);

        /// <summary>Image: PageSizes.Size_A4</summary>
        public static Image Size_A4(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Size_A4", size, allowCache);

        /// <summary>Image: PageSizes.Size_A5</summary>
        public static Image Size_A5(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Size_A5", size, allowCache);

        /// <summary>Image: PageSizes.Size_Executive</summary>
        public static Image Size_Executive(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Size_Executive", size, allowCache);

        /// <summary>Image: PageSizes.Size_Legal</summary>
        public static Image Size_Legal(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Size_Legal", size, allowCache);

        /// <summary>Image: PageSizes.Size_Letter</summary>
        public static Image Size_Letter(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("PageSizes.Size_Letter", size, allowCache);
    }

    /// <summary>
    /// Three progress icons: Circle, DataBars and Pie. Meters also has a DataBars method, but the
    /// two send different keys, "Progress.DataBars" and "Meters.DataBars", because each key carries
    /// its own class prefix. Matching method names therefore never make the two requests collide.
    /// If both classes are imported with using static directives, an unqualified DataBars() call is
    /// ambiguous and fails to compile, so such a call must name its class. The class is not
    /// partial, so its three accessors are all defined here.
    /// </summary>
    public static class Progress
    {
        /// <summary>Image: Progress.Circle</summary>
        public static Image Circle(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Progress.Circle", size, allowCache);

        /// <summary>Image: Progress.DataBars</summary>
        public static Image DataBars(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Progress.DataBars", size, allowCache);

        /// <summary>Image: Progress.Pie</summary>
        public static Image Pie(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Progress.Pie", size, allowCache);
    }

    /// <summary>
    /// Sixteen quick-button icons in eight pairs: Band, DataRelation, DataSource, Field,
    /// MasterComponent, SelectAll, SystemText and Text. Each has a matching Name_Selected accessor
    /// whose key adds the same _Selected suffix, so Field requests "QuickButtons.Field" and
    /// Field_Selected requests "QuickButtons.Field_Selected". Both members of a pair take the same
    /// parameters with the same defaults, so a caller can switch a button between them without
    /// changing its arguments. Nothing here derives one key from the other. A new button keeps the
    /// pattern only if both accessors are written with matching key literals.
    /// </summary>
    public static class QuickButtons
    {
        /// <summary>Image: QuickButtons.Band</summary>
        public static Image Band(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.Band", size, allowCache);

        /// <summary>Image: QuickButtons.Band_Selected</summary>
        public static Image Band_Selected(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.Band_Selected", size, allowCache);

        /// <summary>Image: QuickButtons.DataRelation</summary>
        public static Image DataRelation(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.DataRelation", size, allowCache);

        /// <summary>Image: QuickButtons.DataRelation_Selected</summary>
        public static Image DataRelation_Selected(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.DataRelation_Selected", size, allowCache);

        /// <summary>Image: QuickButtons.DataSource</summary>
        public static Image DataSource(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.DataSource", size, allowCache);

        /// <summary>Image: QuickButtons.DataSource_Selected</summary>
        public static Image DataSource_Selected(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.DataSource_Selected", size, allowCache);

        /// <summary>Image: QuickButtons.Field</summary>
        public static Image Field(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.Field", size, allowCache);

        /// <summary>Image: QuickButtons.Field_Selected</summary>
        public static Image Field_Selected(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.Field_Selected", size, allowCache);

        /// <summary>Image: QuickButtons.MasterComponent</summary>
        public static Image MasterComponent(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.MasterComponent", size, allowCache);

        /// <summary>Image: QuickButtons.MasterComponent_Selected</summary>
        public static Image MasterComponent_Selected(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.MasterComponent_Selected", size, allowCache);

        /// <summary>Image: QuickButtons.SelectAll</summary>
        public static Image SelectAll(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.SelectAll", size, allowCache);

        /// <summary>Image: QuickButtons.SelectAll_Selected</summary>
        public static Image SelectAll_Selected(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.SelectAll_Selected", size, allowCache);

        /// <summary>Image: QuickButtons.SystemText</summary>
        public static Image SystemText(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.SystemText", size, allowCache);

        /// <summary>Image: QuickButtons.SystemText_Selected</summary>
        public static Image SystemText_Selected(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.SystemText_Selected", size, allowCache);

        /// <summary>Image: QuickButtons.Text</summary>
        public static Image Text(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.Text", size, allowCache);

        /// <summary>Image: QuickButtons.Text_Selected</summary>
        public static Image Text_Selected(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("QuickButtons.Text_Selected", size, allowCache);
    }

    public static partial class Ribbon
    {
        /// <summary>Image: Ribbon.CantRedo</summary>
        public static Image CantRedo(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Ribbon.CantRedo", size, allowCache);

        /// <summary>Image: Ribbon.Demos</summary>
        public static Image Demos(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Ribbon.Demos", size, allowCache);

        /// <summary>Image: Ribbon.Documentation</summary>
        public static Image Documentation(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Ribbon.Documentation", size, allowCache);

        /// <summary>Image: Ribbon.Empty</summary>
        public static Image Empty(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Ribbon.Empty", size, allowCache);

        /// <summary>Image: Ribbon.Folder</summary>
        public static Image Folder(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Ribbon.Folder", size, allowCache);

        /// <summary>Image: Ribbon.Forum</summary>
        public static Image Forum(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Ribbon.Forum", size, allowCache);

        /// <summary>Image: Ribbon.Home</summary>
        public static Image Home(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Ribbon.Home", size, allowCache);

        /// <summary>Image: Ribbon.Redo</summary>
        public static Image Redo(StiImageSize size = default, bool allowCache = true) =>
            StiReportDesignImages.GetImage("Ribbon.Redo", size, allowCache);
    }
}

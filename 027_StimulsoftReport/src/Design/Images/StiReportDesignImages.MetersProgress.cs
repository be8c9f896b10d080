/*
 * Exposes the designer's images as static methods grouped into nested classes for Layout, Meters,
 * PageSizes, Progress and QuickButtons, and each method returns whatever GetImage of the enclosing
 * StiReportDesignImages gives back for one fixed string key. Every key is written as the nested
 * class name, a dot and the method name, but it is a literal, so renaming a method leaves the
 * requested key unchanged. Every method takes an optional StiImageSize that defaults to
 * StiImageSize.Default and an allowCache flag that defaults to true, and passes both to GetImage
 * unchanged without checking them. Layout and QuickButtons are partial and can gain members from
 * other declarations; Meters, PageSizes and Progress are not, so their members are exactly the
 * ones listed here.
 */
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        #region class Layout
        public static partial class Layout
        {
            /// <summary>
            /// Called with no arguments, this requests "Layout.Columns" at StiImageSize.Default
            /// with allowCache true; a caller that wants a different size or no caching must pass
            /// both values explicitly or by name.
            /// </summary>
            public static Image Columns(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.Columns", size, allowCache);
            }

            /// <summary>
            /// ColumnsOne, ColumnsTwo and ColumnsThree each use their own key, separate from the
            /// plain "Layout.Columns" key above, so changing one of these images never changes the
            /// others.
            /// </summary>
            public static Image ColumnsOne(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.ColumnsOne", size, allowCache);
            }

            public static Image ColumnsTwo(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.ColumnsTwo", size, allowCache);
            }

            public static Image ColumnsThree(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.ColumnsThree", size, allowCache);
            }

            /// <summary>
            /// The six ContentAlign methods differ only in the key suffix (Bottom, Center, Left,
            /// Middle, Right, Top); the size and allowCache arguments reach GetImage as given, so a
            /// caller's choice of size is never replaced here.
            /// </summary>
            public static Image ContentAlignBottom(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignBottom", size, allowCache);
            }

            public static Image ContentAlignCenter(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignCenter", size, allowCache);
            }

            public static Image ContentAlignLeft(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignLeft", size, allowCache);
            }

            public static Image ContentAlignMiddle(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignMiddle", size, allowCache);
            }

            public static Image ContentAlignRight(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignRight", size, allowCache);
            }

            public static Image ContentAlignTop(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignTop", size, allowCache);
            }

            /// <summary>
            /// Link and Lock follow the same pattern as the other Layout members: one literal key,
            /// no branching, and no work of their own beyond the single GetImage call.
            /// </summary>
            public static Image Link(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.Link", size, allowCache);
            }

            public static Image Lock(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.Lock", size, allowCache);
            }

            /// <summary>
            /// The five Make methods request keys that repeat the method name exactly, for example
            /// MakeSameWidthAs asks for "Layout.MakeSameWidthAs"; keeping the literal in step with
            /// the method name is what holds the naming convention, because nothing in the code
            /// derives one from the other.
            /// </summary>
            public static Image MakeHorizontalSpacingEqual(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.MakeHorizontalSpacingEqual", size, allowCache);
            }

            public static Image MakeSameHeightAs(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.MakeSameHeightAs", size, allowCache);
            }

            public static Image MakeSameSizeAs(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.MakeSameSizeAs", size, allowCache);
            }

            public static Image MakeSameWidthAs(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.MakeSameWidthAs", size, allowCache);
            }

            public static Image MakeVerticalSpacingEqual(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.MakeVerticalSpacingEqual", size, allowCache);
            }

            public static Image Margins(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.Margins", size, allowCache);
            }

            /// <summary>
            /// MoveBackward and MoveForward request distinct keys, so a swapped literal would show
            /// the wrong image without any error at compile time.
            /// </summary>
            public static Image MoveBackward(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.MoveBackward", size, allowCache);
            }

            public static Image MoveForward(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.MoveForward", size, allowCache);
            }

            /// <summary>
            /// Orientation, OrientationLandscape and OrientationPortrait are three independent
            /// keys; the plain Orientation image is not built from either of the other two here.
            /// </summary>
            public static Image Orientation(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.Orientation", size, allowCache);
            }

            public static Image OrientationLandscape(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.OrientationLandscape", size, allowCache);
            }

            public static Image OrientationPortrait(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.OrientationPortrait", size, allowCache);
            }

            /// <summary>
            /// SendToBack asks for its own key and shares nothing with MoveBackward apart from
            /// going through the same GetImage path.
            /// </summary>
            public static Image SendToBack(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.SendToBack", size, allowCache);
            }

            /// <summary>
            /// The method is named Size while its parameter is named size; C# is case-sensitive, so
            /// inside the body size always means the StiImageSize argument and never this method.
            /// </summary>
            public static Image Size(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.Size", size, allowCache);
            }

            /// <summary>
            /// Watermark ends the Layout group; like every member here it only forwards its
            /// arguments with the key "Layout.Watermark".
            /// </summary>
            public static Image Watermark(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Layout.Watermark", size, allowCache);
            }
        }
        #endregion

        #region class Meters
        /// <summary>
        /// Groups the meter images under keys that begin with "Meters."; because this class is not
        /// partial, adding a meter image means adding a method in this declaration.
        /// </summary>
        public static class Meters
        {
            /// <summary>
            /// Called with defaults, this asks GetImage for "Meters.Bubble" at StiImageSize.Default
            /// with allowCache true.
            /// </summary>
            public static Image Bubble(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.Bubble", size, allowCache);
            }

            public static Image ColorScale(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.ColorScale", size, allowCache);
            }

            /// <summary>
            /// "Meters.DataBars" is a different key from "Progress.DataBars" further down, so the
            /// class prefix in the literal is what keeps two images with the same method name
            /// apart.
            /// </summary>
            public static Image DataBars(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.DataBars", size, allowCache);
            }

            public static Image Dimension(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.Dimension", size, allowCache);
            }

            public static Image Indicator(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.Indicator", size, allowCache);
            }

            public static Image Measure(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.Measure", size, allowCache);
            }

            /// <summary>
            /// Sparklines and the four Sparklines variants (Area, Column, Line, WinLoss) each map
            /// to their own key, so none of the variant images falls back to the plain Sparklines
            /// key in this code.
            /// </summary>
            public static Image Sparklines(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.Sparklines", size, allowCache);
            }

            public static Image SparklinesArea(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.SparklinesArea", size, allowCache);
            }

            public static Image SparklinesColumn(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.SparklinesColumn", size, allowCache);
            }

            public static Image SparklinesLine(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.SparklinesLine", size, allowCache);
            }

            public static Image SparklinesWinLoss(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.SparklinesWinLoss", size, allowCache);
            }

            /// <summary>
            /// Each White method pairs with a plain method of the same base name, for example
            /// WhiteBubble with Bubble, but requests a separate key; no White image is derived from
            /// its plain partner here.
            /// </summary>
            public static Image WhiteBubble(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.WhiteBubble", size, allowCache);
            }

            public static Image WhiteColorScale(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.WhiteColorScale", size, allowCache);
            }

            public static Image WhiteDataBars(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.WhiteDataBars", size, allowCache);
            }

            /// <summary>
            /// WhiteDimension and WhiteMeasure follow the same pairing, requesting
            /// "Meters.WhiteDimension" and "Meters.WhiteMeasure" instead of the plain keys.
            /// </summary>
            public static Image WhiteDimension(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.WhiteDimension", size, allowCache);
            }

            public static Image WhiteIndicator(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.WhiteIndicator", size, allowCache);
            }

            public static Image WhiteMeasure(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.WhiteMeasure", size, allowCache);
            }

            /// <summary>
            /// WhiteSparklines has a White counterpart only for the plain Sparklines key; the Area,
            /// Column, Line and WinLoss variants have no White method in this class.
            /// </summary>
            public static Image WhiteSparklines(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Meters.WhiteSparklines", size, allowCache);
            }
        }
        #endregion

        #region class PageSizes
        /// <summary>
        /// Holds the page size images under keys that begin with "PageSizes."; the underscores in
        /// the method names are repeated verbatim in the keys, so Size_A4 asks for
        /// "PageSizes.Size_A4".
        /// </summary>
        public static class PageSizes
        {
            /// <summary>
            /// The Landscape_ methods request keys with the Landscape_ prefix kept in front of the
            /// portrait name, so "PageSizes.Landscape_Size_A4" and "PageSizes.Size_A4" are two
            /// separate images.
            /// </summary>
            public static Image Landscape_Size_A4(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Landscape_Size_A4", size, allowCache);
            }

            public static Image Landscape_Size_A5(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Landscape_Size_A5", size, allowCache);
            }

            public static Image Landscape_Size_Executive(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Landscape_Size_Executive", size, allowCache);
            }

            public static Image Landscape_Size_Legal(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Landscape_Size_Legal", size, allowCache);
            }

            public static Image Landscape_Size_Letter(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Landscape_Size_Letter", size, allowCache);
            }

            /// <summary>
            /// The ratio-named methods (1x1, 16x10, 5x4, 9x16, 9x18) have no Landscape_
            /// counterparts here, unlike A4, A5, Executive, Legal and Letter.
            /// </summary>
            public static Image Size_1x1(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Size_1x1", size, allowCache);
            }

            public static Image Size_16x10(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Size_16x10", size, allowCache);
            }

            public static Image Size_5x4(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Size_5x4", size, allowCache);
            }

            public static Image Size_9x16(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Size_9x16", size, allowCache);
            }

            public static Image Size_9x18(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Size_9x18", size, allowCache);
            }

            /// <summary>
            /// Size_A4, Size_A5, Size_Executive, Size_Legal and Size_Letter are the portrait
            /// partners of the five Landscape_ methods above, each with its own literal key.
            /// </summary>
            public static Image Size_A4(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Size_A4", size, allowCache);
            }

            public static Image Size_A5(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Size_A5", size, allowCache);
            }

            public static Image Size_Executive(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Size_Executive", size, allowCache);
            }

            public static Image Size_Legal(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Size_Legal", size, allowCache);
            }

            public static Image Size_Letter(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("PageSizes.Size_Letter", size, allowCache);
            }
        }
        #endregion

        #region class Progress
        /// <summary>
        /// Holds the progress images under keys that begin with "Progress."; because it is not
        /// partial, its members are only Circle, DataBars and Pie.
        /// </summary>
        public static class Progress
        {
            public static Image Circle(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Progress.Circle", size, allowCache);
            }

            /// <summary>
            /// Shares its method name with Meters.DataBars, but its key starts with "Progress.", so
            /// each call returns whatever GetImage gives for that separate key.
            /// </summary>
            public static Image DataBars(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Progress.DataBars", size, allowCache);
            }

            public static Image Pie(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("Progress.Pie", size, allowCache);
            }
        }
        #endregion

        #region class QuickButtons
        public static partial class QuickButtons
        {
            /// <summary>
            /// Each QuickButtons image, apart from SystemText, comes with a _Selected partner whose
            /// key adds "_Selected" to the plain key; the two are requested independently, so a
            /// caller chooses the state by choosing the method.
            /// </summary>
            public static Image Band(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.Band", size, allowCache);
            }

            /// <summary>
            /// With defaults, this requests "QuickButtons.Band_Selected" at StiImageSize.Default
            /// with allowCache true, next to the plain "QuickButtons.Band".
            /// </summary>
            public static Image Band_Selected(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.Band_Selected", size, allowCache);
            }

            /// <summary>
            /// DataRelation, DataSource, Field, MasterComponent and SelectAll repeat the same plain
            /// and _Selected pairing as Band, each pair having two literal keys.
            /// </summary>
            public static Image DataRelation(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.DataRelation", size, allowCache);
            }

            public static Image DataRelation_Selected(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.DataRelation_Selected", size, allowCache);
            }

            public static Image DataSource(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.DataSource", size, allowCache);
            }

            public static Image DataSource_Selected(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.DataSource_Selected", size, allowCache);
            }

            public static Image Field(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.Field", size, allowCache);
            }

            public static Image Field_Selected(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.Field_Selected", size, allowCache);
            }

            public static Image MasterComponent(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.MasterComponent", size, allowCache);
            }

            public static Image MasterComponent_Selected(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.MasterComponent_Selected", size, allowCache);
            }

            public static Image SelectAll(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.SelectAll", size, allowCache);
            }

            public static Image SelectAll_Selected(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.SelectAll_Selected", size, allowCache);
            }

            /// <summary>
            /// SystemText is the one QuickButtons key here without a _Selected partner, so a caller
            /// that asks for a selected SystemText image has no method in this class to call.
            /// </summary>
            public static Image SystemText(StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage("QuickButtons.SystemText", size, allowCache);
            }
        }
        #endregion
    }
}

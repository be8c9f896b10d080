/*
 * Hands out designer icons as StiScaleImage values, grouped into nested static classes by
 * category. Most methods are one-liners that pass a fixed "Category.Name" key, plus fixed numbers,
 * to a shared helper on StiDesignerWpfImages: GetImage, or GetReportFormatImage for Formats. Some
 * methods also forward a caller-chosen StiImageSize, and the two math classes add the colour from
 * GetMathColor. The GetByName methods either build the key from a caller string or map an
 * StiIconSet value onto one of the fixed-key methods. Map alone skips GetImage and builds its
 * image from an embedded PNG stream. Nothing here keeps state, so every call goes back to the
 * helpers.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        public static partial class Formats
        {
            /// <summary>
            /// Formats is the only group that calls GetReportFormatImage, passing just the key and
            /// the size. When the caller omits size, the default StiImageSize value is forwarded
            /// unchanged, so the helper decides what that default means.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage General(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetReportFormatImage("Formats.General", size);

            public static Stimulsoft.Base.StiScaleImage Number(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetReportFormatImage("Formats.Number", size);

            public static Stimulsoft.Base.StiScaleImage Percentage(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetReportFormatImage("Formats.Percentage", size);

            /// <summary>
            /// Each Formats key is "Formats." followed by the method name. Renaming a method leaves
            /// its key alone, but editing the string changes which image the helper looks up.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage Time(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetReportFormatImage("Formats.Time", size);
        }

        /// <summary>
        /// Every Gauge method passes the number 16 and takes no StiImageSize, so callers cannot
        /// choose a size for any gauge icon.
        /// </summary>
        public static class Gauge
        {
            /// <summary>
            /// Builds the key by plain concatenation, so GetByName("Needle") yields "Gauge.Needle",
            /// the same key Needle() uses. No check is made that the name exists. By C# string
            /// rules a null name adds nothing, leaving just "Gauge.". This method and the other
            /// GetByName methods carry the skip attribute, while the fixed-key methods do not.
            /// </summary>
            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTestAttribute]
            public static Stimulsoft.Base.StiScaleImage GetByName(string name) => StiDesignerWpfImages.GetImage("Gauge." + name, 16);
            public static Stimulsoft.Base.StiScaleImage BarRangeList() => StiDesignerWpfImages.GetImage("Gauge.BarRangeList", 16);

            public static Stimulsoft.Base.StiScaleImage Bullet() => StiDesignerWpfImages.GetImage("Gauge.Bullet", 16);

            /// <summary>
            /// The key here is "Gauge.Gauge", not the method name. GetByName("Gauge") reaches this
            /// image, but GetByName("GaugeComponent") builds a different key.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage GaugeComponent() => StiDesignerWpfImages.GetImage("Gauge.Gauge", 16);

            public static Stimulsoft.Base.StiScaleImage HalfDonuts() => StiDesignerWpfImages.GetImage("Gauge.HalfDonuts", 16);

            public static Stimulsoft.Base.StiScaleImage HorizontalLinear() => StiDesignerWpfImages.GetImage("Gauge.HorizontalLinear", 16);

            public static Stimulsoft.Base.StiScaleImage LinearBar() => StiDesignerWpfImages.GetImage("Gauge.LinearBar", 16);

            /// <summary>
            /// Keys are matched exactly as written. To reach this image through GetByName the
            /// caller must pass "LinearMaker", while the radial counterpart further down uses
            /// "RadialMarker".
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage LinearMaker() => StiDesignerWpfImages.GetImage("Gauge.LinearMaker", 16);

            public static Stimulsoft.Base.StiScaleImage LinearRange() => StiDesignerWpfImages.GetImage("Gauge.LinearRange", 16);

            public static Stimulsoft.Base.StiScaleImage LinearRangeList() => StiDesignerWpfImages.GetImage("Gauge.LinearRangeList", 16);

            public static Stimulsoft.Base.StiScaleImage LinearScale() => StiDesignerWpfImages.GetImage("Gauge.LinearScale", 16);

            public static Stimulsoft.Base.StiScaleImage LinearStateIndicator() => StiDesignerWpfImages.GetImage("Gauge.LinearStateIndicator", 16);

            public static Stimulsoft.Base.StiScaleImage LinearTickLabelCustom() => StiDesignerWpfImages.GetImage("Gauge.LinearTickLabelCustom", 16);

            public static Stimulsoft.Base.StiScaleImage LinearTickLabelMajor() => StiDesignerWpfImages.GetImage("Gauge.LinearTickLabelMajor", 16);

            public static Stimulsoft.Base.StiScaleImage LinearTickLabelMinor() => StiDesignerWpfImages.GetImage("Gauge.LinearTickLabelMinor", 16);

            public static Stimulsoft.Base.StiScaleImage LinearTickMarkCustom() => StiDesignerWpfImages.GetImage("Gauge.LinearTickMarkCustom", 16);

            public static Stimulsoft.Base.StiScaleImage LinearTickMarkMajor() => StiDesignerWpfImages.GetImage("Gauge.LinearTickMarkMajor", 16);

            public static Stimulsoft.Base.StiScaleImage LinearTickMarkMinor() => StiDesignerWpfImages.GetImage("Gauge.LinearTickMarkMinor", 16);

            public static Stimulsoft.Base.StiScaleImage Needle() => StiDesignerWpfImages.GetImage("Gauge.Needle", 16);

            public static Stimulsoft.Base.StiScaleImage RadialBar() => StiDesignerWpfImages.GetImage("Gauge.RadialBar", 16);

            /// <summary>
            /// RadialBar2 has its own key, "Gauge.RadialBar2", separate from "Gauge.RadialBar".
            /// Choosing between them is left to the caller.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage RadialBar2() => StiDesignerWpfImages.GetImage("Gauge.RadialBar2", 16);

            public static Stimulsoft.Base.StiScaleImage RadialMarker() => StiDesignerWpfImages.GetImage("Gauge.RadialMarker", 16);

            public static Stimulsoft.Base.StiScaleImage RadialRange() => StiDesignerWpfImages.GetImage("Gauge.RadialRange", 16);

            public static Stimulsoft.Base.StiScaleImage RadialRangeList() => StiDesignerWpfImages.GetImage("Gauge.RadialRangeList", 16);

            public static Stimulsoft.Base.StiScaleImage RadialScale() => StiDesignerWpfImages.GetImage("Gauge.RadialScale", 16);

            public static Stimulsoft.Base.StiScaleImage RadialStateIndicator() => StiDesignerWpfImages.GetImage("Gauge.RadialStateIndicator", 16);

            public static Stimulsoft.Base.StiScaleImage RadialTickLabelCustom() => StiDesignerWpfImages.GetImage("Gauge.RadialTickLabelCustom", 16);

            public static Stimulsoft.Base.StiScaleImage RadialTickLabelMajor() => StiDesignerWpfImages.GetImage("Gauge.RadialTickLabelMajor", 16);

            public static Stimulsoft.Base.StiScaleImage RadialTickLabelMinor() => StiDesignerWpfImages.GetImage("Gauge.RadialTickLabelMinor", 16);

            public static Stimulsoft.Base.StiScaleImage RadialTickMarkCustom() => StiDesignerWpfImages.GetImage("Gauge.RadialTickMarkCustom", 16);

            public static Stimulsoft.Base.StiScaleImage RadialTickMarkMajor() => StiDesignerWpfImages.GetImage("Gauge.RadialTickMarkMajor", 16);

            public static Stimulsoft.Base.StiScaleImage RadialTickMarkMinor() => StiDesignerWpfImages.GetImage("Gauge.RadialTickMarkMinor", 16);

            public static Stimulsoft.Base.StiScaleImage StateIndicatorFilter() => StiDesignerWpfImages.GetImage("Gauge.StateIndicatorFilter", 16);

            public static Stimulsoft.Base.StiScaleImage TickCustomValue() => StiDesignerWpfImages.GetImage("Gauge.TickCustomValue", 16);

            public static Stimulsoft.Base.StiScaleImage VerticalLinear() => StiDesignerWpfImages.GetImage("Gauge.VerticalLinear", 16);
        }

        /// <summary>
        /// Both Guid icons pass 60 where Gauge and Layout pass 16. Neither takes a size argument.
        /// </summary>
        public static class Guid
        {
            public static Stimulsoft.Base.StiScaleImage NewCulture() => StiDesignerWpfImages.GetImage("Guid.NewCulture", 60);

            public static Stimulsoft.Base.StiScaleImage NewStyle() => StiDesignerWpfImages.GetImage("Guid.NewStyle", 60);
        }

        /// <summary>
        /// Every IconSets method passes two numbers, with 16 always second. The first depends on
        /// the digit that ends the set's name: 64 for names ending in 3, 88 for 4 and 112 for 5, a
        /// step of 24 each time. A new set should follow that pattern only if its image matches the
        /// existing ones.
        /// </summary>
        public static class IconSets
        {
            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTestAttribute]
            public static Stimulsoft.Base.StiScaleImage GetByName(Stimulsoft.Report.Components.StiIconSet iconSet)
            {
                // Maps each listed StiIconSet member to the matching fixed-key method. The image
                // therefore gets the same key and numbers whether it is reached by enum or by
                // direct call, for example ArrowsColored4 leads to "IconSets.ArrowsColored4" with
                // 88 and 16.
                switch (iconSet)
                {
                    case Report.Components.StiIconSet.ArrowsColored3:
                        return ArrowsColored3();

                    case Report.Components.StiIconSet.ArrowsColored4:
                        return ArrowsColored4();

                    case Report.Components.StiIconSet.ArrowsColored5:
                        return ArrowsColored5();

                    case Report.Components.StiIconSet.ArrowsGray3:
                        return ArrowsGray3();

                    case Report.Components.StiIconSet.ArrowsGray4:
                        return ArrowsGray4();

                    case Report.Components.StiIconSet.ArrowsGray5:
                        return ArrowsGray5();

                    case Report.Components.StiIconSet.Flags3:
                        return Flags3();

                    case Report.Components.StiIconSet.Latin4:
                        return Latin4();

                    case Report.Components.StiIconSet.Quarters5:
                        return Quarters5();

                    case Report.Components.StiIconSet.QuartersGreen5:
                        return QuartersGreen5();

                    case Report.Components.StiIconSet.QuartersRed5:
                        return QuartersRed5();

                    case Report.Components.StiIconSet.Ratings3:
                        return Ratings3();

                    case Report.Components.StiIconSet.Ratings4:
                        return Ratings4();

                    case Report.Components.StiIconSet.Ratings5:
                        return Ratings5();

                    case Report.Components.StiIconSet.RedToBlack4:
                        return RedToBlack4();

                    case Report.Components.StiIconSet.Signs3:
                        return Signs3();

                    case Report.Components.StiIconSet.Squares5:
                        return Squares5();

                    case Report.Components.StiIconSet.Stars3:
                        return Stars3();

                    case Report.Components.StiIconSet.Stars5:
                        return Stars5();

                    case Report.Components.StiIconSet.SymbolsCircled3:
                        return SymbolsCircled3();

                    case Report.Components.StiIconSet.SymbolsUncircled3:
                        return SymbolsUncircled3();

                    case Report.Components.StiIconSet.TrafficLights4:
                        return TrafficLights4();

                    case Report.Components.StiIconSet.TrafficLightsRimmed3:
                        return TrafficLightsRimmed3();

                    case Report.Components.StiIconSet.TrafficLightsUnrimmed3:
                        return TrafficLightsUnrimmed3();

                    case Report.Components.StiIconSet.Triangles3:
                        return Triangles3();

                    // Any StiIconSet value without a case, including members added to the enum
                    // later, falls through to null. Callers must handle a null image, and a new
                    // enum member needs both a case here and a method below.
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Three-icon set, so 64 is passed as the first number. ArrowsGray3, Flags3 and the
            /// other names ending in 3 use the same value.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage ArrowsColored3() => StiDesignerWpfImages.GetImage("IconSets.ArrowsColored3", 64, 16);

            /// <summary>
            /// Four-icon variant of the coloured arrows. Like the other names ending in 4, it
            /// passes 88.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage ArrowsColored4() => StiDesignerWpfImages.GetImage("IconSets.ArrowsColored4", 88, 16);

            /// <summary>
            /// Five-icon variant. Like the other names ending in 5, it passes 112.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage ArrowsColored5() => StiDesignerWpfImages.GetImage("IconSets.ArrowsColored5", 112, 16);

            public static Stimulsoft.Base.StiScaleImage ArrowsGray3() => StiDesignerWpfImages.GetImage("IconSets.ArrowsGray3", 64, 16);

            public static Stimulsoft.Base.StiScaleImage ArrowsGray4() => StiDesignerWpfImages.GetImage("IconSets.ArrowsGray4", 88, 16);

            public static Stimulsoft.Base.StiScaleImage ArrowsGray5() => StiDesignerWpfImages.GetImage("IconSets.ArrowsGray5", 112, 16);

            public static Stimulsoft.Base.StiScaleImage Flags3() => StiDesignerWpfImages.GetImage("IconSets.Flags3", 64, 16);

            /// <summary>
            /// Latin4 follows the same rule as the other names ending in 4 and passes 88.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage Latin4() => StiDesignerWpfImages.GetImage("IconSets.Latin4", 88, 16);

            public static Stimulsoft.Base.StiScaleImage Quarters5() => StiDesignerWpfImages.GetImage("IconSets.Quarters5", 112, 16);

            public static Stimulsoft.Base.StiScaleImage QuartersGreen5() => StiDesignerWpfImages.GetImage("IconSets.QuartersGreen5", 112, 16);

            public static Stimulsoft.Base.StiScaleImage QuartersRed5() => StiDesignerWpfImages.GetImage("IconSets.QuartersRed5", 112, 16);

            public static Stimulsoft.Base.StiScaleImage Ratings3() => StiDesignerWpfImages.GetImage("IconSets.Ratings3", 64, 16);

            public static Stimulsoft.Base.StiScaleImage Ratings4() => StiDesignerWpfImages.GetImage("IconSets.Ratings4", 88, 16);

            public static Stimulsoft.Base.StiScaleImage Ratings5() => StiDesignerWpfImages.GetImage("IconSets.Ratings5", 112, 16);

            /// <summary>
            /// RedToBlack4 ends in 4, so it passes 88 like Latin4 and TrafficLights4.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage RedToBlack4() => StiDesignerWpfImages.GetImage("IconSets.RedToBlack4", 88, 16);

            public static Stimulsoft.Base.StiScaleImage Signs3() => StiDesignerWpfImages.GetImage("IconSets.Signs3", 64, 16);

            public static Stimulsoft.Base.StiScaleImage Squares5() => StiDesignerWpfImages.GetImage("IconSets.Squares5", 112, 16);

            public static Stimulsoft.Base.StiScaleImage Stars3() => StiDesignerWpfImages.GetImage("IconSets.Stars3", 64, 16);

            public static Stimulsoft.Base.StiScaleImage Stars5() => StiDesignerWpfImages.GetImage("IconSets.Stars5", 112, 16);

            public static Stimulsoft.Base.StiScaleImage SymbolsCircled3() => StiDesignerWpfImages.GetImage("IconSets.SymbolsCircled3", 64, 16);

            public static Stimulsoft.Base.StiScaleImage SymbolsUncircled3() => StiDesignerWpfImages.GetImage("IconSets.SymbolsUncircled3", 64, 16);

            public static Stimulsoft.Base.StiScaleImage TrafficLights4() => StiDesignerWpfImages.GetImage("IconSets.TrafficLights4", 88, 16);

            public static Stimulsoft.Base.StiScaleImage TrafficLightsRimmed3() => StiDesignerWpfImages.GetImage("IconSets.TrafficLightsRimmed3", 64, 16);

            public static Stimulsoft.Base.StiScaleImage TrafficLightsUnrimmed3() => StiDesignerWpfImages.GetImage("IconSets.TrafficLightsUnrimmed3", 64, 16);

            public static Stimulsoft.Base.StiScaleImage Triangles3() => StiDesignerWpfImages.GetImage("IconSets.Triangles3", 64, 16);
        }

        /// <summary>
        /// Layout mixes two shapes of method. Some take an optional StiImageSize and forward it
        /// after 16. The alignment, lock, link and spacing methods take none and use GetImage's
        /// two-argument form.
        /// </summary>
        public static class Layout
        {
            /// <summary>
            /// When size is omitted, the default StiImageSize value is forwarded, so what that
            /// default means is decided inside GetImage.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage AlignToGrid(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.AlignToGrid", 16, size);

            public static Stimulsoft.Base.StiScaleImage BringToFront(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.BringToFront", 16, size);

            /// <summary>
            /// Takes no size, so this icon cannot be requested at another size through this class.
            /// Adding a size parameter means switching to the three-argument GetImage call used by
            /// AlignToGrid.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage CenterHorizontally() => StiDesignerWpfImages.GetImage("Layout.CenterHorizontally", 16);

            public static Stimulsoft.Base.StiScaleImage CenterVertically() => StiDesignerWpfImages.GetImage("Layout.CenterVertically", 16);

            public static Stimulsoft.Base.StiScaleImage Columns(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.Columns", 16, size);

            public static Stimulsoft.Base.StiScaleImage ColumnsOne(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.ColumnsOne", 16, size);

            public static Stimulsoft.Base.StiScaleImage ColumnsTwo(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.ColumnsTwo", 16, size);

            public static Stimulsoft.Base.StiScaleImage ColumnsThree(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.ColumnsThree", 16, size);

            public static Stimulsoft.Base.StiScaleImage Link() => StiDesignerWpfImages.GetImage("Layout.Link", 16);

            public static Stimulsoft.Base.StiScaleImage Lock() => StiDesignerWpfImages.GetImage("Layout.Lock", 16);

            public static Stimulsoft.Base.StiScaleImage LockGray() => StiDesignerWpfImages.GetImage("Layout.LockGray", 16);

            public static Stimulsoft.Base.StiScaleImage MakeHorizontalSpacingEqual() => StiDesignerWpfImages.GetImage("Layout.MakeHorizontalSpacingEqual", 16);

            public static Stimulsoft.Base.StiScaleImage MakeSameHeightAs() => StiDesignerWpfImages.GetImage("Layout.MakeSameHeightAs", 16);

            public static Stimulsoft.Base.StiScaleImage MakeSameSizeAs() => StiDesignerWpfImages.GetImage("Layout.MakeSameSizeAs", 16);

            public static Stimulsoft.Base.StiScaleImage MakeSameWidthAs() => StiDesignerWpfImages.GetImage("Layout.MakeSameWidthAs", 16);

            public static Stimulsoft.Base.StiScaleImage MakeVerticalSpacingEqual() => StiDesignerWpfImages.GetImage("Layout.MakeVerticalSpacingEqual", 16);

            public static Stimulsoft.Base.StiScaleImage Margins(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.Margins", 16, size);

            public static Stimulsoft.Base.StiScaleImage MoveBackward(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.MoveBackward", 16, size);

            public static Stimulsoft.Base.StiScaleImage MoveForward(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.MoveForward", 16, size);

            /// <summary>
            /// Orientation, OrientationLandscape and OrientationPortrait are three separate keys.
            /// Picking one from a page's orientation is left to the caller.
            /// </summary>
            public static Stimulsoft.Base.StiScaleImage Orientation(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.Orientation", 16, size);

            public static Stimulsoft.Base.StiScaleImage OrientationLandscape(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.OrientationLandscape", 16, size);

            public static Stimulsoft.Base.StiScaleImage OrientationPortrait(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.OrientationPortrait", 16, size);

            public static Stimulsoft.Base.StiScaleImage SendToBack(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.SendToBack", 16, size);

            public static Stimulsoft.Base.StiScaleImage Size(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.Size", 16, size);

            public static Stimulsoft.Base.StiScaleImage Watermark(Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("Layout.Watermark", 16, size);
        }

        /// <summary>
        /// The first string is an assembly-qualified type name pointing at StiDesignerWpfImages in
        /// this assembly, and the second names GetNamesMap. Both are plain strings, so renaming the
        /// type, its namespace, the assembly or that method will not update them.
        /// </summary>
        [Stimulsoft.Controls.Wpf.Images.StiScaleIconCategoryDetailsTestAttribute("Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages, Stimulsoft.Report.WpfDesign", "GetNamesMap")]
        public static class Map
        {
            /// <summary>
            /// Unlike the other groups, this reads the PNG itself instead of calling GetImage. Any
            /// name works as long as a resource with the matching name is embedded.
            /// </summary>
            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTestAttribute]
            public static Stimulsoft.Base.StiScaleImage GetByName(string name, Stimulsoft.Base.StiImageSize size = default)
            {
                // The resource name is the full namespace prefix, then "Map.", the name and
                // ".png". For name "World" it is
                // "Stimulsoft.Report.WpfDesign.Images.Map.World.png", so the embedded file must
                // sit at exactly that path and casing.
                using (var stream = typeof(StiDesignerWpfImages).Assembly.StiGetManifestResourceStream("Stimulsoft.Report.WpfDesign.Images.Map." + name + ".png"))
                {
                    // The bytes are read while the stream is open. The using block disposes the
                    // stream as soon as the image has been built from the returned array.
                    var bytes = stream.ReadAllBytes();

                    // The key is "Map." plus the name, matching the "Category.Name" form used by
                    // the other groups. The four numbers 64, 64, 128 and 128 are fixed, so every
                    // map image is built with the same values whatever the caller passes.
                    return new Stimulsoft.Base.StiScaleImage("Map." + name, 64, 64, 128, 128, bytes);
                }
            }
        }

        /// <summary>
        /// This attribute points at a type in the ObtaFen assembly, not this
        /// one. The string must stay in step with that type and with GetNamesMathAlphabets.
        /// </summary>
        [Stimulsoft.Controls.Wpf.Images.StiScaleIconCategoryDetailsTestAttribute("ObtaFen.Images.StiDesignerWpfImages, ObtaFen", "GetNamesMathAlphabets")]
        public static class MathAlphabets
        {
            /// <summary>
            /// Builds "MathAlphabets." plus the name and passes 32, the caller's size and the
            /// result of GetMathColor(). The colour is fetched again on every call, so a colour
            /// that changes between calls is picked up.
            /// </summary>
            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTestAttribute]
            public static Stimulsoft.Base.StiScaleImage GetByName(string name, Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("MathAlphabets." + name, 32, size, StiDesignerWpfImages.GetMathColor());
        }

        /// <summary>
        /// This points at ObtaFen by string, like MathAlphabets, so it must stay
        /// in step with GetNamesMathArrows there.
        /// </summary>
        [Stimulsoft.Controls.Wpf.Images.StiScaleIconCategoryDetailsTestAttribute("ObtaFen.Images.StiDesignerWpfImages, ObtaFen", "GetNamesMathArrows")]
        public static class MathArrows
        {
            /// <summary>
            /// Works the same way as MathAlphabets.GetByName but with the "MathArrows." prefix,
            /// also passing 32 and a freshly fetched GetMathColor() on each call.
            /// </summary>
            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTestAttribute]
            public static Stimulsoft.Base.StiScaleImage GetByName(string name, Stimulsoft.Base.StiImageSize size = default) => StiDesignerWpfImages.GetImage("MathArrows." + name, 32, size, StiDesignerWpfImages.GetMathColor());
        }
    }
}

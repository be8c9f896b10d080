/*
 * Exposes designer icons as static methods, grouped into nested classes for chart types,
 * report-check navigation, dashboards, the data dictionary and the text editor. No method keeps
 * state of its own. Each one forwards a fixed resource key, along with the caller's size and cache
 * flag, to a shared lookup and returns the Image that lookup yields. Chart icons go through
 * GetChartImage with bare keys, and every other group goes through GetImage with a dotted key
 * whose prefix is the group name. No call order is required, and omitting both arguments means the
 * Small size with caching allowed.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Drawing;

#pragma warning disable CS1591

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        public static partial class Charts
        {
            /// <summary>
            /// Chart methods pass the bare type name with no "Charts." prefix, because
            /// GetChartImage rather than GetImage resolves them. Calling StackedBar() is the same
            /// as calling StackedBar(StiImageSize.Small, true), since both parameters have
            /// defaults.
            /// </summary>
            public static System.Drawing.Image StackedBar(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                // The key is a plain string literal, so the compiler cannot check it against any
                // resource. A misspelt key only shows up when the lookup runs.
                return GetChartImage("StackedBar", size, allowCache);
            }
            public static System.Drawing.Image StackedColumn(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("StackedColumn", size, allowCache);
            }
            /// <summary>
            /// The "3D" suffix makes this a separate key from "StackedColumn". The two methods
            /// request independent resources, not one image in two styles.
            /// </summary>
            public static System.Drawing.Image StackedColumn3D(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("StackedColumn3D", size, allowCache);
            }
            public static System.Drawing.Image StackedLine(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                // Like every method in this group, size and allowCache are passed through
                // unchanged. Any choice of image size or reuse of a stored image is made inside
                // GetChartImage, not here.
                return GetChartImage("StackedLine", size, allowCache);
            }
            public static System.Drawing.Image StackedSpline(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("StackedSpline", size, allowCache);
            }
            /// <summary>
            /// The key is "StackedSplineArea", and it differs from "StackedSpline" only by the
            /// "Area" suffix. Each name resolves independently.
            /// </summary>
            public static System.Drawing.Image StackedSplineArea(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("StackedSplineArea", size, allowCache);
            }
            /// <summary>
            /// SteppedArea, SteppedLine and SteppedRange share one stem but use three distinct
            /// keys. Changing one of them leaves the other two untouched.
            /// </summary>
            public static System.Drawing.Image SteppedArea(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("SteppedArea", size, allowCache);
            }
            public static System.Drawing.Image SteppedLine(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("SteppedLine", size, allowCache);
            }
            public static System.Drawing.Image SteppedRange(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("SteppedRange", size, allowCache);
            }
            /// <summary>
            /// The key is the single word "Stock", with no suffix, and it is passed exactly as
            /// written.
            /// </summary>
            public static System.Drawing.Image Stock(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("Stock", size, allowCache);
            }
            public static System.Drawing.Image Sunburst(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("Sunburst", size, allowCache);
            }
            /// <summary>
            /// This is the only method in the group whose key differs from its own name. Surface()
            /// asks GetChartImage for "WireframeSurface3D".
            /// </summary>
            public static System.Drawing.Image Surface(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                // Renaming the method to match the key, or the key to match the method, would each
                // change something different. The first changes the public member callers use; the
                // second changes which resource is requested.
                return GetChartImage("WireframeSurface3D", size, allowCache);
            }
            /// <summary>
            /// Treemap, Heatmap and Sunburst pass their method names unchanged as keys. The same
            /// holds for every chart method here except Surface.
            /// </summary>
            public static System.Drawing.Image Treemap(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("Treemap", size, allowCache);
            }
            public static System.Drawing.Image Heatmap(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("Heatmap", size, allowCache);
            }
            /// <summary>
            /// Waterfall is the last chart method in this declaration. It follows the same
            /// pass-through shape as the rest.
            /// </summary>
            public static System.Drawing.Image Waterfall(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetChartImage("Waterfall", size, allowCache);
            }
        }
        /// <summary>
        /// Check is declared without partial, so its five methods below make up the whole class.
        /// Each key is the method name with a "Check." prefix; for example, NoErrors() requests
        /// "Check.NoErrors".
        /// </summary>
        public static class Check
        {
            /// <summary>
            /// Unlike the chart methods, this goes through GetImage. The group prefix must
            /// therefore be written into the key string itself.
            /// </summary>
            public static System.Drawing.Image NoErrors(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Check.NoErrors", size, allowCache);
            }
            /// <summary>
            /// FirstPage, LastPage, PrevPage and NextPage form a set of four keys. Their names are
            /// used exactly as written, including the shortened "Prev" rather than a longer
            /// spelling.
            /// </summary>
            public static System.Drawing.Image FirstPage(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Check.FirstPage", size, allowCache);
            }
            public static System.Drawing.Image LastPage(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Check.LastPage", size, allowCache);
            }
            /// <summary>
            /// The key "Check.PrevPage" must match the resource name character for character. The
            /// method name gives no protection if that name changes.
            /// </summary>
            public static System.Drawing.Image PrevPage(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Check.PrevPage", size, allowCache);
            }
            public static System.Drawing.Image NextPage(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Check.NextPage", size, allowCache);
            }
        }
        /// <summary>
        /// Dashboards is also non-partial and holds seven methods, each prefixed "Dashboards.". For
        /// example, Save(StiImageSize.Small, false) passes "Dashboards.Save" with the cache flag
        /// off.
        /// </summary>
        public static class Dashboards
        {
            /// <summary>
            /// Edit, FullScreen, Save and Open each map one to one onto a "Dashboards."-prefixed
            /// key of the same name.
            /// </summary>
            public static System.Drawing.Image Edit(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Dashboards.Edit", size, allowCache);
            }
            public static System.Drawing.Image FullScreen(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Dashboards.FullScreen", size, allowCache);
            }
            public static System.Drawing.Image Save(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Dashboards.Save", size, allowCache);
            }
            public static System.Drawing.Image Open(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Dashboards.Open", size, allowCache);
            }
            public static System.Drawing.Image Parameters(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Dashboards.Parameters", size, allowCache);
            }
            /// <summary>
            /// ResetAllFilters keeps its full compound name in the key,
            /// "Dashboards.ResetAllFilters", with no abbreviation.
            /// </summary>
            public static System.Drawing.Image ResetAllFilters(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Dashboards.ResetAllFilters", size, allowCache);
            }
            public static System.Drawing.Image Refresh(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                // Refresh is the last of the seven dashboard methods. Adding another means writing
                // both the method and its matching dotted key.
                return GetImage("Dashboards.Refresh", size, allowCache);
            }
        }
        /// <summary>
        /// Dictionary is non-partial with three methods, each prefixed "Dictionary.". One of them
        /// does not follow the name-equals-key pattern exactly.
        /// </summary>
        public static class Dictionary
        {
            /// <summary>
            /// BigNuGet and NuGet are separate keys, not one resource requested at two sizes. Each
            /// still takes its own size argument, so BigNuGet(StiImageSize.Small) is a valid call.
            /// </summary>
            public static System.Drawing.Image BigNuGet(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Dictionary.BigNuGet", size, allowCache);
            }
            public static System.Drawing.Image NuGet(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Dictionary.NuGet", size, allowCache);
            }
            /// <summary>
            /// The key adds "Sti" after the prefix: SybaseAdsDatabase() requests
            /// "Dictionary.StiSybaseAdsDatabase", not "Dictionary.SybaseAdsDatabase". Drop that
            /// part and the lookup asks for a different name.
            /// </summary>
            public static System.Drawing.Image SybaseAdsDatabase(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Dictionary.StiSybaseAdsDatabase", size, allowCache);
            }
        }
        public static partial class Editor
        {
            /// <summary>
            /// Editor keys all start with "Editor.". Align* covers seven values, Bottom, Center,
            /// Justify, Left, Middle, Right and Top, so both horizontal and vertical positions
            /// share one naming stem.
            /// </summary>
            public static System.Drawing.Image AlignBottom(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.AlignBottom", size, allowCache);
            }
            public static System.Drawing.Image AlignCenter(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.AlignCenter", size, allowCache);
            }
            public static System.Drawing.Image AlignJustify(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.AlignJustify", size, allowCache);
            }
            public static System.Drawing.Image AlignLeft(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.AlignLeft", size, allowCache);
            }
            public static System.Drawing.Image AlignMiddle(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.AlignMiddle", size, allowCache);
            }
            public static System.Drawing.Image AlignRight(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.AlignRight", size, allowCache);
            }
            public static System.Drawing.Image AlignTop(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.AlignTop", size, allowCache);
            }
            /// <summary>
            /// The Border* icons cover All, Bottom, Left, None, Right, Shadow and Top. Shadow sits
            /// in this stem even though it is not a side, so code that builds these keys from side
            /// names would not reach it.
            /// </summary>
            public static System.Drawing.Image BorderAll(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.BorderAll", size, allowCache);
            }
            public static System.Drawing.Image BorderBottom(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.BorderBottom", size, allowCache);
            }
            public static System.Drawing.Image BorderLeft(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.BorderLeft", size, allowCache);
            }
            public static System.Drawing.Image BorderNone(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.BorderNone", size, allowCache);
            }
            public static System.Drawing.Image BorderRight(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.BorderRight", size, allowCache);
            }
            public static System.Drawing.Image BorderShadow(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.BorderShadow", size, allowCache);
            }
            public static System.Drawing.Image BorderTop(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.BorderTop", size, allowCache);
            }
            /// <summary>
            /// Brush, Fill, Font and FontColor are single-word or compound keys unrelated to the
            /// grouped stems around them.
            /// </summary>
            public static System.Drawing.Image Brush(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Brush", size, allowCache);
            }
            public static System.Drawing.Image Bullets(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Bullets", size, allowCache);
            }
            public static System.Drawing.Image ClearContent(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ClearContent", size, allowCache);
            }
            /// <summary>
            /// The three Clipboard* keys keep the "Clipboard" stem in both the method name and the
            /// key, so ClipboardCopy() requests "Editor.ClipboardCopy".
            /// </summary>
            public static System.Drawing.Image ClipboardCopy(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ClipboardCopy", size, allowCache);
            }
            public static System.Drawing.Image ClipboardCut(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ClipboardCut", size, allowCache);
            }
            public static System.Drawing.Image ClipboardPaste(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ClipboardPaste", size, allowCache);
            }
            /// <summary>
            /// DockStyle* offers six keys, Bottom, Fill, Left, None, Right and Top. Fill and None
            /// appear here but not in the Border* set.
            /// </summary>
            public static System.Drawing.Image DockStyleBottom(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.DockStyleBottom", size, allowCache);
            }
            public static System.Drawing.Image DockStyleFill(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.DockStyleFill", size, allowCache);
            }
            public static System.Drawing.Image DockStyleLeft(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.DockStyleLeft", size, allowCache);
            }
            public static System.Drawing.Image DockStyleNone(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.DockStyleNone", size, allowCache);
            }
            public static System.Drawing.Image DockStyleRight(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.DockStyleRight", size, allowCache);
            }
            public static System.Drawing.Image DockStyleTop(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.DockStyleTop", size, allowCache);
            }
            public static System.Drawing.Image DropDown(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.DropDown", size, allowCache);
            }
            /// <summary>
            /// ExportSignature pairs with ImportSignature further down. Each requests its own key
            /// and neither derives from the other.
            /// </summary>
            public static System.Drawing.Image ExportSignature(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ExportSignature", size, allowCache);
            }
            public static System.Drawing.Image Fill(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Fill", size, allowCache);
            }
            public static System.Drawing.Image Font(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Font", size, allowCache);
            }
            public static System.Drawing.Image FontColor(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.FontColor", size, allowCache);
            }
            /// <summary>
            /// FontSizeDecrease and FontSizeIncrease are two independent keys, not one image
            /// reused.
            /// </summary>
            public static System.Drawing.Image FontSizeDecrease(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.FontSizeDecrease", size, allowCache);
            }
            public static System.Drawing.Image FontSizeIncrease(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.FontSizeIncrease", size, allowCache);
            }
            /// <summary>
            /// The four FontStyle* keys are Bold, Italic, Strikethrough and Underline. Subscript
            /// and superscript use the shorter stem "Font" instead of "FontStyle".
            /// </summary>
            public static System.Drawing.Image FontStyleBold(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.FontStyleBold", size, allowCache);
            }
            public static System.Drawing.Image FontStyleItalic(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.FontStyleItalic", size, allowCache);
            }
            public static System.Drawing.Image FontStyleStrikethrough(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.FontStyleStrikethrough", size, allowCache);
            }
            public static System.Drawing.Image FontStyleUnderline(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.FontStyleUnderline", size, allowCache);
            }
            /// <summary>
            /// The keys are "Editor.FontSubscript" and "Editor.FontSuperscript". Writing
            /// FontStyleSubscript would request a name outside this set.
            /// </summary>
            public static System.Drawing.Image FontSubscript(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.FontSubscript", size, allowCache);
            }
            public static System.Drawing.Image FontSuperscript(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.FontSuperscript", size, allowCache);
            }
            /// <summary>
            /// Function is a standalone key with no shared stem.
            /// </summary>
            public static System.Drawing.Image Function(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Function", size, allowCache);
            }
            /// <summary>
            /// IconAlignment* repeats the six DockStyle positions under a different stem. The two
            /// sets resolve to different keys even for the same position, for example
            /// "Editor.IconAlignmentTop" versus "Editor.DockStyleTop".
            /// </summary>
            public static System.Drawing.Image IconAlignmentBottom(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.IconAlignmentBottom", size, allowCache);
            }
            public static System.Drawing.Image IconAlignmentCenter(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.IconAlignmentCenter", size, allowCache);
            }
            public static System.Drawing.Image IconAlignmentLeft(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.IconAlignmentLeft", size, allowCache);
            }
            public static System.Drawing.Image IconAlignmentNone(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.IconAlignmentNone", size, allowCache);
            }
            public static System.Drawing.Image IconAlignmentRight(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.IconAlignmentRight", size, allowCache);
            }
            public static System.Drawing.Image IconAlignmentTop(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.IconAlignmentTop", size, allowCache);
            }
            public static System.Drawing.Image ImportSignature(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ImportSignature", size, allowCache);
            }
            /// <summary>
            /// LineSpacing is a standalone key. It is passed through with the caller's size and
            /// cache flag like the rest.
            /// </summary>
            public static System.Drawing.Image LineSpacing(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.LineSpacing", size, allowCache);
            }
            /// <summary>
            /// PageMargins* offers three presets, Narrow, Normal and Wide, each under its own key.
            /// </summary>
            public static System.Drawing.Image PageMarginsNarrow(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.PageMarginsNarrow", size, allowCache);
            }
            public static System.Drawing.Image PageMarginsNormal(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.PageMarginsNormal", size, allowCache);
            }
            public static System.Drawing.Image PageMarginsWide(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.PageMarginsWide", size, allowCache);
            }
            /// <summary>
            /// Panels is the last editor method here. It follows the same single-line pass-through
            /// to GetImage as every other member of the group.
            /// </summary>
            public static System.Drawing.Image Panels(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Panels", size, allowCache);
            }
        }
    }
}
#pragma warning restore CS1591

/*
 * Exposes the designer's icons as static accessors, grouped into nested static classes. Each
 * accessor builds a string key of the form group, dot, name and passes it to
 * StiReportDesignImages.GetImage with a size and a caching flag. Only that key literal picks the
 * image; the method name is never consulted, so a method can return an image whose key differs
 * from its own name. Almost every accessor defaults to StiImageSize.Small with allowCache true.
 * IconSets.GetByName instead builds its key from its argument at a fixed size, and the Guid group
 * calls GetGuidImage. No state is kept here, so calls can be made in any order, and whatever
 * lookup or caching happens lies inside GetImage and GetGuidImage.
 */
using Stimulsoft.Report.Components;
using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Images
{
    #region StiReportDesignImages
    public static partial class StiReportDesignImages
    {
        #region Icons.IconSets

        /// <summary>
        /// Fetches icon-set images by a name chosen at run time rather than through one method per
        /// image, so a new icon-set image can be requested without adding a member here.
        /// </summary>
        public static class IconSets
        {
            /// <summary>
            /// The key is "IconSets." followed by name exactly as given, so "Arrows" becomes
            /// "IconSets.Arrows". The name is not trimmed or case-adjusted, so it must match the
            /// stored key as GetImage compares it. A null name interpolates as an empty string,
            /// giving just "IconSets.".
            /// </summary>
            public static Image GetByName(string name)
            {
                // The size is always StiImageSize.Small here, whatever the caller needs. No
                // caching flag is passed, so caching is left to the two-argument GetImage overload
                // rather than to the caller.
                return StiReportDesignImages.GetImage($"IconSets.{name}", StiImageSize.Small);
            }
        }

        #endregion

        #region Icons.Editor

        public static partial class Editor
        {
            /// <summary>
            /// Every Editor accessor follows this pattern: a fixed "Editor." key literal, with size
            /// and allowCache forwarded unchanged. Renaming the method leaves the returned image
            /// the same, but editing the literal changes it. A literal with no stored image gets
            /// whatever GetImage returns for an unknown key.
            /// </summary>
            public static Image ImportSignature(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.ImportSignature", size, allowCache);
            }

            public static Image InlineCode(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.InlineCode", size, allowCache);
            }

            public static Image LineSpacing(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.LineSpacing", size, allowCache);
            }

            public static Image OrderedList(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.OrderedList", size, allowCache);
            }

            /// <summary>
            /// The three page-margin keys, Narrow, Normal and Wide, are separate images, so each
            /// margin preset has its own accessor rather than one call taking the preset as a
            /// parameter.
            /// </summary>
            public static Image PageMarginsNarrow(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.PageMarginsNarrow", size, allowCache);
            }

            public static Image PageMarginsNormal(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.PageMarginsNormal", size, allowCache);
            }

            public static Image PageMarginsWide(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.PageMarginsWide", size, allowCache);
            }

            public static Image Panels(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.Panels", size, allowCache);
            }

            public static Image Pen(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.Pen", size, allowCache);
            }

            /// <summary>
            /// Redo and Undo below are independent keys, so changing one image does not affect the
            /// other.
            /// </summary>
            public static Image Redo(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.Redo", size, allowCache);
            }

            public static Image RotateText(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.RotateText", size, allowCache);
            }

            public static Image SelectAll(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.SelectAll", size, allowCache);
            }

            public static Image ShowGrid(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.ShowGrid", size, allowCache);
            }

            /// <summary>
            /// The key here is "Editor.SmartGuides", without the "Show" prefix the method name
            /// carries. Code that looks this image up by key string must use the shorter form.
            /// </summary>
            public static Image ShowSmartGuides(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.SmartGuides", size, allowCache);
            }

            public static Image ShowHeaders(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.ShowHeaders", size, allowCache);
            }

            /// <summary>
            /// The key matches the method name, like every Show accessor in this group except
            /// ShowSmartGuides above.
            /// </summary>
            public static Image ShowOrder(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.ShowOrder", size, allowCache);
            }

            public static Image ShowQuickInfo(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.ShowQuickInfo", size, allowCache);
            }

            public static Image ShowRulers(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.ShowRulers", size, allowCache);
            }

            public static Image SwitchAlignToGrid(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.SwitchAlignToGrid", size, allowCache);
            }

            public static Image SwitchGridMode(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.SwitchGridMode", size, allowCache);
            }

            public static Image SwitchGridModeToDots(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.SwitchGridModeToDots", size, allowCache);
            }

            public static Image SwitchGridModeToLines(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.SwitchGridModeToLines", size, allowCache);
            }

            /// <summary>
            /// SwitchToDesktop and SwitchToPhone are distinct keys, so each target has its own
            /// image.
            /// </summary>
            public static Image SwitchToDesktop(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.SwitchToDesktop", size, allowCache);
            }

            public static Image SwitchToPhone(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.SwitchToPhone", size, allowCache);
            }

            public static Image Symbol(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.Symbol", size, allowCache);
            }

            public static Image TaskList(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.TaskList", size, allowCache);
            }

            /// <summary>
            /// The method name Text is allowed here because it does not match the enclosing class
            /// name Editor. The returned image comes from the key "Editor.Text".
            /// </summary>
            public static Image Text(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.Text", size, allowCache);
            }

            public static Image ThematicBreak(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.ThematicBreak", size, allowCache);
            }

            public static Image Undo(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.Undo", size, allowCache);
            }

            public static Image WrapText(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Editor.WrapText", size, allowCache);
            }
        }

        #endregion

        #region Icons.Files

        /// <summary>
        /// File-type icons, keyed under the "Files." prefix with the same size and allowCache
        /// forwarding as the Editor group.
        /// </summary>
        public static class Files
        {
            /// <summary>
            /// The cloud and local variants of dashboard and report files are four separate keys,
            /// so each combination returns its own image.
            /// </summary>
            public static Image DashboardCloudFile(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Files.DashboardCloudFile", size, allowCache);
            }

            public static Image DashboardFile(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Files.DashboardFile", size, allowCache);
            }

            public static Image ReportCloudFile(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Files.ReportCloudFile", size, allowCache);
            }

            public static Image ReportFile(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Files.ReportFile", size, allowCache);
            }

            /// <summary>
            /// Keyed "Files.Forms" inside the same Files group, so it shares the prefix even though
            /// its name does not follow the File suffix of its neighbours.
            /// </summary>
            public static Image Forms(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Files.Forms", size, allowCache);
            }
        }

        #endregion

        #region Icons.Gauge

        /// <summary>
        /// Gauge designer icons under the "Gauge." prefix, with the same default size and caching
        /// flag as the other groups. Linear and radial elements have parallel key sets.
        /// </summary>
        public static class Gauge
        {
            public static Image BarRangeList(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.BarRangeList", size, allowCache);
            }

            public static Image Bullet(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.Bullet", size, allowCache);
            }

            /// <summary>
            /// C# forbids a member with the same name as its enclosing type, so this method cannot
            /// be called Gauge. Its key is still "Gauge.Gauge", which is why the method name and
            /// the key differ.
            /// </summary>
            public static Image GaugeComponent(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.Gauge", size, allowCache);
            }

            public static Image HalfDonuts(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.HalfDonuts", size, allowCache);
            }

            public static Image HorizontalLinear(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.HorizontalLinear", size, allowCache);
            }

            public static Image LinearBar(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearBar", size, allowCache);
            }

            /// <summary>
            /// The key literal and the method name use the same spelling. Lookup depends only on
            /// the literal, so renaming the method alone keeps returning the same image.
            /// </summary>
            public static Image LinearMaker(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearMaker", size, allowCache);
            }

            public static Image LinearRange(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearRange", size, allowCache);
            }

            public static Image LinearRangeList(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearRangeList", size, allowCache);
            }

            public static Image LinearScale(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearScale", size, allowCache);
            }

            public static Image LinearStateIndicator(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearStateIndicator", size, allowCache);
            }

            /// <summary>
            /// Linear tick labels come in Custom, Major and Minor keys, and tick marks follow below
            /// in the same three variants. Six keys cover the linear side in all, mirrored one for
            /// one by the radial accessors further down.
            /// </summary>
            public static Image LinearTickLabelCustom(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearTickLabelCustom", size, allowCache);
            }

            public static Image LinearTickLabelMajor(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearTickLabelMajor", size, allowCache);
            }

            public static Image LinearTickLabelMinor(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearTickLabelMinor", size, allowCache);
            }

            public static Image LinearTickMarkCustom(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearTickMarkCustom", size, allowCache);
            }

            public static Image LinearTickMarkMajor(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearTickMarkMajor", size, allowCache);
            }

            public static Image LinearTickMarkMinor(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.LinearTickMarkMinor", size, allowCache);
            }

            public static Image Needle(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.Needle", size, allowCache);
            }

            public static Image RadialBar(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialBar", size, allowCache);
            }

            /// <summary>
            /// RadialBar2 is its own key, separate from RadialBar above, so the two return
            /// different images even though their names differ only by the digit.
            /// </summary>
            public static Image RadialBar2(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialBar2", size, allowCache);
            }

            public static Image RadialMarker(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialMarker", size, allowCache);
            }

            public static Image RadialRange(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialRange", size, allowCache);
            }

            public static Image RadialRangeList(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialRangeList", size, allowCache);
            }

            public static Image RadialScale(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialScale", size, allowCache);
            }

            public static Image RadialStateIndicator(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialStateIndicator", size, allowCache);
            }

            /// <summary>
            /// The radial tick label and mark accessors use the same Custom, Major and Minor
            /// pattern as their linear counterparts, with the prefix changed to Radial.
            /// </summary>
            public static Image RadialTickLabelCustom(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialTickLabelCustom", size, allowCache);
            }

            public static Image RadialTickLabelMajor(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialTickLabelMajor", size, allowCache);
            }

            public static Image RadialTickLabelMinor(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialTickLabelMinor", size, allowCache);
            }

            public static Image RadialTickMarkCustom(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialTickMarkCustom", size, allowCache);
            }

            public static Image RadialTickMarkMajor(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialTickMarkMajor", size, allowCache);
            }

            public static Image RadialTickMarkMinor(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.RadialTickMarkMinor", size, allowCache);
            }

            /// <summary>
            /// Keyed without a Linear or Radial prefix, so one image serves the state-indicator
            /// filter for both gauge kinds.
            /// </summary>
            public static Image StateIndicatorFilter(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.StateIndicatorFilter", size, allowCache);
            }

            /// <summary>
            /// Also keyed without a Linear or Radial prefix, giving one tick custom-value image to
            /// both gauge shapes.
            /// </summary>
            public static Image TickCustomValue(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.TickCustomValue", size, allowCache);
            }

            /// <summary>
            /// VerticalLinear pairs with HorizontalLinear above, and each orientation has its own
            /// key.
            /// </summary>
            public static Image VerticalLinear(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Gauge.VerticalLinear", size, allowCache);
            }
        }

        #endregion

        #region Icons.Layout
        public static partial class Layout
        {
            /// <summary>
            /// Layout accessors use the "Layout." prefix and forward size and allowCache unchanged,
            /// as the Editor group does.
            /// </summary>
            public static Image AlignToGrid(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Layout.AlignToGrid", size, allowCache);
            }

            /// <summary>
            /// BringToFront is keyed directly under Layout, alongside the alignment and centring
            /// images.
            /// </summary>
            public static Image BringToFront(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Layout.BringToFront", size, allowCache);
            }

            /// <summary>
            /// CenterHorizontally and CenterVertically are distinct keys, so each axis has its own
            /// image.
            /// </summary>
            public static Image CenterHorizontally(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Layout.CenterHorizontally", size, allowCache);
            }

            public static Image CenterVertically(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Layout.CenterVertically", size, allowCache);
            }
        }
        #endregion

        #region Icons.Guid

        /// <summary>
        /// Inside StiReportDesignImages, the simple name Guid resolves to this nested class rather
        /// than to System.Guid, even with "using System" in scope. Code here that needs the struct
        /// must write System.Guid. These members take no size or caching arguments.
        /// </summary>
        public static class Guid
        {
            /// <summary>
            /// Passes a bare name with no group prefix, plus the constant true, to GetGuidImage.
            /// That call, not GetImage, decides how the name is resolved and what true means.
            /// </summary>
            public static Image NewCulture() => StiReportDesignImages.GetGuidImage("NewCulture", true);

            /// <summary>
            /// Uses the same call shape as NewCulture: a bare name and the constant true. Only the
            /// name string selects a different image.
            /// </summary>
            public static Image NewData() => StiReportDesignImages.GetGuidImage("NewData", true);

            /// <summary>
            /// Follows the same shape again. Adding another entry to this group only needs a new
            /// name string passed to GetGuidImage with the same true argument.
            /// </summary>
            public static Image NewStyle() => StiReportDesignImages.GetGuidImage("NewStyle", true);
        }

        #endregion
    }
    #endregion
}

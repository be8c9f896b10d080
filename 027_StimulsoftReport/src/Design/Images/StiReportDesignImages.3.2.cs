/*
 * Maps design-time image names onto string keys and hands each key to a shared loader, grouping
 * the accessors into nested static classes by area: editor commands, file types, gauge elements,
 * new-item images, icon sets and layout commands. Each accessor in Editor, Files, Gauge and Layout
 * puts its group name and a dot in front of an image name. It forwards that key, with the caller's
 * size and allowCache values, to GetImage, defaulting to StiImageSize.Small and true. Guid calls
 * GetGuidImage instead, and IconSets builds its key from a name given at run time. No state is
 * kept here, so the accessors can be called in any order.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Drawing;

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        #region Editor
        public static partial class Editor
        {
            #region Methods
            /// <summary>
            /// The key is a literal made of the group name, a dot and the image name. For example,
            /// Pen() with no arguments becomes GetImage("Editor.Pen", StiImageSize.Small, true),
            /// and Pen(size, false) passes that size and false unchanged. Because the key is a
            /// plain string, the compiler cannot check it against the available images, so a
            /// misspelt key still builds.
            /// </summary>
            public static Image Pen(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Pen", size, allowCache);
            }
            public static Image Redo(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Redo", size, allowCache);
            }
            public static Image RotateText(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.RotateText", size, allowCache);
            }
            public static Image SelectAll(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.SelectAll", size, allowCache);
            }
            public static Image ShowGrid(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ShowGrid", size, allowCache);
            }
            public static Image ShowSmartGuides(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                // The key here is "Editor.SmartGuides", not "Editor.ShowSmartGuides". Renaming
                // this method leaves the image unchanged, and any lookup built from the method
                // name would not match this key.
                return GetImage("Editor.SmartGuides", size, allowCache);
            }
            public static Image ShowHeaders(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ShowHeaders", size, allowCache);
            }
            public static Image ShowOrder(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ShowOrder", size, allowCache);
            }
            public static Image ShowQuickInfo(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ShowQuickInfo", size, allowCache);
            }
            public static Image ShowRulers(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.ShowRulers", size, allowCache);
            }
            public static Image SwitchAlignToGrid(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.SwitchAlignToGrid", size, allowCache);
            }
            public static Image SwitchGridMode(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.SwitchGridMode", size, allowCache);
            }
            public static Image SwitchGridModeToDots(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.SwitchGridModeToDots", size, allowCache);
            }
            public static Image SwitchGridModeToLines(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.SwitchGridModeToLines", size, allowCache);
            }
            /// <summary>
            /// SwitchToDesktop and SwitchToPhone differ only in their key. Neither takes a target
            /// argument, so choosing the image for a given target is left to the caller.
            /// </summary>
            public static Image SwitchToDesktop(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.SwitchToDesktop", size, allowCache);
            }
            public static Image SwitchToPhone(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.SwitchToPhone", size, allowCache);
            }
            public static Image Symbol(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Symbol", size, allowCache);
            }
            public static Image Text(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Text", size, allowCache);
            }
            public static Image Undo(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.Undo", size, allowCache);
            }   
            /// <summary>
            /// Like the other accessors, this forwards size and allowCache without checking them,
            /// so any value a caller passes reaches GetImage as is.
            /// </summary>
            public static Image WrapText(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Editor.WrapText", size, allowCache);
            }
            #endregion
        }
        #endregion

        #region Files
        /// <summary>
        /// Files is not declared partial, so by language rules all of its members sit in this one
        /// declaration, unlike Editor and Layout.
        /// </summary>
        public static class Files
        {
            #region Methods
            /// <summary>
            /// Cloud and local files get separate keys, DashboardCloudFile against DashboardFile
            /// and ReportCloudFile against ReportFile. A caller picks the cloud variant by calling
            /// the other method rather than by passing a flag.
            /// </summary>
            public static Image DashboardCloudFile(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Files.DashboardCloudFile", size, allowCache);
            }
            public static Image DashboardFile(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Files.DashboardFile", size, allowCache);
            }
            public static Image ReportCloudFile(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Files.ReportCloudFile", size, allowCache);
            }
            public static Image ReportFile(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Files.ReportFile", size, allowCache);
            }
            /// <summary>
            /// Forms uses the "Files." prefix, giving the key "Files.Forms", even though its name
            /// does not end in File like the other four.
            /// </summary>
            public static Image Forms(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Files.Forms", size, allowCache);
            }
            #endregion
        }
        #endregion

        #region Gauge
        /// <summary>
        /// Gauge is also not partial. Its accessors use the same defaults as Editor and cover the
        /// gauge component plus linear and radial parts such as ranges, scales, indicators, ticks
        /// and the needle.
        /// </summary>
        public static class Gauge
        {
            #region Methods
            /// <summary>
            /// BarRangeList, LinearRangeList and RadialRangeList are separate keys from the single
            /// LinearRange and RadialRange keys, so list and single-range images are looked up
            /// independently.
            /// </summary>
            public static Image BarRangeList(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.BarRangeList", size, allowCache);
            }
            public static Image Bullet(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.Bullet", size, allowCache);
            }
            /// <summary>
            /// The method is named GaugeComponent but the key is "Gauge.Gauge". When tracing which
            /// image is used, search for the key string rather than the method name.
            /// </summary>
            public static Image GaugeComponent(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.Gauge", size, allowCache);
            }
            public static Image HalfDonuts(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.HalfDonuts", size, allowCache);
            }
            public static Image HorizontalLinear(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.HorizontalLinear", size, allowCache);
            }
            public static Image LinearBar(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearBar", size, allowCache);
            }
            public static Image LinearMaker(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearMaker", size, allowCache);
            }
            public static Image LinearRange(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearRange", size, allowCache);
            }
            public static Image LinearRangeList(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearRangeList", size, allowCache);
            }
            public static Image LinearScale(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearScale", size, allowCache);
            }
            public static Image LinearStateIndicator(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearStateIndicator", size, allowCache);
            }
            /// <summary>
            /// The six linear tick keys combine Label or Mark with Custom, Major or Minor. For
            /// example, the major tick label is "Gauge.LinearTickLabelMajor". The radial accessors
            /// below repeat the same six combinations with the Radial prefix.
            /// </summary>
            public static Image LinearTickLabelCustom(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearTickLabelCustom", size, allowCache);
            }
            public static Image LinearTickLabelMajor(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearTickLabelMajor", size, allowCache);
            }
            public static Image LinearTickLabelMinor(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearTickLabelMinor", size, allowCache);
            }
            public static Image LinearTickMarkCustom(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearTickMarkCustom", size, allowCache);
            }
            public static Image LinearTickMarkMajor(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearTickMarkMajor", size, allowCache);
            }
            public static Image LinearTickMarkMinor(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.LinearTickMarkMinor", size, allowCache);
            }
            public static Image Needle(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.Needle", size, allowCache);
            }
            public static Image RadialBar(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialBar", size, allowCache);
            }
            /// <summary>
            /// RadialBar2 has its own key, "Gauge.RadialBar2". It is not derived from RadialBar
            /// through any size or option, so the two are looked up independently.
            /// </summary>
            public static Image RadialBar2(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialBar2", size, allowCache);
            }
            public static Image RadialMarker(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialMarker", size, allowCache);
            }
            public static Image RadialRange(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialRange", size, allowCache);
            }
            public static Image RadialRangeList(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialRangeList", size, allowCache);
            }
            public static Image RadialScale(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialScale", size, allowCache);
            }
            public static Image RadialStateIndicator(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialStateIndicator", size, allowCache);
            }
            public static Image RadialTickLabelCustom(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialTickLabelCustom", size, allowCache);
            }
            public static Image RadialTickLabelMajor(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialTickLabelMajor", size, allowCache);
            }
            public static Image RadialTickLabelMinor(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialTickLabelMinor", size, allowCache);
            }
            public static Image RadialTickMarkCustom(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialTickMarkCustom", size, allowCache);
            }
            public static Image RadialTickMarkMajor(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialTickMarkMajor", size, allowCache);
            }
            public static Image RadialTickMarkMinor(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.RadialTickMarkMinor", size, allowCache);
            }
            /// <summary>
            /// StateIndicatorFilter and TickCustomValue carry no Linear or Radial prefix, so each
            /// has a single key rather than a Linear and Radial pair.
            /// </summary>
            public static Image StateIndicatorFilter(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.StateIndicatorFilter", size, allowCache);
            }
            public static Image TickCustomValue(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.TickCustomValue", size, allowCache);
            }
            public static Image VerticalLinear(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Gauge.VerticalLinear", size, allowCache);
            }
            #endregion
        }
        #endregion        
        
        #region Guid
        /// <summary>
        /// Within StiReportDesignImages the simple name Guid binds to this nested class. Code
        /// inside the enclosing class that needs System.Guid must therefore write out the
        /// namespace.
        /// </summary>
        public static class Guid
        {
            #region Methods
            /// <summary>
            /// Unlike the other groups, the name goes to GetGuidImage without a group prefix and
            /// with a fixed true, and there is no size parameter. Callers cannot choose a size or
            /// pass false here, and NewData and NewStyle follow the same shape.
            /// </summary>
            public static Image NewCulture()
            {
                return GetGuidImage("NewCulture", true);
            }
            public static Image NewData()
            {
                return GetGuidImage("NewData", true);
            }
            public static Image NewStyle()
            {
                return GetGuidImage("NewStyle", true);
            }
            #endregion
        }
        #endregion

        #region IconSets
        public static class IconSets
        {
            #region Methods
            /// <summary>
            /// The key is "IconSets." plus the name given at run time, with the size fixed at Small
            /// and the cache flag at true. For a name of "Abc" the key is "IconSets.Abc". C# string
            /// concatenation treats a null name as empty, so null and an empty string both produce
            /// "IconSets." rather than throwing here. The name is not trimmed or checked, so spaces
            /// or case differences reach GetImage unchanged.
            /// </summary>
            public static Image GetByName(string name)
            {
                return GetImage("IconSets." + name, StiImageSize.Small, true);
            }
            #endregion
        }
        #endregion

        #region Layout
        public static partial class Layout
        {
            #region Methods
            /// <summary>
            /// Layout.AlignToGrid is a separate key from Editor.SwitchAlignToGrid. The group
            /// prefixes keep similar names apart, so an image can change in one group without
            /// affecting the other.
            /// </summary>
            public static Image AlignToGrid(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.AlignToGrid", size, allowCache);
            }
            public static Image BringToFront(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.BringToFront", size, allowCache);
            }
            public static Image CenterHorizontally(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.CenterHorizontally", size, allowCache);
            }
            public static Image CenterVertically(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.CenterVertically", size, allowCache);
            }
            /// <summary>
            /// Columns is the general image, and ColumnsOne, ColumnsTwo and ColumnsThree are three
            /// further keys. Because the column count is spelt into each method name, no accessor
            /// takes a number, and there is no key for more than three columns.
            /// </summary>
            public static Image Columns(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.Columns", size, allowCache);
            }
            public static Image ColumnsOne(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.ColumnsOne", size, allowCache);
            }
            public static Image ColumnsTwo(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.ColumnsTwo", size, allowCache);
            }
            public static Image ColumnsThree(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.ColumnsThree", size, allowCache);
            }        
            /// <summary>
            /// The six ContentAlign accessors each pass their own key. Center and Middle are
            /// distinct, as "Layout.ContentAlignCenter" and "Layout.ContentAlignMiddle", so one
            /// cannot stand in for the other through an option.
            /// </summary>
            public static Image ContentAlignBottom(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignBottom", size, allowCache);
            }
            public static Image ContentAlignCenter(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignCenter", size, allowCache);
            }
            public static Image ContentAlignLeft(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignLeft", size, allowCache);
            }
            public static Image ContentAlignMiddle(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignMiddle", size, allowCache);
            }
            public static Image ContentAlignRight(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignRight", size, allowCache);
            }
            public static Image ContentAlignTop(Stimulsoft.Base.StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return GetImage("Layout.ContentAlignTop", size, allowCache);
            }
            #endregion
        }
        #endregion
    }
}

/*
 * Loads designer icons from resources embedded in this assembly, picking a dark or light variant
 * and caching the decoded bitmaps. Every public accessor, including the nested Actions wrappers,
 * builds a dotted resource path and calls GetImage. GetImage tries the themed resource first, then
 * falls back to the unthemed one. It keeps results in one shared static Hashtable keyed by themed
 * path plus size. That cache is emptied whenever the icon set raises IconSetInternalChanged, so
 * later calls reload from resources.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Theme;
using System;
using System.Collections;
using System.Drawing;

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        #region Properties

        /// <summary>
        /// Prefix of every resource name looked up here; the themed variants append "Dark." or
        /// "Light." straight after it, with no separating dot.
        /// </summary>
        public const string RootPath = "Stimulsoft.Report.Design.Images";
        public const string ToolBoxRootPath = RootPath + ".ToolBox";

        /// <summary>
        /// Shared by every accessor in this class; keys are the themed resource path with the size
        /// name appended, and values are the loaded bitmaps or null when nothing was found.
        /// </summary>
        private static Hashtable mainCache = new Hashtable();

        #endregion

        #region Methods.Helpers
        /// <summary>
        /// Resolves path to a themed resource name, serves it from the cache when a usable bitmap
        /// is there, and otherwise loads it through StiScaledImagesHelper and stores the result.
        /// </summary>
        public static Image GetImage(
            string path,
            StiImageSize size = StiImageSize.Small,
            bool allowCache = true,
            StiErrorProcessing throwError = StiErrorProcessing.Throw,
            StiControlTheme? controlTheme = null)
        {
            // With no theme given, the theme is read from StiUX.IsDark on every call. The cache
            // key carries the theme prefix, so dark and light copies are cached side by side and a
            // theme switch needs no cache clear.
            if (controlTheme == null)
                controlTheme = StiUX.IsDark ? StiControlTheme.Dark : StiControlTheme.Light;

            // Unthemed fallback name; "Actions.Edit" becomes
            // "Stimulsoft.Report.Design.Images.Actions.Edit".
            string path2 = RootPath + '.' + path;
            // For "Actions.Edit" in the dark theme this gives
            // "Stimulsoft.Report.Design.ImagesDark.Actions.Edit", and in the light theme
            // "Stimulsoft.Report.Design.ImagesLight.Actions.Edit".
            string path3 = controlTheme == StiControlTheme.Dark
                ? StiReportDesignImages.RootPath + "Dark." + path
                : StiReportDesignImages.RootPath + "Light." + path;

            // The key concatenates the enum name, so "Actions.Edit" at Small in the dark theme is
            // looked up as "...ImagesDark.Actions.EditSmall". An entry that is not a Bitmap reads
            // as null here and forces a reload.
            Image image = allowCache
                ? mainCache[path3 + size] as Bitmap
                : null;

            // A missing entry, a disabled cache, or a cached bitmap that has since been disposed
            // all lead to a fresh load from the assembly.
            if (image == null || IsDisposedImage(image))
            {
                // The resources are read from the assembly that contains this class, whatever
                // assembly the caller is in.
                var assemblyFromType = typeof(StiReportDesignImages).Assembly;
                // The themed lookup runs with StiErrorProcessing.None so that a missing themed
                // variant returns null instead of stopping the method, leaving room for the
                // unthemed fallback below.
                image = StiScaledImagesHelper.GetImage(assemblyFromType, path3, size, StiErrorProcessing.None);
                // The designer's pictures are not in the tree: a missing one is a blank placeholder of the asked size,
                // also for the callers that ask for none (ReturnsNull), which take the picture as there.
                if (image == null)
                    image = StiScaledImagesHelper.GetImage(assemblyFromType, path2, size,
                        throwError == StiErrorProcessing.ReturnsNull ? StiErrorProcessing.Exception : throwError);

                // The result is stored even when it is null. A null entry fails the check above,
                // so a resource that could not be found is looked up again on every later call.
                if (allowCache)
                    mainCache[path3 + size] = image;

                // On a load the caller receives the same instance that was just placed in the
                // cache. IsDisposedImage is what notices later if that instance has been disposed.
                return image;
            }

            // A cache hit hands out a clone, so the caller can dispose or change the returned
            // image without affecting the cached bitmap.
            return (Image)image.Clone();
        }

        /// <summary>
        /// Prefixes "Map." and always uses the default Throw error mode and the current theme. The
        /// chart, bar code and gauge accessors below follow the same pattern with their own
        /// prefixes.
        /// </summary>
        public static Image GetMapImage(
            string path,
            StiImageSize size = StiImageSize.Small,
            bool allowCache = true) =>
            GetImage("Map." + path, size, allowCache);

        public static Image GetChartImage(
            string path,
            StiImageSize size = StiImageSize.Small,
            bool allowCache = true) =>
            GetImage("Charts." + path, size, allowCache);

        public static Image GetBarCodeImage(
            string path,
            StiImageSize size = StiImageSize.Small,
            bool allowCache = true) =>
            GetImage("BarCodes." + path, size, allowCache);

        public static Image GetGaugeImage(
            string path,
            StiImageSize size = StiImageSize.Small,
            bool allowCache = true) =>
            GetImage("Gauge." + path, size, allowCache);

        /// <summary>
        /// Always requests the Small size; only the cache flag can be chosen.
        /// </summary>
        public static Image GetGuidImage(
            string path,
            bool allowCache = true) =>
            GetImage("Guid." + path, StiImageSize.Small, allowCache);

        /// <summary>
        /// Reports whether a cached image can no longer be used, so GetImage knows to reload it
        /// instead of cloning it.
        /// </summary>
        private static bool IsDisposedImage(Image image)
        {
            try
            {
                // An undefined pixel format is treated as an unusable image as well.
                if (image.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined)
                    return true;
                // A zero width is also taken as unusable.
                return image.Width == 0;
            }
            catch
            {
                // Reading properties of a disposed System.Drawing image throws, so any exception
                // here counts as disposed rather than being passed to the caller.
                return true;
            }
        }

        /// <summary>
        /// Drops every cached entry for all sizes and both themes, so the next request for each
        /// icon loads it from resources again.
        /// </summary>
        private static void StiUXTheme_IconSetInternalChanged(object sender, EventArgs e)
        {
            mainCache?.Clear();
        }
        #endregion

        /// <summary>
        /// Runs once before the class is first used, so the cache is already tied to icon set
        /// changes when GetImage is first called. The subscription is never removed.
        /// </summary>
        static StiReportDesignImages()
        {
            StiUXTheme.IconSetInternalChanged += StiUXTheme_IconSetInternalChanged;
        }

        public static partial class Actions
        {
            #region Methods
            /// <summary>
            /// Each wrapper in Actions passes "Actions." plus its own name to GetImage and forwards
            /// size and the cache flag. Error handling stays at Throw and the theme follows
            /// StiUX.IsDark.
            /// </summary>
            public static Image AddDataColumn(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.AddDataColumn", size, allowCache);

            public static Image AI(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.AI", size, allowCache);

            public static Image AppsSort(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.AppsSort", size, allowCache);

            public static Image Blockly(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Blockly", size, allowCache);

            public static Image Build(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Build", size, allowCache);

            public static Image ChangeDatabaseType(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.ChangeDatabaseType", size, allowCache);

            /// <summary>
            /// One of the few wrappers here (with Edit and Filter) that also passes throwError and
            /// an explicit theme through, letting a caller force the dark or light variant.
            /// </summary>
            public static Image ChangeType(
                StiImageSize size = StiImageSize.Small,
                bool allowCache = true,
                StiErrorProcessing throwError = StiErrorProcessing.Throw,
                StiControlTheme? controlTheme = null) =>
                GetImage("Actions.ChangeType", size, allowCache, throwError, controlTheme);

            public static Image Check(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Check", size, allowCache);

            public static Image CheckForIssues(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.CheckForIssues", size, allowCache);

            /// <summary>
            /// "Small" is part of the resource name here, not the size. At the default size the
            /// cache key ends in "Actions.CheckSmallSmall", which is separate from Check at any
            /// size.
            /// </summary>
            public static Image CheckSmall(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.CheckSmall", size, allowCache);

            public static Image Class(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Class", size, allowCache);

            public static Image Code(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Code", size, allowCache);

            public static Image CollapseAll(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.CollapseAll", size, allowCache);

            public static Image Components(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Components", size, allowCache);

            public static Image Conditions(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Conditions", size, allowCache);

            public static Image CopyStyle(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.CopyStyle", size, allowCache);

            public static Image DataJoinTypeFull(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.DataJoinTypeFull", size, allowCache);

            public static Image DataJoinTypeInner(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.DataJoinTypeInner", size, allowCache);

            public static Image DataJoinTypeLeft(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.DataJoinTypeLeft", size, allowCache);

            public static Image DataJoinTypeRight(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.DataJoinTypeRight", size, allowCache);

            public static Image DataTransformation(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.DataTransformation", size, allowCache);

            public static Image DeleteColumn(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.DeleteColumn", size, allowCache);

            public static Image DeleteRow(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.DeleteRow", size, allowCache);

            public static Image Design(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Design", size, allowCache);

            public static Image Dictionary(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Dictionary", size, allowCache);

            public static Image Dimension(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Dimension", size, allowCache);

            public static Image Downloads(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Downloads", size, allowCache);

            public static Image Duplicate(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Duplicate", size, allowCache);

            /// <summary>
            /// Forwards the full parameter set like ChangeType, so a caller can ask for a specific
            /// theme's Edit icon regardless of the current UI theme.
            /// </summary>
            public static Image Edit(
                StiImageSize size = StiImageSize.Small,
                bool allowCache = true,
                StiErrorProcessing throwError = StiErrorProcessing.Throw,
                StiControlTheme? controlTheme = null) =>
                GetImage("Actions.Edit", size, allowCache, throwError, controlTheme);

            public static Image EditData(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.EditData", size, allowCache);

            /// <summary>
            /// As with CheckSmall, the suffix names a separate resource, "Actions.EditSmall",
            /// independent of the size argument.
            /// </summary>
            public static Image EditSmall(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.EditSmall", size, allowCache);

            public static Image EditTable(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.EditTable", size, allowCache);

            public static Image EmbedAllData(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.EmbedAllData", size, allowCache);

            public static Image Error(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Error", size, allowCache);

            public static Image Events(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Events", size, allowCache);

            public static Image ExpandAll(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.ExpandAll", size, allowCache);

            public static Image ExportSettings(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.ExportSettings", size, allowCache);

            public static Image ExportXml(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.ExportXml", size, allowCache);

            public static Image Expression(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Expression", size, allowCache);

            public static Image Field(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Field", size, allowCache);

            /// <summary>
            /// Also forwards throwError and controlTheme; the path is "Actions.Filter".
            /// </summary>
            public static Image Filter(
                StiImageSize size = StiImageSize.Small,
                bool allowCache = true,
                StiErrorProcessing throwError = StiErrorProcessing.Throw,
                StiControlTheme? controlTheme = null) =>
                GetImage("Actions.Filter", size, allowCache, throwError, controlTheme);

            public static Image Folder(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Folder", size, allowCache);

            public static Image FolderOpened(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.FolderOpened", size, allowCache);

            public static Image FunctionNew(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.FunctionNew", size, allowCache);

            public static Image GenerateDataWithAI(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.GenerateDataWithAI", size, allowCache);

            public static Image GetCulture(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.GetCulture", size, allowCache);

            public static Image GetStyle(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.GetStyle", size, allowCache);

            public static Image Globalization(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Globalization", size, allowCache);

            /// <summary>
            /// Declared internal, so only code in this assembly can call it. It resolves like the
            /// public wrappers.
            /// </summary>
            internal static Image GoogleDrive(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.GoogleDrive", size, allowCache);

            public static Image Help(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Help", size, allowCache);

            public static Image Hint(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Hint", size, allowCache);

            public static Image HorizontalPlacement(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.HorizontalPlacement", size, allowCache);

            public static Image ImportRelation(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.ImportRelation", size, allowCache);

            public static Image ImportXml(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.ImportXml", size, allowCache);

            /// <summary>
            /// Loads "Actions.ImportXml2", a resource distinct from the one ImportXml uses, and
            /// caches it under its own key.
            /// </summary>
            public static Image ImportXml2(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.ImportXml2", size, allowCache);

            public static Image Information(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Information", size, allowCache);

            public static Image InsertColumnToLeft(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.InsertColumnToLeft", size, allowCache);

            public static Image InsertColumnToRight(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.InsertColumnToRight", size, allowCache);

            public static Image InsertRowAbove(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.InsertRowAbove", size, allowCache);

            public static Image InsertRowBelow(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.InsertRowBelow", size, allowCache);

            public static Image InspectSql(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.InspectSql", size, allowCache);

            public static Image Interaction(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Interaction", size, allowCache);

            public static Image Interface(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Interface", size, allowCache);

            public static Image JoinCells(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.JoinCells", size, allowCache);

            /// <summary>
            /// Like the other plain wrappers, this gets a clone from the cache after the first load
            /// of each size and theme.
            /// </summary>
            public static Image Keyword(StiImageSize size = StiImageSize.Small, bool allowCache = true) =>
                GetImage("Actions.Keyword", size, allowCache);
            #endregion
        }
    }
}

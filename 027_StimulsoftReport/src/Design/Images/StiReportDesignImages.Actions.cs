/*
 * Maps each designer action icon to an image by passing a fixed key, the requested size and the
 * cache flag to the enclosing class's GetImage, then returning its result. Each key is "Actions."
 * followed by the icon name. Every method is a one-line static forwarder, so the string literal is
 * the only thing that tells them apart: renaming a method leaves its image unchanged, while
 * editing the literal changes it. Size defaults to ExtraMedium and caching to true. Sort and TopN
 * also pass throwError and controlTheme explicitly, while the other methods leave both to
 * GetImage's own defaults. Nothing here holds state, and the calls need no particular order.
 */
#region Stimulsoft.Report.Design.Images.Actions

using System.Windows.Forms;
using Stimulsoft.Base;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        #region Actions

        /// <summary>
        /// Actions.
        /// </summary>
        public static partial class Actions
        {
            /// <summary>
            /// Actions (restore default blockly).
            /// </summary>
            public static Image RestoreDefaultBlockly(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // allowCache is passed by name, so it binds to GetImage's allowCache parameter
                // even if optional parameters sit between size and it. Any such parameters keep
                // their defaults.
                return GetImage("Actions.RestoreDefaultBlockly", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (restore default data adapters).
            /// </summary>
            public static Image RestoreDefaultDataAdapters(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Both arguments are forwarded without validation, so any StiImageSize value the
                // caller passes reaches GetImage as is.
                return GetImage("Actions.RestoreDefaultDataAdapters", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (restore default designer settings).
            /// </summary>
            public static Image RestoreDefaultDesignerSettings(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Same shape as the other RestoreDefault icons, with only the key suffix
                // differing. Another one would repeat this line with a new literal.
                return GetImage("Actions.RestoreDefaultDesignerSettings", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (restore default gis map).
            /// </summary>
            public static Image RestoreDefaultGisMap(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The literal writes "GisMap" as one word; the spacing in the summary has no
                // bearing on the key requested.
                return GetImage("Actions.RestoreDefaultGisMap", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (restore default nu get).
            /// </summary>
            public static Image RestoreDefaultNuGet(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // GetImage receives the string "Actions.RestoreDefaultNuGet", with the capital G
                // as written, not the method name.
                return GetImage("Actions.RestoreDefaultNuGet", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (restore default scheduler logs).
            /// </summary>
            public static Image RestoreDefaultSchedulerLogs(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // A size supplied by the caller replaces the ExtraMedium default and is sent with
                // this same key.
                return GetImage("Actions.RestoreDefaultSchedulerLogs", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (restore default thumbnails).
            /// </summary>
            public static Image RestoreDefaultThumbnails(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Passing allowCache: false forwards false; what the flag does is decided inside
                // GetImage, not here.
                return GetImage("Actions.RestoreDefaultThumbnails", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (restore default windows settings).
            /// </summary>
            public static Image RestoreDefaultWindowsSettings(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // This key ends in WindowsSettings and is distinct from the
                // RestoreDefaultDesignerSettings key above.
                return GetImage("Actions.RestoreDefaultWindowsSettings", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (retrieve columns).
            /// </summary>
            public static Image RetrieveColumnsDown(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // This method shares its summary with RetrieveColumnsPlus, but the two keys end in
                // Down and Plus, so they are looked up separately.
                return GetImage("Actions.RetrieveColumnsDown", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (retrieve columns).
            /// </summary>
            public static Image RetrieveColumnsPlus(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Only the Plus suffix separates this key from RetrieveColumnsDown; both use the
                // same GetImage call with identical defaults.
                return GetImage("Actions.RetrieveColumnsPlus", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (run).
            /// </summary>
            public static Image Run(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The plain "Actions.Run" key is not shared by RunQuery, RunQueryBuilder or
                // RunStyleDesigner, which each pass a longer literal.
                return GetImage("Actions.Run", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (run query).
            /// </summary>
            public static Image RunQuery(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The result is returned without wrapping, so the caller gets exactly the object
                // GetImage produced for this key.
                return GetImage("Actions.RunQuery", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (run query builder).
            /// </summary>
            public static Image RunQueryBuilder(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Nothing ties this literal to the method name at compile time, so the two can
                // drift apart without a build error.
                return GetImage("Actions.RunQueryBuilder", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (run style designer).
            /// </summary>
            public static Image RunStyleDesigner(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Optional-parameter defaults are constants compiled into each call site, so a
                // change to ExtraMedium or true here reaches callers only once they are rebuilt.
                return GetImage("Actions.RunStyleDesigner", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (save file).
            /// </summary>
            public static Image SaveFile(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Sends the "Actions.SaveFile" key with size and allowCache and no other
                // arguments.
                return GetImage("Actions.SaveFile", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (script).
            /// </summary>
            public static Image Script(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Only the "Actions.Script" literal differs from the neighbouring forwarders.
                return GetImage("Actions.Script", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (search).
            /// </summary>
            public static Image Search(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // For the "Actions.Search" key, GetImage alone decides how the size picks an
                // image.
                return GetImage("Actions.Search", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (select column).
            /// </summary>
            public static Image SelectColumn(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // SelectColumn and SelectRow share the key shape "Actions." plus the selection
                // target.
                return GetImage("Actions.SelectColumn", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (selected multicolor).
            /// </summary>
            public static Image SelectedMulticolor(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The key begins with "Selected", not "Select", so it is its own name rather than
                // part of the Select* keys around it.
                return GetImage("Actions.SelectedMulticolor", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (select permissions).
            /// </summary>
            public static Image SelectPermissions(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The "Actions.SelectPermissions" key is sent with the same defaults as every
                // other two-parameter method here.
                return GetImage("Actions.SelectPermissions", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (select row).
            /// </summary>
            public static Image SelectRow(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Pairs with SelectColumn above, but each passes its own literal, so the two can
                // return different images.
                return GetImage("Actions.SelectRow", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (series).
            /// </summary>
            public static Image Series(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "Actions.Series" differs from every chart key, because those go through
                // GetChartImage without this prefix.
                return GetImage("Actions.Series", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (set culture).
            /// </summary>
            public static Image SetCulture(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Sends the "Actions.SetCulture" key, with size and the cache flag passed through
                // exactly as received.
                return GetImage("Actions.SetCulture", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (settings).
            /// </summary>
            public static Image Settings(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Like the rest, this method is static and keeps nothing between calls; every call
                // makes a fresh GetImage request for "Actions.Settings".
                return GetImage("Actions.Settings", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (setup page).
            /// </summary>
            public static Image SetupPage(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // This class caches nothing itself, so repeated calls for "Actions.SetupPage" each
                // reach GetImage.
                return GetImage("Actions.SetupPage", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (share).
            /// </summary>
            public static Image Share(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Sends the "Actions.Share" key and forwards only size and allowCache.
                return GetImage("Actions.Share", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (sort).
            /// </summary>
            public static Image Sort(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true, StiErrorProcessing throwError = StiErrorProcessing.None, StiControlTheme? controlTheme = null)
            {
                // With no arguments beyond size, this still sends StiErrorProcessing.None and a
                // null theme explicitly, instead of leaving them to GetImage's own defaults.
                // Callers can override either one.
                return GetImage("Actions.Sort", size, allowCache: allowCache, throwError: throwError, controlTheme: controlTheme);
            }

            /// <summary>
            /// Actions (sort and filter).
            /// </summary>
            public static Image SortAndFilter(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Unlike Sort, this method has no throwError or controlTheme parameters, so it
                // leaves error processing and theme to GetImage's defaults.
                return GetImage("Actions.SortAndFilter", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (sort A-Z).
            /// </summary>
            public static Image SortAZ(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Paired with SortZA, whose key reverses the two letters.
                return GetImage("Actions.SortAZ", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (sort Z-A).
            /// </summary>
            public static Image SortZA(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Like SortAZ, this method takes neither throwError nor controlTheme, unlike the
                // plain Sort method.
                return GetImage("Actions.SortZA", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (struct).
            /// </summary>
            public static Image Struct(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // C# identifiers are case-sensitive, so Struct is a valid method name even though
                // struct is a keyword. The key is "Actions.Struct".
                return GetImage("Actions.Struct", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (swap).
            /// </summary>
            public static Image Swap(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "Actions.Swap" is a different lookup from the "Actions.SwapCells" key below.
                return GetImage("Actions.Swap", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (swap cells).
            /// </summary>
            public static Image SwapCells(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Sends the "Actions.SwapCells" key, with size and the cache flag forwarded
                // unchanged.
                return GetImage("Actions.SwapCells", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (synchronize).
            /// </summary>
            public static Image Synchronize(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetImage("Actions.Synchronize", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (text format).
            /// </summary>
            public static Image TextFormat(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Sends the "Actions.TextFormat" key and takes the same two optional parameters as
                // most methods here.
                return GetImage("Actions.TextFormat", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (top n).
            /// </summary>
            public static Image TopN(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true, StiErrorProcessing throwError = StiErrorProcessing.None, StiControlTheme? controlTheme = null)
            {
                // Like Sort, this forwards throwError and controlTheme by name. A null
                // controlTheme is passed on as null rather than replaced here.
                return GetImage("Actions.TopN", size, allowCache: allowCache, throwError: throwError, controlTheme: controlTheme);
            }

            /// <summary>
            /// Actions (vertical placement).
            /// </summary>
            public static Image VerticalPlacement(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Sends the "Actions.VerticalPlacement" key and forwards only size and allowCache.
                return GetImage("Actions.VerticalPlacement", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (view).
            /// </summary>
            public static Image View(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Each View* method below requests its own longer key, separate from
                // "Actions.View".
                return GetImage("Actions.View", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (view data).
            /// </summary>
            public static Image ViewData(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetImage("Actions.ViewData", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (view desktop).
            /// </summary>
            public static Image ViewDesktop(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // ViewDesktop and ViewMobile differ only in their key suffix.
                return GetImage("Actions.ViewDesktop", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (view mobile).
            /// </summary>
            public static Image ViewMobile(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetImage("Actions.ViewMobile", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (view mode continuous).
            /// </summary>
            public static Image ViewModeContinuous(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // This is the first of three view-mode keys (Continuous, MultiplePages and
                // SinglePage), each looked up independently.
                return GetImage("Actions.ViewModeContinuous", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (view mode multiple pages).
            /// </summary>
            public static Image ViewModeMultiplePages(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetImage("Actions.ViewModeMultiplePages", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (view mode single page).
            /// </summary>
            public static Image ViewModeSinglePage(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetImage("Actions.ViewModeSinglePage", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (warning).
            /// </summary>
            public static Image Warning(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // No throwError argument is passed, so GetImage's own error-processing default
                // applies to "Actions.Warning".
                return GetImage("Actions.Warning", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (zoom 1:1).
            /// </summary>
            public static Image Zoom100(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The key carries the same digits as the method name, "Zoom100"; the 1:1 wording
                // in the summary is not part of it.
                return GetImage("Actions.Zoom100", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (zoom height).
            /// </summary>
            public static Image ZoomHeight(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The zoom keys follow the pattern "Actions.Zoom" plus the dimension fitted, here
                // Height.
                return GetImage("Actions.ZoomHeight", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (zoom size).
            /// </summary>
            public static Image ZoomSize(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetImage("Actions.ZoomSize", size, allowCache: allowCache);
            }

            /// <summary>
            /// Actions (zoom width).
            /// </summary>
            public static Image ZoomWidth(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // This is the last action forwarder. Like the others, it returns GetImage's result
                // with no fallback or post-processing in this class.
                return GetImage("Actions.ZoomWidth", size, allowCache: allowCache);
            }
        }
        #endregion
    }
}
#endregion

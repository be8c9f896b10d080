/*
 * Resolves viewer icons from resources embedded in this assembly and returns them as
 * System.Drawing images, choosing a variant by icon set, light or dark control theme and requested
 * size. Every public accessor in the nested groups passes a fixed relative path such as
 * "Viewer.Print" to GetImage. GetImage fills in any missing icon set or theme from the current UX
 * settings and builds a full resource name. It then tries a shared cache, then the style-specific
 * resource, then the Regular resource. Images are cached per style-specific name plus size. The
 * whole cache is cleared when the viewer icon set changes, so later calls load images for the new
 * set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Theme;

using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;
using Size = System.Drawing.Size;

namespace Stimulsoft.Report.Win.Images
{
    /// <summary>
    /// Provides strong-typed access to Stimulsoft Report.Win images using Hi DPI and color theme support.
    /// </summary>
    public static class StiReportViewerImages
    {
        /// <summary>
        /// Shared cache of loaded images for every caller. The key is the full style-specific
        /// resource name followed by the size's string form. Entries are replaced when found
        /// disposed and are all dropped by Theme_ViewerIconSetInternalChanged.
        /// </summary>
        private static Hashtable mainCache = new Hashtable();

        /// <summary>
        /// Common resource-name prefix. The style segment, the optional theme segment and the
        /// caller's relative path are appended to it.
        /// </summary>
        private const string RootPath = "Stimulsoft.Report.Win.Images";

        #region Methods
        /// <summary>
        /// Central loader behind every accessor below. A null iconSet or controlTheme means "use
        /// the current UX setting". With allowCache false the cache is neither read nor written, so
        /// each call returns an image no other caller holds. With allowCache true, callers asking
        /// for the same name and size share one instance.
        /// </summary>
        public static Image GetImage(
            string path, StiImageSize size = StiImageSize.Default, bool allowCache = true,
            StiViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null)
        {
            #region Params
            // Only Monoline or Regular can come from the global setting. Any other global value
            // maps to Monoline, so the Fluent style is reached only when a caller passes it
            // explicitly.
            if (iconSet == null)
            {
                switch (StiUXTheme.IconSet)
                {
                    case StiUIIconSet.Monoline:
                        iconSet = StiViewerUIIconSet.Monoline;
                        break;

                    case StiUIIconSet.Regular:
                        iconSet = StiViewerUIIconSet.Regular;
                        break;

                    default:
                        iconSet = StiViewerUIIconSet.Monoline;
                        break;
                }
            }

            // An explicit theme wins. Otherwise the current dark-mode flag picks Dark or Light.
            // Regular icons ignore this value further down.
            if (controlTheme == null)
                controlTheme = StiUX.IsDark ? StiControlTheme.Dark : StiControlTheme.Light;

            string imageStyleStr;

            // Maps the icon set to the resource-name segment for its folder. The dots on both
            // sides join the prefix and the next segment into one dotted name.
            switch (iconSet.Value)
            {
                case StiViewerUIIconSet.Regular:
                    imageStyleStr = ".Regular.";
                    break;

                case StiViewerUIIconSet.Monoline:
                    imageStyleStr = ".Monoline.";
                    break;

                // Fluent is selected here only when the caller passed it, because the defaulting
                // step above never produces it.
                case StiViewerUIIconSet.Fluent:
                    imageStyleStr = ".Fluent.";
                    break;

                // Any other icon set value falls back to the Monoline folder.
                default:
                    imageStyleStr = ".Monoline.";
                    break;
            }

            string colorThemeStr;

            // Regular icons have no light or dark variants, so their name has no theme segment.
            // For Regular, both themes therefore produce the same name and share one cache entry.
            // For the other styles an unrecognised theme value falls back to Light.
            if (iconSet.Value == StiViewerUIIconSet.Regular)
                colorThemeStr = string.Empty;
            else if (controlTheme.Value == StiControlTheme.Light)
                colorThemeStr = "Light.";
            else if (controlTheme.Value == StiControlTheme.Dark)
                colorThemeStr = "Dark.";
            else
                colorThemeStr = "Light.";

            // Example: path "Viewer.Print" with Monoline and Dark gives
            // "Stimulsoft.Report.Win.Images.Monoline.Dark.Viewer.Print". With Regular it gives
            // "Stimulsoft.Report.Win.Images.Regular.Viewer.Print".
            string slashPath = $"{RootPath}{imageStyleStr}{colorThemeStr}{path}";
            // Fallback name used when the chosen style and theme have no resource for this path.
            // It is identical to slashPath when the icon set is already Regular.
            string regularOnlyPath = $"{RootPath}.Regular.{path}";
            #endregion

            #region Try to get from cache
            // The cast means a cached entry that is not a Bitmap counts as a miss and is reloaded,
            // just like an absent key.
            var cachedImage = allowCache
                ? (mainCache[$"{slashPath}{size}"] as Bitmap)
                : null;

            // The cached object is shared with earlier callers, and any of them may have disposed
            // it. A disposed entry is not returned. Instead it is reloaded and overwritten below.
            if (cachedImage != null && !IsDisposedImage(cachedImage))
                return cachedImage;
            #endregion

            #region Create
            // Resources are read from the assembly that contains this class, so the resource names
            // built above must match the resources embedded in it.
            var assembly = typeof(StiReportViewerImages).Assembly;
            // The first attempt asks for null on failure rather than an error image, so a missing
            // style-specific resource can be detected and retried.
            var image = StiScaledImagesHelper.GetImage(assembly, slashPath, size, StiErrorProcessing.ReturnNull);

            // Second attempt under the Regular name. This time failure yields the helper's error
            // image instead of null.
            if (image == null)
                image = StiScaledImagesHelper.GetImage(assembly, regularOnlyPath, size, StiErrorProcessing.ReturnErrorImage);
            #endregion

            #region Put to cache
            // Whatever was loaded is stored under the style-specific key, even when it came from
            // the Regular fallback or is an error image. Later requests for that style then hit
            // the cache without repeating both lookups. The store also overwrites any disposed
            // entry found above.
            if (allowCache)
                mainCache[$"{slashPath}{size}"] = image;
            #endregion

            // With caching on, this is the same instance the cache holds, so disposing it affects
            // later callers until the disposal check forces a reload.
            return image;
        }

        /// <summary>
        /// Heuristic test for an image whose underlying resources have been released. It is used
        /// only on cache hits, before a shared instance is handed out.
        /// </summary>
        private static bool IsDisposedImage(global::System.Drawing.Image image)
        {
            // Reading properties of a released image can throw, so any exception counts as
            // disposed rather than escaping from GetImage.
            try
            {
                // The code treats an image that reports the DontCare pixel format as unusable.
                if (image.PixelFormat == global::System.Drawing.Imaging.PixelFormat.DontCare)
                    return true;

                // A width of zero is also taken as a sign of a released image.
                var size = image.Width;

                return size == 0;
            }
            catch
            {
                // Any failure while reading the properties means "disposed", which makes GetImage
                // reload the resource.
                return true;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs when the viewer icon set changes. Dropping every entry matters because names
        /// resolved earlier from the old global icon set would otherwise keep serving the old
        /// style.
        /// </summary>
        private static void Theme_ViewerIconSetInternalChanged(object sender, EventArgs e)
        {
            // Cleared entries are not disposed here. Images already handed out stay with the
            // callers that hold them.
            mainCache?.Clear();
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Field initializers run before this body, so the cache exists before the handler can be
        /// invoked.
        /// </summary>
        static StiReportViewerImages()
        {
            // The subscription is static and never removed, so it lasts for the lifetime of the
            // application domain.
            StiUXTheme.ViewerIconSetInternalChanged += Theme_ViewerIconSetInternalChanged;
        }
        #endregion

        #region Classes

        #region Editor
        /// <summary>
        /// Text and signature editor icons. Except for Remove, these accessors forward neither an
        /// icon set nor a theme, so they always follow the current global settings. The explicit
        /// global:: prefixes throughout are needed because the nested class named System shadows
        /// the System namespace inside this class.
        /// </summary>
        public static class Editor
        {
            /// <summary>
            /// Relative paths in this group start with "Editor.", and GetImage appends them after
            /// the style and theme segments.
            /// </summary>
            public static global::System.Drawing.Image AlignBottom(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.AlignBottom", size, allowCache);
            }

            public static global::System.Drawing.Image AlignCenter(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.AlignCenter", size, allowCache);
            }

            public static global::System.Drawing.Image AlignLeft(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.AlignLeft", size, allowCache);
            }

            public static global::System.Drawing.Image AlignMiddle(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.AlignMiddle", size, allowCache);
            }

            public static global::System.Drawing.Image AlignRight(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.AlignRight", size, allowCache);
            }

            public static global::System.Drawing.Image AlignTop(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.AlignTop", size, allowCache);
            }

            public static global::System.Drawing.Image Brush(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.Brush", size, allowCache);
            }

            public static global::System.Drawing.Image ClearContent(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.ClearContent", size, allowCache);
            }

            public static global::System.Drawing.Image ExportSignature(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.ExportSignature", size, allowCache);
            }

            public static global::System.Drawing.Image FontColor(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.FontColor", size, allowCache);
            }

            public static global::System.Drawing.Image FontStyleBold(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.FontStyleBold", size, allowCache);
            }

            public static global::System.Drawing.Image FontStyleItalic(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.FontStyleItalic", size, allowCache);
            }

            public static global::System.Drawing.Image FontStyleUnderline(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.FontStyleUnderline", size, allowCache);
            }

            public static global::System.Drawing.Image Get(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.Get", size, allowCache);
            }

            public static global::System.Drawing.Image ImportSignature(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.ImportSignature", size, allowCache);
            }

            public static global::System.Drawing.Image InsertImage(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.InsertImage", size, allowCache);
            }

            public static global::System.Drawing.Image InsertText(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.InsertText", size, allowCache);
            }

            /// <summary>
            /// The only Editor accessor that lets a caller force a specific icon set and theme, for
            /// example to draw Regular or Dark icons regardless of the global state.
            /// </summary>
            public static global::System.Drawing.Image Remove(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null)
            {
                return GetImage(
                    "Editor.Remove", size, allowCache, iconSet: iconSet, controlTheme: controlTheme);
            }

            public static global::System.Drawing.Image Set(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.Set", size, allowCache);
            }

            public static global::System.Drawing.Image Pen(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.Pen", size, allowCache);
            }

            public static global::System.Drawing.Image Text(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.Text", size, allowCache);
            }

            /// <summary>
            /// This method is named Image, so inside Editor the plain name Image refers to it
            /// rather than to the drawing type. The return type therefore has to be written out in
            /// full with global::.
            /// </summary>
            public static global::System.Drawing.Image Image(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Editor.Image", size, allowCache);
            }
        }
        #endregion

        #region System
        /// <summary>
        /// Group with a single warning icon. Its name shadows the System namespace for all code
        /// inside StiReportViewerImages.
        /// </summary>
        public static class System
        {
            /// <summary>
            /// Follows the global icon set and theme, because nothing but size and the cache flag
            /// is forwarded.
            /// </summary>
            public static global::System.Drawing.Image Warning(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "System.Warning", size, allowCache);
            }
        }
        #endregion

        #region Trial
        /// <summary>
        /// Holds the icon whose relative path is "Trial.Expired", resolved like every other entry.
        /// </summary>
        public static class Trial
        {
            public static global::System.Drawing.Image Expired(
                StiImageSize size = StiImageSize.Default, bool allowCache = true)
            {
                return GetImage(
                    "Trial.Expired", size, allowCache);
            }
        }
        #endregion

        #region SystemParts
        /// <summary>
        /// Small icons shared by viewer parts. Information can override only the icon set, while
        /// SmallRefresh also accepts a theme.
        /// </summary>
        public static class SystemParts
        {
            /// <summary>
            /// With an explicit Monoline or Fluent set and no theme, the theme still comes from the
            /// current dark-mode flag.
            /// </summary>
            public static global::System.Drawing.Image Information(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "SystemParts.Information", size, allowCache: allowCache, iconSet: iconSet);
            }

            /// <summary>
            /// Arguments are passed positionally and in the same order as GetImage's parameters, so
            /// reordering GetImage's parameters would silently change what is passed here.
            /// </summary>
            public static global::System.Drawing.Image SmallRefresh(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null)
            {
                return GetImage(
                    "SystemParts.SmallRefresh", size, allowCache, iconSet, controlTheme);
            }
        }
        #endregion

        #region Viewer
        /// <summary>
        /// Main viewer toolbar and panel icons. Each accessor lets the caller override the icon
        /// set. Only Open also accepts a theme, and all others take the theme from the current
        /// dark-mode flag.
        /// </summary>
        public static class Viewer
        {
            /// <summary>
            /// Named arguments skip controlTheme, which GetImage then resolves to the current
            /// theme.
            /// </summary>
            public static global::System.Drawing.Image Bookmarks(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Bookmarks", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image BookmarkItem(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.BookmarkItem", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image BookmarkItems(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.BookmarkItems", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image BookmarkRoot(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.BookmarkRoot", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image Close(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Close", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image CollapseAll(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.CollapseAll", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image DotMatrix(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.DotMatrix", size, allowCache: allowCache, iconSet: iconSet);
            }

            /// <summary>
            /// This accessor loads "Viewer.Editor", a resource distinct from the Editor group's
            /// icons. Inside Viewer its name hides the nested Editor class.
            /// </summary>
            public static global::System.Drawing.Image Editor(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Editor", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image ExpandAll(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.ExpandAll", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image Find(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Find", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image FindClose(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.FindClose", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image FindNext(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.FindNext", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image FindPrevious(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.FindPrevious", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image FullScreen(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.FullScreen", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image Help(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Help", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image MoveDown(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.MoveDown", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image MoveLeft(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.MoveLeft", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image MoveRight(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.MoveRight", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image MoveUp(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.MoveUp", size, allowCache: allowCache, iconSet: iconSet);
            }

            /// <summary>
            /// Forwards both overrides positionally, so a caller can request, for example, the Dark
            /// Monoline variant of this icon on a light UI.
            /// </summary>
            public static global::System.Drawing.Image Open(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null, StiControlTheme? controlTheme = null)
            {
                return GetImage(
                    "Viewer.Open", size, allowCache, iconSet, controlTheme);
            }

            public static global::System.Drawing.Image PageDelete(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.PageDelete", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image PageDesign(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.PageDesign", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image PageFirst(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.PageFirst", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image PageLast(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.PageLast", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image PageNew(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.PageNew", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image PageNext(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.PageNext", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image PagePrevious(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.PagePrevious", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image PageSize(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.PageSize", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image Parameters(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Parameters", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image Print(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Print", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image Save(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Save", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image Resources(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Resources", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image SaveDocument(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.SaveDocument", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image SendEMail(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.SendEMail", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image Signature(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Signature", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image Thumbnails(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.Thumbnails", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image View(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.View", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image ViewModeContinuous(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.ViewModeContinuous", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image ViewModeMultiplePages(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.ViewModeMultiplePages", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image ViewModeSinglePage(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.ViewModeSinglePage", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image ZoomMultiplePages(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.ZoomMultiplePages", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image ZoomOnePage(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.ZoomOnePage", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image ZoomPageWidth(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.ZoomPageWidth", size, allowCache: allowCache, iconSet: iconSet);
            }

            /// <summary>
            /// Same resolution as the other zoom accessors. The theme comes from the global flag,
            /// and a missing style-specific resource falls back to the Regular image.
            /// </summary>
            public static global::System.Drawing.Image ZoomTwoPages(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Viewer.ZoomTwoPages", size, allowCache: allowCache, iconSet: iconSet);
            }
        }

        /// <summary>
        /// The images of the buttons of the dot-matrix viewer.
        /// </summary>
        public static class Actions
        {
            /// <summary>
            /// Paths in this group start with "Actions.", so these names and cache entries are
            /// separate from the Viewer icons with similar names.
            /// </summary>
            public static global::System.Drawing.Image ReportOpen(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Actions.ReportOpen", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image ReportPrint(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Actions.ReportPrint", size, allowCache: allowCache, iconSet: iconSet);
            }

            public static global::System.Drawing.Image ReportSave(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Actions.ReportSave", size, allowCache: allowCache, iconSet: iconSet);
            }

            /// <summary>
            /// Loads "Actions.Close", which is cached under a different key from Viewer.Close even
            /// when style, theme and size match.
            /// </summary>
            public static global::System.Drawing.Image Close(
                StiImageSize size = StiImageSize.Default, bool allowCache = true,
                StiViewerUIIconSet? iconSet = null)
            {
                return GetImage(
                    "Actions.Close", size, allowCache: allowCache, iconSet: iconSet);
            }
        }
        #endregion
        #endregion
    }
}

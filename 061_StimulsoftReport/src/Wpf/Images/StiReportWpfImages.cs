/*
 * Hands out the report viewer's WPF icons as StiScaleImage objects, each named by a dotted path
 * such as "Viewer.Print". Every public accessor in the nested classes calls one of the two private
 * GetImage overloads with a fixed path and a default pixel size. Those overloads forward to
 * StiControlsWpfImages.GetImageInternal along with this assembly, the three root namespaces and
 * the shared cacheResources dictionary. The cache is static and shared by all accessors, and the
 * static constructor hooks the theme and icon-set change events so that either one empties it. The
 * extension methods and InitImage turn a returned StiScaleImage into WPF bitmaps or image elements
 * through the same library class.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace Stimulsoft.Report.Wpf.Images
{
    /// <summary>
    /// Static, so its cache lives for the whole application domain. The nested classes reach the
    /// private GetImage overloads and the cache because nested types can see the private members of
    /// their enclosing type.
    /// </summary>
    public static class StiReportWpfImages
    {
        #region Fields
        /// <summary>
        /// Root namespace for the default image set. GetImageInternal receives it, RootLightPath
        /// and RootDarkPath together on every lookup, in the order default, light, dark, which is
        /// not the order these constants are declared in.
        /// </summary>
        private const string RootPath = "Stimulsoft.Report.Wpf.Images";
        private const string RootDarkPath = "Stimulsoft.Report.Wpf.ImagesDark";
        private const string RootLightPath = "Stimulsoft.Report.Wpf.ImagesLight";

        /// <summary>
        /// GetImageInternal manages this cache's keys and values and receives it by ref, so it may
        /// also replace the instance. The handler below clears it, so entries built under one theme
        /// or icon set are not reused after a change.
        /// </summary>
        private static Dictionary<string, StiScaleImage> cacheResources = new Dictionary<string, StiScaleImage>();

        /// <summary>
        /// The assembly containing this class, handed to GetImageInternal on every lookup together
        /// with the root paths.
        /// </summary>
        private static Assembly assembly = typeof(StiReportWpfImages).Assembly;
        #endregion

        #region Methods
        /// <summary>
        /// Runs once, before the first access to any static member, including the first GetImage
        /// call made from a nested class. The handlers are therefore attached before anything is
        /// cached, and the field initializers above have already run. The handlers are never
        /// detached.
        /// </summary>
        static StiReportWpfImages()
        {
            StiUXTheme.ThemeChanged += new EventHandler(StiUXTheme_ThemeChanged);
            // Both events share one handler, so a change of theme and a change of icon set both
            // empty the cache.
            StiUXTheme.IconSetInternalChanged += new EventHandler(StiUXTheme_ThemeChanged);
        }

        /// <summary>
        /// Builds the list of every StiIcon name except None. The attribute on Indicators refers to
        /// this method by name, and each entry is a name that Indicators.GetByName can be given.
        /// </summary>
        private static List<string> GetNamesIndicators()
        {
            var names = new List<string>();

            // Enum.GetValues returns the values sorted by their unsigned numeric value, so the
            // list follows StiIcon's numbers rather than its source order.
            var enums = Enum.GetValues(typeof(StiIcon));
            foreach (StiIcon icon in enums)
            {
                // None is skipped, so an enum of None, A and B gives the list ["A", "B"]; an enum
                // holding only None gives an empty list.
                if (icon != StiIcon.None)
                    names.Add(icon.ToString());
            }

            return names;
        }

        /// <summary>
        /// Square shorthand that uses the single size for both width and height, so
        /// GetImage("MessageBox.Error", 32) asks for 32 by 32. A call like GetImage(path, 16, size)
        /// binds here because its third argument is a StiImageSize, not an int.
        /// </summary>
        private static StiScaleImage GetImage(string path, int defaultSize = 16, StiImageSize size = StiImageSize.Default)
        {
            return GetImage(path, defaultSize, defaultSize, size);
        }

        /// <summary>
        /// Every lookup ends here. The path is forwarded unchanged, so it must match the naming
        /// GetImageInternal expects under the root namespaces. Two int arguments bind to this
        /// overload, as in ResizeHor's 12 wide by 8 high.
        /// </summary>
        private static StiScaleImage GetImage(string path, int defaultWidth, int defaultHeight, StiImageSize size = StiImageSize.Default)
        {
            return StiControlsWpfImages.GetImageInternal(assembly, RootPath, RootLightPath, RootDarkPath, ref cacheResources, path, defaultWidth, defaultHeight, size);
        }

        /// <summary>
        /// The icon as a frozen WPF bitmap (null when it has no picture); Controls.Wpf's StiControlsWpfImages makes it.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage ToReportWpfBitmapImage(this StiScaleImage scaleImage)
        {
            return StiControlsWpfImages.ToBitmapImage(scaleImage);
        }

        /// <summary>
        /// A new WPF image element that shows the icon at its size.
        /// </summary>
        public static System.Windows.Controls.Image ToReportWpfImage(this StiScaleImage scaleImage)
        {
            return StiControlsWpfImages.ToImage(scaleImage);
        }

        /// <summary>
        /// Shows the icon in the image element at the icon's size (forceUpdate makes its WPF picture again).
        /// </summary>
        public static void InitImage(System.Windows.Controls.Image image, StiScaleImage scaleImage, bool forceUpdate)
        {
            // The library method takes the StiScaleImage first and the element second, the reverse
            // of this wrapper's parameter order. This wrapper always uses
            // StiScaleImageMode.Normal.
            StiControlsWpfImages.InitImage(scaleImage, image, StiScaleImageMode.Normal, forceUpdate);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Only empties the cache, so images returned before the change stay with their callers as
        /// they are. Later calls go back through GetImageInternal and build their entries again.
        /// </summary>
        private static void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            cacheResources.Clear();
        }
        #endregion

        #region Classes
        /// <summary>
        /// Both separators use the 16 by 16 default and StiImageSize.Default.
        /// </summary>
        public static class CloudWindow
        {
            public static StiScaleImage DotSeparator()
            {
                return GetImage("CloudWindow.DotSeparator");
            }

            public static StiScaleImage VerticalDotSeparator()
            {
                return GetImage("CloudWindow.VerticalDotSeparator");
            }
        }

        /// <summary>
        /// Every accessor uses the 16 by 16 default, and each path is the class name followed by
        /// the method name.
        /// </summary>
        public static class ColorButton
        {
            public static StiScaleImage MoreColors()
            {
                return GetImage("ColorButton.MoreColors");
            }

            public static StiScaleImage NoColor()
            {
                return GetImage("ColorButton.NoColor");
            }

            public static StiScaleImage Weight()
            {
                return GetImage("ColorButton.Weight");
            }

            public static StiScaleImage Weight025px()
            {
                return GetImage("ColorButton.Weight025px");
            }

            public static StiScaleImage Weight05px()
            {
                return GetImage("ColorButton.Weight05px");
            }

            public static StiScaleImage Weight075px()
            {
                return GetImage("ColorButton.Weight075px");
            }

            public static StiScaleImage Weight15px()
            {
                return GetImage("ColorButton.Weight15px");
            }

            public static StiScaleImage Weight1px()
            {
                return GetImage("ColorButton.Weight1px");
            }

            public static StiScaleImage Weight225px()
            {
                return GetImage("ColorButton.Weight225px");
            }

            public static StiScaleImage Weight3px()
            {
                return GetImage("ColorButton.Weight3px");
            }

            public static StiScaleImage Weight45px()
            {
                return GetImage("ColorButton.Weight45px");
            }

            public static StiScaleImage Weight6px()
            {
                return GetImage("ColorButton.Weight6px");
            }
        }

        /// <summary>
        /// These Error and Information images use the ErrorMessageControl prefix at 16 by 16. Their
        /// paths differ from the 32 by 32 MessageBox images of the same names.
        /// </summary>
        public static class ErrorMessageControl
        {
            public static StiScaleImage Error()
            {
                return GetImage("ErrorMessageControl.Error");
            }

            public static StiScaleImage Information()
            {
                return GetImage("ErrorMessageControl.Information");
            }
        }

        /// <summary>
        /// All four pass 32 as the single size, so they bind to the square overload and come out 32
        /// by 32 at StiImageSize.Default.
        /// </summary>
        public static class MessageBox
        {
            public static StiScaleImage Error()
            {
                return GetImage("MessageBox.Error", 32);
            }

            public static StiScaleImage Information()
            {
                return GetImage("MessageBox.Information", 32);
            }

            public static StiScaleImage Question()
            {
                return GetImage("MessageBox.Question", 32);
            }

            public static StiScaleImage Warning()
            {
                return GetImage("MessageBox.Warning", 32);
            }
        }

        public static class ProgressControl
        {
            public static StiScaleImage White()
            {
                return GetImage("ProgressControl.White");
            }
        }

        public static class ProgressMarker
        {
            /// <summary>
            /// The marker of the progress control drawn for the given theme (its foreground colour as text).
            /// </summary>
            [StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByTheme(string theme)
            {
                // The theme is inserted as is, so a theme "Blue" gives the path
                // "ProgressMarker.Blue". A null theme interpolates as empty and gives
                // "ProgressMarker.". Any theme with no matching image is left to GetImageInternal.
                return GetImage($"ProgressMarker.{theme}");
            }
        }

        /// <summary>
        /// Each image is 16 by 16. Signature.Text and Editor.Text are requested by different paths,
        /// as are Signature.Save and Viewer.Save.
        /// </summary>
        public static class Signature
        {
            public static StiScaleImage Brush()
            {
                return GetImage("Signature.Brush");
            }

            public static StiScaleImage ClearContent()
            {
                return GetImage("Signature.ClearContent");
            }

            public static StiScaleImage Image()
            {
                return GetImage("Signature.Image");
            }

            public static StiScaleImage Open()
            {
                return GetImage("Signature.Open");
            }

            public static StiScaleImage Save()
            {
                return GetImage("Signature.Save");
            }

            public static StiScaleImage Text()
            {
                return GetImage("Signature.Text");
            }
        }

        /// <summary>
        /// Requested at 32 by 32 through the square overload.
        /// </summary>
        public static class Trial
        {
            public static StiScaleImage Expired()
            {
                return GetImage("Trial.Expired", 32);
            }
        }

        /// <summary>
        /// Painter glyphs default to 12 by 12. ResizeHor (12 by 8) and ResizeVert (8 by 12) are the
        /// only non-square ones. SortAsc and SortDesc pass 12 twice, which gives the same size as
        /// the square overload.
        /// </summary>
        public static class ComponentsPainters
        {
            public static StiScaleImage Collapsed()
            {
                return GetImage("ComponentsPainters.Collapsed", 12);
            }

            public static StiScaleImage Condition()
            {
                return GetImage("ComponentsPainters.Condition", 12);
            }

            public static StiScaleImage Expanded()
            {
                return GetImage("ComponentsPainters.Expanded", 12);
            }

            public static StiScaleImage FilterIcon()
            {
                return GetImage("ComponentsPainters.FilterIcon", 12);
            }

            public static StiScaleImage Interactions()
            {
                return GetImage("ComponentsPainters.Interactions", 12);
            }

            public static StiScaleImage Locked()
            {
                return GetImage("ComponentsPainters.Locked", 12);
            }

            public static StiScaleImage ResizeHor()
            {
                return GetImage("ComponentsPainters.ResizeHor", 12, 8);
            }

            public static StiScaleImage ResizeVert()
            {
                return GetImage("ComponentsPainters.ResizeVert", 8, 12);
            }

            public static StiScaleImage SortAsc()
            {
                return GetImage("ComponentsPainters.SortAsc", 12, 12);
            }

            public static StiScaleImage SortDesc()
            {
                return GetImage("ComponentsPainters.SortDesc", 12, 12);
            }

            public static StiScaleImage TableCellCheckBox()
            {
                return GetImage("ComponentsPainters.TableCellCheckBox", 12);
            }

            public static StiScaleImage TableCellImage()
            {
                return GetImage("ComponentsPainters.TableCellImage", 12);
            }

            public static StiScaleImage TableCellRichText()
            {
                return GetImage("ComponentsPainters.TableCellRichText", 12);
            }
        }

        public static class LeftArrow
        {
            public static StiScaleImage Default()
            {
                return GetImage("LeftArrow.Default");
            }
        }

        /// <summary>
        /// All are 16 by 16 at StiImageSize.Default. Pairs such as Error and ErrorWhite, or
        /// Favorites and FavoritesYellow, are requested by separate paths.
        /// </summary>
        public static class Editor
        {
            public static StiScaleImage ExportSignature()
            {
                return GetImage("Editor.ExportSignature");
            }

            public static StiScaleImage ImportSignature()
            {
                return GetImage("Editor.ImportSignature");
            }

            public static StiScaleImage Text()
            {
                return GetImage("Editor.Text");
            }

            public static StiScaleImage Attachment()
            {
                return GetImage("Editor.Attachment");
            }

            public static StiScaleImage AttachmentWhite()
            {
                return GetImage("Editor.AttachmentWhite");
            }

            public static StiScaleImage Delete()
            {
                return GetImage("Editor.Delete");
            }

            public static StiScaleImage Error()
            {
                return GetImage("Editor.Error");
            }

            public static StiScaleImage ErrorWhite()
            {
                return GetImage("Editor.ErrorWhite");
            }

            public static StiScaleImage Favorites()
            {
                return GetImage("Editor.Favorites");
            }

            public static StiScaleImage FavoritesYellow()
            {
                return GetImage("Editor.FavoritesYellow");
            }

            public static StiScaleImage Help()
            {
                return GetImage("Editor.Help");
            }

            public static StiScaleImage Information()
            {
                return GetImage("Editor.Information");
            }

            public static StiScaleImage Pin()
            {
                return GetImage("Editor.Pin");
            }

            public static StiScaleImage Pinned()
            {
                return GetImage("Editor.Pinned");
            }

            public static StiScaleImage SetAsDefault()
            {
                return GetImage("Editor.SetAsDefault");
            }

            public static StiScaleImage Settings()
            {
                return GetImage("Editor.Settings");
            }
        }

        /// <summary>
        /// The attribute names this class and GetNamesIndicators, which ties the Indicators
        /// category to the StiIcon name list built above.
        /// </summary>
        [StiScaleIconCategoryDetailsTest(typeof(StiReportWpfImages), nameof(GetNamesIndicators))]
        public static class Indicators
        {
            [StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default)
            {
                // Builds "Indicators." plus the name, so a name X gives "Indicators.X", at a
                // 16-pixel base and the caller's StiImageSize. Passing the ToString of any StiIcon
                // value other than None matches an entry of GetNamesIndicators.
                return GetImage($"Indicators.{name}", 16, size);
            }
        }

        /// <summary>
        /// Each of the four uses the 16 by 16 default.
        /// </summary>
        public static class SystemParts
        {
            public static StiScaleImage SmallRefresh()
            {
                return GetImage("SystemParts.SmallRefresh");
            }

            public static StiScaleImage Time()
            {
                return GetImage("SystemParts.Time");
            }

            public static StiScaleImage Remove()
            {
                return GetImage("SystemParts.Remove");
            }

            public static StiScaleImage DropDown()
            {
                return GetImage("SystemParts.DropDown");
            }
        }

        /// <summary>
        /// Toolbar images default to 16 by 16. Accessors with a size parameter keep 16 as the base
        /// and let callers choose the StiImageSize. The four Preview images are 32 by 32 at the
        /// default StiImageSize.
        /// </summary>
        public static class Viewer
        {
            public static StiScaleImage BookmarkItem()
            {
                return GetImage("Viewer.BookmarkItem");
            }

            public static StiScaleImage BookmarkItems()
            {
                return GetImage("Viewer.BookmarkItems");
            }

            public static StiScaleImage BookmarkRoot()
            {
                return GetImage("Viewer.BookmarkRoot");
            }

            public static StiScaleImage Bookmarks(StiImageSize size = StiImageSize.Default)
            {
                // Passing 16 explicitly keeps the same base size as the parameterless accessors;
                // only the StiImageSize varies with the argument.
                return GetImage("Viewer.Bookmarks", 16, size);
            }

            public static StiScaleImage Close(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.Close", 16, size);
            }

            public static StiScaleImage CollapseAll()
            {
                return GetImage("Viewer.CollapseAll");
            }

            public static StiScaleImage DotMatrix(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.DotMatrix", 16, size);
            }

            public static StiScaleImage Editor(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.Editor", 16, size);
            }

            public static StiScaleImage ExpandAll()
            {
                return GetImage("Viewer.ExpandAll");
            }

            public static StiScaleImage Find(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.Find", 16, size);
            }

            public static StiScaleImage FindClose()
            {
                return GetImage("Viewer.FindClose");
            }

            public static StiScaleImage FindNext()
            {
                return GetImage("Viewer.FindNext");
            }

            public static StiScaleImage FindPrevious()
            {
                return GetImage("Viewer.FindPrevious");
            }

            public static StiScaleImage FullScreen(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.FullScreen", 16, size);
            }

            public static StiScaleImage Help()
            {
                return GetImage("Viewer.Help");
            }

            public static StiScaleImage Open()
            {
                return GetImage("Viewer.Open");
            }

            public static StiScaleImage PageDelete()
            {
                return GetImage("Viewer.PageDelete");
            }

            public static StiScaleImage PageDesign()
            {
                return GetImage("Viewer.PageDesign");
            }

            public static StiScaleImage PageFirst()
            {
                return GetImage("Viewer.PageFirst");
            }

            public static StiScaleImage PageLast()
            {
                return GetImage("Viewer.PageLast");
            }

            public static StiScaleImage PageNew()
            {
                return GetImage("Viewer.PageNew");
            }

            public static StiScaleImage PageNext()
            {
                return GetImage("Viewer.PageNext");
            }

            public static StiScaleImage PagePrevious()
            {
                return GetImage("Viewer.PagePrevious");
            }

            public static StiScaleImage PageSize(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.PageSize", 16, size);
            }

            public static StiScaleImage Parameters(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.Parameters", 16, size);
            }

            public static StiScaleImage Print(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.Print", 16, size);
            }

            public static StiScaleImage Resources(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.Resources", 16, size);
            }

            public static StiScaleImage Save()
            {
                return GetImage("Viewer.Save");
            }

            public static StiScaleImage SendEMail()
            {
                return GetImage("Viewer.SendEMail");
            }

            public static StiScaleImage Signature(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.Signature", 16, size);
            }

            public static StiScaleImage Thumbnails(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.Thumbnails", 16, size);
            }

            public static StiScaleImage View()
            {
                return GetImage("Viewer.View");
            }

            public static StiScaleImage ViewModeContinuous()
            {
                return GetImage("Viewer.ViewModeContinuous");
            }

            public static StiScaleImage ViewModeMultiplePages()
            {
                return GetImage("Viewer.ViewModeMultiplePages");
            }

            public static StiScaleImage ViewModeSinglePage()
            {
                return GetImage("Viewer.ViewModeSinglePage");
            }

            public static StiScaleImage ZoomMultiplePages()
            {
                return GetImage("Viewer.ZoomMultiplePages");
            }

            public static StiScaleImage ZoomOnePage()
            {
                return GetImage("Viewer.ZoomOnePage");
            }

            public static StiScaleImage ZoomPageWidth(StiImageSize size = StiImageSize.Default)
            {
                return GetImage("Viewer.ZoomPageWidth", 16, size);
            }

            public static StiScaleImage ZoomTwoPages()
            {
                return GetImage("Viewer.ZoomTwoPages");
            }

            /// <summary>
            /// Passing 32 as the single size binds to the square overload, so the Preview images
            /// always use StiImageSize.Default.
            /// </summary>
            public static StiScaleImage PreviewDefault()
            {
                return GetImage("Viewer.PreviewDefault", 32);
            }

            public static StiScaleImage PreviewHtml()
            {
                return GetImage("Viewer.PreviewHtml", 32);
            }

            public static StiScaleImage PreviewJs()
            {
                return GetImage("Viewer.PreviewJs", 32);
            }

            public static StiScaleImage PreviewWeb()
            {
                return GetImage("Viewer.PreviewWeb", 32);
            }
        }
        #endregion
    }
}

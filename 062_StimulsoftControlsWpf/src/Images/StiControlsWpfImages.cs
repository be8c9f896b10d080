using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Theme;
using Image = System.Windows.Controls.Image;

namespace Stimulsoft.Controls.Wpf.Images
{
    /// <summary>
    /// Icons of the WPF controls and the loader that the image classes of the other WPF assemblies
    /// share. An icon is read from the assembly's resources ("Root.Path.png", the dark or light set
    /// first) at the size asked and the scale of the user interface; the icons do not ship with the
    /// program, so a missing one comes back as a blank placeholder of its size.
    /// </summary>
    public static partial class StiControlsWpfImages
    {
        #region Fields
        private const string RootPath = "Stimulsoft.Controls.Wpf.Images";
        private const string RootDarkPath = "Stimulsoft.Controls.Wpf.ImagesDark";
        private const string RootLightPath = "Stimulsoft.Controls.Wpf.ImagesLight";

        private static Dictionary<string, StiScaleImage> cacheResources = new Dictionary<string, StiScaleImage>();

        private static Assembly assembly = typeof(StiControlsWpfImages).Assembly;
        #endregion

        #region Methods
        private static StiScaleImage GetImage(string path, int defaultSize = 16, StiImageSize size = StiImageSize.Default)
        {
            return GetImageInternal(assembly, RootPath, RootLightPath, RootDarkPath, ref cacheResources, path, defaultSize, defaultSize, size);
        }

        /// <summary>
        /// Returns the icon of the path, laid out at the default size times the size asked, drawn
        /// for the scale of the user interface; it is cached by path, size and theme.
        /// </summary>
        public static StiScaleImage GetImageInternal(Assembly assembly, string rootPath, string rootLightPath, string rootDarkPath,
            ref Dictionary<string, StiScaleImage> cache, string path, int defaultWidth, int defaultHeight, StiImageSize size)
        {
            var isDark = StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Dark;
            var key = $"{path}.{size}.{(isDark ? "Dark" : "Light")}";

            StiScaleImage scaleImage;
            if (cache.TryGetValue(key, out scaleImage))
                return scaleImage;

            var image = StiScaledImagesHelper.GetImage(assembly, $"{(isDark ? rootDarkPath : rootLightPath)}.{path}", size, StiErrorProcessing.ReturnsNull)
                ?? StiScaledImagesHelper.GetImage(assembly, $"{rootPath}.{path}", size, StiErrorProcessing.ReturnsNull);

            var factor = GetSizeFactor(size);
            var width = (int)(defaultWidth * factor);
            var height = (int)(defaultHeight * factor);

            if (image == null)
                image = new System.Drawing.Bitmap(System.Math.Max(1, (int)(width * StiScale.Factor)), System.Math.Max(1, (int)(height * StiScale.Factor)));

            using (image)
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                scaleImage = new StiScaleImage(path, image.Width, image.Height, width, height, stream.ToArray());
            }

            cache[key] = scaleImage;
            return scaleImage;
        }

        private static double GetSizeFactor(StiImageSize size)
        {
            switch (size)
            {
                case StiImageSize.OneHalf:
                case StiImageSize.Size24:
                case StiImageSize.Medium:
                    return 1.5;

                case StiImageSize.Double:
                case StiImageSize.Size32:
                case StiImageSize.Large:
                    return 2;

                default:
                    return 1;
            }
        }

        public static BitmapImage ToBitmapImage(this StiScaleImage scaleImage)
        {
            if (scaleImage?.StreamBuffer == null)
                return null;

            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = new MemoryStream(scaleImage.StreamBuffer, false);
            bitmapImage.EndInit();
            bitmapImage.Freeze();
            return bitmapImage;
        }

        public static Image ToImage(this StiScaleImage scaleImage)
        {
            var image = new Image();
            InitImage(scaleImage, image);
            return image;
        }

        /// <summary>
        /// Returns an image that shows the icon in grayscale while its parent is disabled.
        /// </summary>
        public static Image ToInteractiveImage(StiScaleImage scaleImage)
        {
            return new StiDisabledImage(scaleImage);
        }

        /// <summary>
        /// Shows the icon in the image. The WPF picture is made once and kept in the scale image
        /// (forceUpdate makes it again). Normal and Default lay the image out at the icon's size,
        /// NoScale at the size of the picture, Fit and FitImage stretch it uniformly into the space
        /// it gets, None leaves the size as it is, SmoothingHigh scales it with high quality.
        /// </summary>
        public static void InitImage(StiScaleImage scaleImage, Image image, StiScaleImageMode mode = StiScaleImageMode.Normal, bool forceUpdate = false)
        {
            if (scaleImage == null || image == null)
                return;

            if (forceUpdate || scaleImage.WpfImage == null)
                scaleImage.WpfImage = ToBitmapImage(scaleImage);

            if (mode == StiScaleImageMode.Grayscale)
            {
                if (forceUpdate || scaleImage.WpfGrayscaleImage == null)
                {
                    var gray = new FormatConvertedBitmap((BitmapSource)scaleImage.WpfImage, PixelFormats.Gray32Float, null, 0);
                    gray.Freeze();
                    scaleImage.WpfGrayscaleImage = gray;
                }

                image.Source = (ImageSource)scaleImage.WpfGrayscaleImage;
                image.OpacityMask = new ImageBrush((ImageSource)scaleImage.WpfImage);
            }
            else
            {
                image.Source = (ImageSource)scaleImage.WpfImage;
                image.OpacityMask = null;
            }

            switch (mode)
            {
                case StiScaleImageMode.None:
                    break;

                case StiScaleImageMode.NoScale:
                    image.Width = scaleImage.OriginalWidth;
                    image.Height = scaleImage.OriginalHeight;
                    image.Stretch = Stretch.None;
                    break;

                case StiScaleImageMode.Fit:
                case StiScaleImageMode.FitImage:
                    image.Stretch = Stretch.Uniform;
                    break;

                case StiScaleImageMode.SmoothingHigh:
                    RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.HighQuality);
                    image.Width = scaleImage.Width;
                    image.Height = scaleImage.Height;
                    break;

                default:
                    image.Width = scaleImage.Width;
                    image.Height = scaleImage.Height;
                    break;
            }
        }
        #endregion

        #region Classes
        public static partial class Actions
        {
            public static StiScaleImage BigCloud(StiImageSize size = StiImageSize.Default) => GetImage("Actions.BigCloud", 32, size);
            public static StiScaleImage Edit(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Edit", 16, size);
            public static StiScaleImage Error(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Error", 16, size);
            public static StiScaleImage Help(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Help", 16, size);
            public static StiScaleImage Information(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Information", 16, size);
            public static StiScaleImage Question(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Question", 16, size);
            public static StiScaleImage Search(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Search", 16, size);
            public static StiScaleImage Warning(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Warning", 16, size);
        }

        public static class BigProgressMarker
        {
            public static StiScaleImage GetByTheme(string theme) => GetImage($"BigProgressMarker.{theme}", 64);
        }

        public static partial class Dictionary
        {
            public static StiScaleImage ResourceData(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceData", 16, size);
            public static StiScaleImage ResourceExcel(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceExcel", 16, size);
            public static StiScaleImage ResourceHtml(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceHtml", 16, size);
            public static StiScaleImage ResourceImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceImage", 16, size);
            public static StiScaleImage ResourceOdc(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceOdc", 16, size);
            public static StiScaleImage ResourceOdt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceOdt", 16, size);
            public static StiScaleImage ResourcePdf(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourcePdf", 16, size);
            public static StiScaleImage ResourcePowerPoint(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourcePowerPoint", 16, size);
            public static StiScaleImage ResourceRtf(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceRtf", 16, size);
            public static StiScaleImage ResourceTxt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceTxt", 16, size);
            public static StiScaleImage ResourceWord(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceWord", 16, size);
            public static StiScaleImage ResourceXps(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceXps", 16, size);
        }

        public static partial class Editor
        {
            public static StiScaleImage ClearContent(StiImageSize size = StiImageSize.Default) => GetImage("Editor.ClearContent", 16, size);
            public static StiScaleImage MoreColors(StiImageSize size = StiImageSize.Default) => GetImage("Editor.MoreColors", 16, size);
            public static StiScaleImage RunDialogButton(StiImageSize size = StiImageSize.Default) => GetImage("Editor.RunDialogButton", 16, size);
            public static StiScaleImage SetAsDefault(StiImageSize size = StiImageSize.Default) => GetImage("Editor.SetAsDefault", 16, size);
            public static StiScaleImage Transparent(StiImageSize size = StiImageSize.Default) => GetImage("Editor.Transparent", 8, size);
        }

        public static class Files
        {
            public static StiScaleImage DashboardCloudFile(StiImageSize size = StiImageSize.Default) => GetImage("Files.DashboardCloudFile", 32, size);
            public static StiScaleImage DashboardFile(StiImageSize size = StiImageSize.Default) => GetImage("Files.DashboardFile", 32, size);
            public static StiScaleImage Forms(StiImageSize size = StiImageSize.Default) => GetImage("Files.Forms", 32, size);
            public static StiScaleImage ReportCloudFile(StiImageSize size = StiImageSize.Default) => GetImage("Files.ReportCloudFile", 32, size);
            public static StiScaleImage ReportFile(StiImageSize size = StiImageSize.Default) => GetImage("Files.ReportFile", 32, size);
        }

        public static class MessageBox
        {
            public static StiScaleImage Error(StiImageSize size = StiImageSize.Default) => GetImage("MessageBox.Error", 32, size);
            public static StiScaleImage Information(StiImageSize size = StiImageSize.Default) => GetImage("MessageBox.Information", 32, size);
            public static StiScaleImage Question(StiImageSize size = StiImageSize.Default) => GetImage("MessageBox.Question", 32, size);
            public static StiScaleImage Warning(StiImageSize size = StiImageSize.Default) => GetImage("MessageBox.Warning", 32, size);
        }

        public static class Progress
        {
            public static StiScaleImage ProgressMarker(StiImageSize size = StiImageSize.Default) => GetImage("Progress.ProgressMarker", 16, size);
            public static StiScaleImage ProgressMarker64(StiImageSize size = StiImageSize.Default) => GetImage("Progress.ProgressMarker64", 64, size);
            public static StiScaleImage ProgressMarkerWhite(StiImageSize size = StiImageSize.Default) => GetImage("Progress.ProgressMarkerWhite", 16, size);
        }

        public static class ProgressMarker
        {
            public static StiScaleImage GetByTheme(string theme) => GetImage($"ProgressMarker.{theme}", 16);
        }

        public static partial class Ribbon22
        {
            public static StiScaleImage AddAPlace(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.AddAPlace", 32, imageSize);
            public static StiScaleImage Browse(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.Browse", 32, imageSize);
            public static StiScaleImage Folder(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.Folder", 16, imageSize);
            public static StiScaleImage GoogleDrive(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.GoogleDrive", 32, imageSize);
            public static StiScaleImage Import(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.Import", 16, imageSize);
            public static StiScaleImage LevelUp(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.LevelUp", 16, imageSize);
            public static StiScaleImage Pinned(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.Pinned", 16, imageSize);
            public static StiScaleImage Recent(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.Recent", 32, imageSize);
            public static StiScaleImage Sort(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.Sort", 16, imageSize);
            public static StiScaleImage ThisPC(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.ThisPC", 32, imageSize);
            public static StiScaleImage Unpinned(StiImageSize imageSize = StiImageSize.Default) => GetImage("Ribbon22.Unpinned", 16, imageSize);
        }

        public static partial class SystemParts
        {
            public static StiScaleImage Pin(StiImageSize size = StiImageSize.Default) => GetImage("SystemParts.Pin", 16, size);
            public static StiScaleImage Pinned(StiImageSize size = StiImageSize.Default) => GetImage("SystemParts.Pinned", 16, size);
            public static StiScaleImage Remove(StiImageSize size = StiImageSize.Default) => GetImage("SystemParts.Remove", 16, size);
        }

        public static partial class Toolbox
        {
            public static StiScaleImage Image(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Image", 16, size);
            public static StiScaleImage MathFormula(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.MathFormula", 16, size);
        }

        public static class Trial
        {
            public static StiScaleImage Expired(StiImageSize size = StiImageSize.Default) => GetImage("Trial.Expired", 64, size);
            public static StiScaleImage Locked(StiImageSize size = StiImageSize.Default) => GetImage("Trial.Locked", 64, size);
        }
        #endregion
    }
}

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
            return GetThemeResourceInternal(assembly, rootPath, rootLightPath, rootDarkPath, ref cache, path, defaultWidth, defaultHeight, size, true);
        }

        /// <summary>
        /// Returns the icon of the image name under the root (no dark or light set), as GetImageInternal
        /// does; with a paint colour its visible pixels take that colour. addToCache false reads it anew
        /// each time.
        /// </summary>
        public static StiScaleImage GetResourceInternal(Assembly assembly, string rootPath, ref Dictionary<string, StiScaleImage> cache,
            string imageName, int defaultWidth, int defaultHeight, StiImageSize size, bool addToCache, System.Drawing.Color? paintColor)
        {
            return GetResourceInternal(assembly, rootPath, null, null, ref cache, imageName, defaultWidth, defaultHeight, size, addToCache, paintColor);
        }

        /// <summary>
        /// Returns the icon of the image name, from the dark or light set of the theme first, as
        /// GetImageInternal does; addToCache false reads it anew each time.
        /// </summary>
        public static StiScaleImage GetThemeResourceInternal(Assembly assembly, string rootPath, string rootLightPath, string rootDarkPath,
            ref Dictionary<string, StiScaleImage> cache, string imageName, int defaultWidth, int defaultHeight, StiImageSize size, bool addToCache)
        {
            return GetResourceInternal(assembly, rootPath, rootLightPath, rootDarkPath, ref cache, imageName, defaultWidth, defaultHeight, size, addToCache, null);
        }

        /// <summary>
        /// Returns the accent colour of the system's theme, with which some icons are painted.
        /// </summary>
        public static System.Drawing.Color? GetAccentColor()
        {
            return StiWinTheme.GetAccentColor();
        }

        private static StiScaleImage GetResourceInternal(Assembly assembly, string rootPath, string rootLightPath, string rootDarkPath,
            ref Dictionary<string, StiScaleImage> cache, string path, int defaultWidth, int defaultHeight, StiImageSize size,
            bool addToCache, System.Drawing.Color? paintColor)
        {
            var isDark = StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Dark;
            var key = $"{path}.{size}.{(isDark ? "Dark" : "Light")}{(paintColor != null ? "." + paintColor.Value.ToArgb() : "")}";

            StiScaleImage scaleImage;
            if (addToCache && cache.TryGetValue(key, out scaleImage))
                return scaleImage;

            var themeRoot = isDark ? rootDarkPath : rootLightPath;
            var image = (themeRoot != null ? StiScaledImagesHelper.GetImage(assembly, $"{themeRoot}.{path}", size, StiErrorProcessing.ReturnsNull) : null)
                ?? StiScaledImagesHelper.GetImage(assembly, $"{rootPath}.{path}", size, StiErrorProcessing.ReturnsNull);

            var factor = GetSizeFactor(size);
            var width = (int)(defaultWidth * factor);
            var height = (int)(defaultHeight * factor);

            if (image == null)
                image = new System.Drawing.Bitmap(System.Math.Max(1, (int)(width * StiScale.Factor)), System.Math.Max(1, (int)(height * StiScale.Factor)));

            if (paintColor != null)
                Paint(image, paintColor.Value);

            using (image)
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                scaleImage = new StiScaleImage(path, image.Width, image.Height, width, height, stream.ToArray());
            }

            if (addToCache)
                cache[key] = scaleImage;

            return scaleImage;
        }

        /// <summary>
        /// Gives each visible pixel of the icon the colour, keeping its transparency.
        /// </summary>
        private static void Paint(System.Drawing.Image image, System.Drawing.Color color)
        {
            var bitmap = image as System.Drawing.Bitmap;
            if (bitmap == null) return;

            for (var x = 0; x < bitmap.Width; x++)
            {
                for (var y = 0; y < bitmap.Height; y++)
                {
                    var pixel = bitmap.GetPixel(x, y);
                    if (pixel.A > 0)
                        bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(pixel.A, color));
                }
            }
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

                case StiImageSize.Size50x50:
                    return 50 / 16d;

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
        public static Image ToInteractiveImage(this StiScaleImage scaleImage)
        {
            return new StiDisabledImage(scaleImage);
        }

        /// <summary>
        /// Shows the icon in the image; an image of the V3 controls (StiDisabledImage) shows it in
        /// grayscale while its parent is disabled.
        /// </summary>
        public static void InitInteractiveImage(this StiScaleImage scaleImage, Image image)
        {
            if (image is ControlsV3.StiDisabledImage disabledImage)
                disabledImage.InitScaleImage(scaleImage);
            else
                InitImage(scaleImage, image);
        }

        /// <summary>
        /// Shows the icon in the image. The WPF picture is made once and kept in the scale image
        /// (forceUpdate makes it again). Normal and Default lay the image out at the icon's size,
        /// NoScale at the size of the picture, Fit and FitImage stretch it uniformly into the space
        /// it gets, None leaves the size as it is, SmoothingHigh scales it with high quality.
        /// </summary>
        public static void InitImage(this StiScaleImage scaleImage, Image image, StiScaleImageMode mode = StiScaleImageMode.Normal, bool forceUpdate = false)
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
                case StiScaleImageMode.FitProportional:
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
            public static StiScaleImage Build(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Build", 16, size);
            public static StiScaleImage Check(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Check", 16, size);
            public static StiScaleImage Close(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Close", 16, size);
            public static StiScaleImage Folder(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Folder", 16, size);
            public static StiScaleImage MoveDown(StiImageSize size = StiImageSize.Default) => GetImage("Actions.MoveDown", 16, size);
            public static StiScaleImage MoveUp(StiImageSize size = StiImageSize.Default) => GetImage("Actions.MoveUp", 16, size);
            public static StiScaleImage Multicolor(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Multicolor", 16, size);
            public static StiScaleImage OpenFile(StiImageSize size = StiImageSize.Default) => GetImage("Actions.OpenFile", 16, size);
            public static StiScaleImage Remove(StiImageSize size = StiImageSize.Default) => GetImage("Actions.Remove", 16, size);
            public static StiScaleImage SaveFile(StiImageSize size = StiImageSize.Default) => GetImage("Actions.SaveFile", 16, size);
            public static StiScaleImage SelectedMulticolor(StiImageSize size = StiImageSize.Default) => GetImage("Actions.SelectedMulticolor", 16, size);
            public static StiScaleImage View(StiImageSize size = StiImageSize.Default) => GetImage("Actions.View", 16, size);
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
            public static StiScaleImage BusinessObject(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.BusinessObject", 16, size);
            public static StiScaleImage CalcColumn(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.CalcColumn", 16, size);
            public static StiScaleImage Category(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Category", 16, size);
            public static StiScaleImage Class(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Class", 16, size);
            public static StiScaleImage Close(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Close", 16, size);
            public static StiScaleImage ColumnsOrder(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ColumnsOrder", 16, size);
            public static StiScaleImage DataColumn(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumn", 16, size);
            public static StiScaleImage DataColumnBinary(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnBinary", 16, size);
            public static StiScaleImage DataColumnBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnBool", 16, size);
            public static StiScaleImage DataColumnChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnChar", 16, size);
            public static StiScaleImage DataColumnDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnDateTime", 16, size);
            public static StiScaleImage DataColumnDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnDecimal", 16, size);
            public static StiScaleImage DataColumnFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnFloat", 16, size);
            public static StiScaleImage DataColumnImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnImage", 16, size);
            public static StiScaleImage DataColumnInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnInt", 16, size);
            public static StiScaleImage DataColumnString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataColumnString", 16, size);
            public static StiScaleImage DataParameter(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataParameter", 16, size);
            public static StiScaleImage DataRelation(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataRelation", 16, size);
            public static StiScaleImage DataRelationActive(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataRelationActive", 16, size);
            public static StiScaleImage DataSource(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataSource", 16, size);
            public static StiScaleImage DataSources(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataSources", 16, size);
            public static StiScaleImage DataStore(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataStore", 16, size);
            public static StiScaleImage DataTable(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataTable", 16, size);
            public static StiScaleImage DataTables(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataTables", 16, size);
            public static StiScaleImage DataView(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataView", 16, size);
            public static StiScaleImage DataViews(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DataViews", 16, size);
            public static StiScaleImage Database(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Database", 16, size);
            public static StiScaleImage DatabaseFail(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.DatabaseFail", 16, size);
            public static StiScaleImage Function(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Function", 16, size);
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default) => GetImage($"Dictionary.{name}", 16, size);
            public static StiScaleImage GetDatabaseByName(string name, StiImageSize size = StiImageSize.Default) => GetImage($"Dictionary.{name}", 16, size);
            public static StiScaleImage GetSystemVariableByName(string name, StiImageSize size = StiImageSize.Default) => GetImage($"Dictionary.{name}", 16, size);
            public static StiScaleImage HtmlTag(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.HtmlTag", 16, size);
            public static StiScaleImage LockedCategory(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedCategory", 16, size);
            public static StiScaleImage LockedDataRelation(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataRelation", 16, size);
            public static StiScaleImage LockedDataSource(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDataSource", 16, size);
            public static StiScaleImage LockedDatabase(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedDatabase", 16, size);
            public static StiScaleImage LockedParameter(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.LockedParameter", 16, size);
            public static StiScaleImage Namespace(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Namespace", 16, size);
            public static StiScaleImage Queries(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Queries", 16, size);
            public static StiScaleImage Query(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Query", 16, size);
            public static StiScaleImage Resource(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Resource", 16, size);
            public static StiScaleImage ResourceCsv(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceCsv", 16, size);
            public static StiScaleImage ResourceDbf(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceDbf", 16, size);
            public static StiScaleImage ResourceFontEot(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceFontEot", 16, size);
            public static StiScaleImage ResourceFontOtf(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceFontOtf", 16, size);
            public static StiScaleImage ResourceFontTtc(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceFontTtc", 16, size);
            public static StiScaleImage ResourceFontTtf(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceFontTtf", 16, size);
            public static StiScaleImage ResourceFontWoff(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceFontWoff", 16, size);
            public static StiScaleImage ResourceGis(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceGis", 16, size);
            public static StiScaleImage ResourceJson(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceJson", 16, size);
            public static StiScaleImage ResourceMap(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceMap", 16, size);
            public static StiScaleImage ResourceReport(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceReport", 16, size);
            public static StiScaleImage ResourceReportSnapshot(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceReportSnapshot", 16, size);
            public static StiScaleImage ResourceXml(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceXml", 16, size);
            public static StiScaleImage ResourceXsd(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.ResourceXsd", 16, size);
            public static StiScaleImage Resources(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Resources", 16, size);
            public static StiScaleImage StiDataTableAdapterService(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.StiDataTableAdapterService", 16, size);
            public static StiScaleImage StiSqlDatabase(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.StiSqlDatabase", 16, size);
            public static StiScaleImage StoredProcedure(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.StoredProcedure", 16, size);
            public static StiScaleImage StoredProcedures(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.StoredProcedures", 16, size);
            public static StiScaleImage SystemVariable(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariable", 16, size);
            public static StiScaleImage SystemVariableColumn(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableColumn", 16, size);
            public static StiScaleImage SystemVariableGroupLine(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableGroupLine", 16, size);
            public static StiScaleImage SystemVariableIsFirstPage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableIsFirstPage", 16, size);
            public static StiScaleImage SystemVariableIsFirstPageThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableIsFirstPageThrough", 16, size);
            public static StiScaleImage SystemVariableIsLastPage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableIsLastPage", 16, size);
            public static StiScaleImage SystemVariableIsLastPageThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableIsLastPageThrough", 16, size);
            public static StiScaleImage SystemVariableLine(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableLine", 16, size);
            public static StiScaleImage SystemVariableLineABC(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableLineABC", 16, size);
            public static StiScaleImage SystemVariableLineRoman(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableLineRoman", 16, size);
            public static StiScaleImage SystemVariableLineThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableLineThrough", 16, size);
            public static StiScaleImage SystemVariablePageNofM(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageNofM", 16, size);
            public static StiScaleImage SystemVariablePageNofMThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageNofMThrough", 16, size);
            public static StiScaleImage SystemVariablePageNumber(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageNumber", 16, size);
            public static StiScaleImage SystemVariablePageNumberThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariablePageNumberThrough", 16, size);
            public static StiScaleImage SystemVariableReportAlias(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportAlias", 16, size);
            public static StiScaleImage SystemVariableReportAuthor(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportAuthor", 16, size);
            public static StiScaleImage SystemVariableReportChanged(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportChanged", 16, size);
            public static StiScaleImage SystemVariableReportCreated(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportCreated", 16, size);
            public static StiScaleImage SystemVariableReportDescription(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportDescription", 16, size);
            public static StiScaleImage SystemVariableReportName(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableReportName", 16, size);
            public static StiScaleImage SystemVariableTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableTime", 16, size);
            public static StiScaleImage SystemVariableToday(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableToday", 16, size);
            public static StiScaleImage SystemVariableTotalPageCount(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableTotalPageCount", 16, size);
            public static StiScaleImage SystemVariableTotalPageCountThrough(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.SystemVariableTotalPageCountThrough", 16, size);
            public static StiScaleImage UndefinedDataSource(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.UndefinedDataSource", 16, size);
            public static StiScaleImage UndefinedDatabase(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.UndefinedDatabase", 16, size);
            public static StiScaleImage Variable(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Variable", 16, size);
            public static StiScaleImage VariableBool(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableBool", 16, size);
            public static StiScaleImage VariableChar(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableChar", 16, size);
            public static StiScaleImage VariableDateTime(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableDateTime", 16, size);
            public static StiScaleImage VariableDecimal(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableDecimal", 16, size);
            public static StiScaleImage VariableFloat(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableFloat", 16, size);
            public static StiScaleImage VariableImage(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableImage", 16, size);
            public static StiScaleImage VariableInt(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableInt", 16, size);
            public static StiScaleImage VariableString(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.VariableString", 16, size);
            public static StiScaleImage Variables(StiImageSize size = StiImageSize.Default) => GetImage("Dictionary.Variables", 16, size);
        }

        public static partial class Editor
        {
            public static StiScaleImage ClearContent(StiImageSize size = StiImageSize.Default) => GetImage("Editor.ClearContent", 16, size);
            public static StiScaleImage MoreColors(StiImageSize size = StiImageSize.Default) => GetImage("Editor.MoreColors", 16, size);
            public static StiScaleImage RunDialogButton(StiImageSize size = StiImageSize.Default) => GetImage("Editor.RunDialogButton", 16, size);
            public static StiScaleImage SetAsDefault(StiImageSize size = StiImageSize.Default) => GetImage("Editor.SetAsDefault", 16, size);
            public static StiScaleImage Transparent(StiImageSize size = StiImageSize.Default) => GetImage("Editor.Transparent", 8, size);
            public static StiScaleImage ClipboardCopy(StiImageSize size = StiImageSize.Default) => GetImage("Editor.ClipboardCopy", 16, size);
            public static StiScaleImage ClipboardCut(StiImageSize size = StiImageSize.Default) => GetImage("Editor.ClipboardCut", 16, size);
            public static StiScaleImage ClipboardPaste(StiImageSize size = StiImageSize.Default) => GetImage("Editor.ClipboardPaste", 16, size);
            public static StiScaleImage Font(StiImageSize size = StiImageSize.Default) => GetImage("Editor.Font", 16, size);
            public static StiScaleImage FontStyleBold(StiImageSize size = StiImageSize.Default) => GetImage("Editor.FontStyleBold", 16, size);
            public static StiScaleImage FontStyleItalic(StiImageSize size = StiImageSize.Default) => GetImage("Editor.FontStyleItalic", 16, size);
            public static StiScaleImage FontStyleStrikethrough(StiImageSize size = StiImageSize.Default) => GetImage("Editor.FontStyleStrikethrough", 16, size);
            public static StiScaleImage FontStyleUnderline(StiImageSize size = StiImageSize.Default) => GetImage("Editor.FontStyleUnderline", 16, size);
            public static StiScaleImage WrapText(StiImageSize size = StiImageSize.Default) => GetImage("Editor.WrapText", 16, size);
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
            public static StiScaleImage Information(StiImageSize size = StiImageSize.Default) => GetImage("SystemParts.Information", 16, size);
        }

        public static partial class Toolbox
        {
            public static StiScaleImage Image(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Image", 16, size);
            public static StiScaleImage MathFormula(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.MathFormula", 16, size);
            public static StiScaleImage BarCode(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.BarCode", 16, size);
            public static StiScaleImage ButtonElement(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ButtonElement", 16, size);
            public static StiScaleImage Chart(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Chart", 16, size);
            public static StiScaleImage ChartElement(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ChartElement", 16, size);
            public static StiScaleImage CheckBox(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.CheckBox", 16, size);
            public static StiScaleImage Component(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Component", 16, size);
            public static StiScaleImage CrossDataBand(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.CrossDataBand", 16, size);
            public static StiScaleImage CrossTab(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.CrossTab", 16, size);
            public static StiScaleImage Form(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Form", 16, size);
            public static StiScaleImage Gauge(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Gauge", 16, size);
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default) => GetImage($"Toolbox.{name}", 16, size);
            public static StiScaleImage IndicatorElement(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.IndicatorElement", 16, size);
            public static StiScaleImage Map(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Map", 16, size);
            public static StiScaleImage Page(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Page", 16, size);
            public static StiScaleImage PivotTableElement(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.PivotTableElement", 16, size);
            public static StiScaleImage ProgressElement(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ProgressElement", 16, size);
            public static StiScaleImage Report(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Report", 16, size);
            public static StiScaleImage RichText(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.RichText", 16, size);
            public static StiScaleImage Shape(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Shape", 16, size);
            public static StiScaleImage Table(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Table", 16, size);
            public static StiScaleImage Text(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.Text", 16, size);
            public static StiScaleImage ToolBox(StiImageSize size = StiImageSize.Default) => GetImage("Toolbox.ToolBox", 16, size);
        }

        public static class Trial
        {
            public static StiScaleImage Expired(StiImageSize size = StiImageSize.Default) => GetImage("Trial.Expired", 64, size);
            public static StiScaleImage Locked(StiImageSize size = StiImageSize.Default) => GetImage("Trial.Locked", 64, size);
        }
        #endregion

        public static partial class Animation
        {
            public static StiScaleImage GreenLeftArrow(StiImageSize size = StiImageSize.Default) => GetImage("Animation.GreenLeftArrow", 16, size);
            public static StiScaleImage GreenRightArrow(StiImageSize size = StiImageSize.Default) => GetImage("Animation.GreenRightArrow", 16, size);
            public static StiScaleImage MoveRight(StiImageSize size = StiImageSize.Default) => GetImage("Animation.MoveRight", 16, size);
            public static StiScaleImage RedCross(StiImageSize size = StiImageSize.Default) => GetImage("Animation.RedCross", 16, size);
        }

        public static partial class Guid
        {
            public static StiScaleImage NewData(StiImageSize size = StiImageSize.Default) => GetImage("Guid.NewData", 16, size);
        }

        public static partial class Layout
        {
            public static StiScaleImage ContentAlignBottom(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignBottom", 16, size);
            public static StiScaleImage ContentAlignCenter(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignCenter", 16, size);
            public static StiScaleImage ContentAlignLeft(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignLeft", 16, size);
            public static StiScaleImage ContentAlignMiddle(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignMiddle", 16, size);
            public static StiScaleImage ContentAlignRight(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignRight", 16, size);
            public static StiScaleImage ContentAlignTop(StiImageSize size = StiImageSize.Default) => GetImage("Layout.ContentAlignTop", 16, size);
        }

        public static partial class Meters
        {
            public static StiScaleImage SparklinesArea(StiImageSize size = StiImageSize.Default) => GetImage("Meters.SparklinesArea", 16, size);
            public static StiScaleImage SparklinesColumn(StiImageSize size = StiImageSize.Default) => GetImage("Meters.SparklinesColumn", 16, size);
            public static StiScaleImage SparklinesLine(StiImageSize size = StiImageSize.Default) => GetImage("Meters.SparklinesLine", 16, size);
            public static StiScaleImage SparklinesWinLoss(StiImageSize size = StiImageSize.Default) => GetImage("Meters.SparklinesWinLoss", 16, size);
        }

        public static partial class Schedule
        {
            public static StiScaleImage Daily(StiImageSize size = StiImageSize.Default) => GetImage("Schedule.Daily", 16, size);
            public static StiScaleImage Hourly(StiImageSize size = StiImageSize.Default) => GetImage("Schedule.Hourly", 16, size);
            public static StiScaleImage Monthly(StiImageSize size = StiImageSize.Default) => GetImage("Schedule.Monthly", 16, size);
            public static StiScaleImage New(StiImageSize size = StiImageSize.Default) => GetImage("Schedule.New", 16, size);
            public static StiScaleImage Once(StiImageSize size = StiImageSize.Default) => GetImage("Schedule.Once", 16, size);
            public static StiScaleImage Weekly(StiImageSize size = StiImageSize.Default) => GetImage("Schedule.Weekly", 16, size);
        }
    }
}

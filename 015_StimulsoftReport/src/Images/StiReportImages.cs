using System.Collections;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Images
{
    /// <summary>
    /// Images of the engine, read from the resources of this assembly by their path under RootPath,
    /// at the size asked and the scale of the user interface. The images do not ship with the program,
    /// so a missing one comes back as a blank placeholder of its size.
    /// </summary>
    public static partial class StiReportImages
    {
        #region Fields
        public const string RootPath = "Stimulsoft.Report.Images";

        /// <summary>
        /// Loaded images by path plus size.
        /// </summary>
        private static readonly Hashtable cache = new Hashtable();

        private static readonly object lockObject = new object();
        #endregion

        #region Methods
        /// <summary>
        /// Returns the image of the path (relative to RootPath, e.g. "Dictionary.DataColumn"). A cached
        /// image comes back as a copy, so a caller may dispose it.
        /// </summary>
        public static Image GetImage(string path, StiImageSize size = StiImageSize.Normal, bool allowCache = true)
        {
            var key = path + size;

            lock (lockObject)
            {
                var image = allowCache ? cache[key] as Image : null;
                if (image == null)
                {
                    image = StiScaledImagesHelper.GetImage(typeof(StiReportImages).Assembly, $"{RootPath}.{path}", size, StiErrorProcessing.Exception);
                    if (!allowCache)
                        return image;

                    cache[key] = image;
                }

                return (Image)image.Clone();
            }
        }

        /// <summary>
        /// Returns the image of the dictionary folder by its name ("DataSources" is "Dictionary.DataSources").
        /// </summary>
        public static Image GetDictionaryImage(string name, StiImageSize size = StiImageSize.Normal, bool allowCache = true)
        {
            return GetImage($"Dictionary.{name}", size, allowCache);
        }
        #endregion

        #region Engine
        public static class Engine
        {
            public static Image Close(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Engine.Close", size, allowCache);
        }
        #endregion

        #region Actions
        /// <summary>
        /// The white sort arrows of the headers of a data grid (the viewer's view data window), plain and under the
        /// mouse; dpiSize asks for the image scaled to the screen's DPI.
        /// </summary>
        public static class Actions
        {
            private static Image Get(string name, bool dpiSize, bool allowCache) =>
                GetImage($"Actions.{name}", dpiSize && StiScaleUI.Factor >= 1.5 ? StiImageSize.Double : StiImageSize.Normal, allowCache);

            public static Image SortArrowAscWhite(bool dpiSize = false, bool allowCache = true) => Get("SortArrowAscWhite", dpiSize, allowCache);

            public static Image SortArrowAscMouseOverWhite(bool dpiSize = false, bool allowCache = true) => Get("SortArrowAscMouseOverWhite", dpiSize, allowCache);

            public static Image SortArrowDescWhite(bool dpiSize = false, bool allowCache = true) => Get("SortArrowDescWhite", dpiSize, allowCache);

            public static Image SortArrowDescMouseOverWhite(bool dpiSize = false, bool allowCache = true) => Get("SortArrowDescMouseOverWhite", dpiSize, allowCache);
        }
        #endregion

        #region Dictionary
        public static class Dictionary
        {
            public static Image BusinessObject(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.BusinessObject", size, allowCache);

            public static Image Category(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.Category", size, allowCache);

            public static Image DataRelation(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataRelation", size, allowCache);

            public static Image DataSource(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataSource", size, allowCache);

            public static Image DataTable(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataTable", size, allowCache);

            public static Image Database(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.Database", size, allowCache);

            public static Image Namespace(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.Namespace", size, allowCache);

            public static Image Object(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.Object", size, allowCache);

            public static Image Property(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.Property", size, allowCache);

            public static Image ResourceCsv(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourceCsv", size, allowCache);

            public static Image ResourceData(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourceData", size, allowCache);

            public static Image ResourceDbf(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourceDbf", size, allowCache);

            public static Image ResourceExcel(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourceExcel", size, allowCache);

            public static Image ResourceHtml(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourceHtml", size, allowCache);

            public static Image ResourceImage(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourceImage", size, allowCache);

            public static Image ResourceJson(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourceJson", size, allowCache);

            public static Image ResourcePdf(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourcePdf", size, allowCache);

            public static Image ResourceRtf(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourceRtf", size, allowCache);

            public static Image ResourceWord(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourceWord", size, allowCache);

            public static Image ResourceXml(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.ResourceXml", size, allowCache);

            public static Image DataColumn(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataColumn", size, allowCache);

            public static Image DataColumnBinary(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataColumnBinary", size, allowCache);

            public static Image DataColumnBool(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataColumnBool", size, allowCache);

            public static Image DataColumnDateTime(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataColumnDateTime", size, allowCache);

            public static Image DataColumnDecimal(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataColumnDecimal", size, allowCache);

            public static Image DataColumnFloat(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataColumnFloat", size, allowCache);

            public static Image DataColumnInt(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataColumnInt", size, allowCache);

            public static Image DataColumnString(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Dictionary.DataColumnString", size, allowCache);
        }
        #endregion
    }
}

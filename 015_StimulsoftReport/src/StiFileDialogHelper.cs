using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The filters of the file dialogs of the designer and the viewer.
    /// </summary>
    public static class StiFileDialogHelper
    {
        #region Fields
        /// <summary>
        /// The extensions of the files that the dictionary takes as resources of each kind (StiResourceType).
        /// </summary>
        public static readonly string[] ImageExts = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff", ".ico", ".emf", ".wmf", ".svg" };

        public static readonly string[] FontExts = { ".ttf", ".otf", ".ttc", ".eot", ".woff" };

        public static readonly string[] ReportExts = { ".mrt", ".mrz", ".mrx", ".mdc", ".mdz", ".mdx" };

        public static readonly string[] TextExts = { ".txt", ".rtf" };

        public static readonly string[] DocumentExts = { ".pdf", ".doc", ".docx" };

        public static readonly string[] CustomMapExts = { ".map" };

        /// <summary>
        /// The data files that the dictionary takes as resources and as connections (XML with its schema, JSON, CSV,
        /// Excel, dBase, GIS).
        /// </summary>
        private static readonly string[] DataExts = { ".xml", ".xsd", ".json", ".csv", ".xls", ".xlsx", ".dbf", ".wkt" };
        #endregion

        #region Methods
        /// <summary>
        /// Returns the extensions of every file that the dictionary takes as a resource (dropped or opened).
        /// </summary>
        public static IEnumerable<string> GetAllResourceExtensions()
        {
            return ImageExts.Concat(FontExts).Concat(ReportExts).Concat(TextExts).Concat(DocumentExts).Concat(CustomMapExts).Concat(DataExts);
        }

        /// <summary>
        /// Returns the filter of every file that the dictionary takes as a resource; where no language holds its
        /// text, the filter is named by its key.
        /// </summary>
        public static string GetAllResourceFilter()
        {
            var pattern = string.Join(";", GetAllResourceExtensions().Select(ext => "*" + ext));
            var name = StiLocalization.Get("FileFilters", "AllFiles", false) ?? "AllFiles";
            return $"{name} ({pattern})|{pattern}";
        }

        /// <summary>
        /// Returns the filter of the image files that the report's images take; where no language holds
        /// its text, the filter is named by its key.
        /// </summary>
        public static string GetImageFilter()
        {
            const string pattern = "*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.ico;*.emf;*.wmf;*.svg";
            var name = StiLocalization.Get("FileFilters", "ImageFiles", false) ?? "ImageFiles";
            return $"{name} ({pattern})|{pattern}";
        }
        #endregion
    }
}

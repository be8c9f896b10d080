using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// The kinds of the dictionary's resources by the extensions of their files.
    /// </summary>
    public static class StiResourceTypeHelper
    {
        #region Methods
        /// <summary>
        /// Returns the kind of resource of a file's extension (".png" or "png"), null for a file that is no resource.
        /// </summary>
        public static StiResourceType? GetTypeFromExtension(string extension)
        {
            if (string.IsNullOrEmpty(extension)) return null;

            extension = extension.ToLowerInvariant();
            if (!extension.StartsWith(".")) extension = "." + extension;

            if (StiFileDialogHelper.ImageExts.Contains(extension)) return StiResourceType.Image;

            switch (extension)
            {
                case ".xml": return StiResourceType.Xml;
                case ".xsd": return StiResourceType.Xsd;
                case ".json": return StiResourceType.Json;
                case ".csv": return StiResourceType.Csv;
                case ".xls":
                case ".xlsx": return StiResourceType.Excel;
                case ".dbf": return StiResourceType.Dbf;
                case ".wkt": return StiResourceType.Gis;
                case ".txt": return StiResourceType.Txt;
                case ".rtf": return StiResourceType.Rtf;
                case ".mrt":
                case ".mrz":
                case ".mrx": return StiResourceType.Report;
                case ".mdc":
                case ".mdz":
                case ".mdx": return StiResourceType.ReportSnapshot;
                case ".pdf": return StiResourceType.Pdf;
                case ".doc":
                case ".docx": return StiResourceType.Word;
                case ".map": return StiResourceType.CustomMap;
                case ".ttf": return StiResourceType.FontTtf;
                case ".otf": return StiResourceType.FontOtf;
                case ".ttc": return StiResourceType.FontTtc;
                case ".eot": return StiResourceType.FontEot;
                case ".woff": return StiResourceType.FontWoff;
                default: return null;
            }
        }

        /// <summary>
        /// Returns whether a resource of the kind holds data that a connection of the dictionary reads.
        /// </summary>
        public static bool IsPossibleToConvertToDataSource(StiResourceType type)
        {
            switch (type)
            {
                case StiResourceType.Xml:
                case StiResourceType.Xsd:
                case StiResourceType.Json:
                case StiResourceType.Csv:
                case StiResourceType.Excel:
                case StiResourceType.Dbf:
                case StiResourceType.Gis:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the name of the kind of data a resource holds, which names its icon ("Resource" + name) in the
        /// dictionary's "new data source from the resource" command; null for a resource that holds no data.
        /// </summary>
        public static string GetDataSourceIconName(StiResourceType type)
        {
            switch (type)
            {
                case StiResourceType.Xml: return "Xml";
                case StiResourceType.Xsd: return "Xsd";
                case StiResourceType.Json: return "Json";
                case StiResourceType.Csv: return "Csv";
                case StiResourceType.Excel: return "Excel";
                case StiResourceType.Dbf: return "Dbf";
                case StiResourceType.Gis: return "Gis";
                default: return null;
            }
        }

        /// <summary>
        /// Returns whether the file's extension is that of a picture.
        /// </summary>
        public static bool IsImageType(string extension)
        {
            return GetTypeFromExtension(extension) == StiResourceType.Image;
        }

        /// <summary>
        /// Returns whether the file's extension is that of a text (plain or rich).
        /// </summary>
        public static bool IsTextType(string extension)
        {
            return extension != null && StiFileDialogHelper.TextExts.Contains(extension.ToLowerInvariant());
        }

        /// <summary>
        /// Returns the filter of the file dialogs for the files of the kind of resource, null for a kind of no file.
        /// </summary>
        public static string GetFilter(StiResourceType type)
        {
            var exts = StiFileDialogHelper.GetAllResourceExtensions().Where(e => GetTypeFromExtension(e) == type).ToList();
            if (exts.Count == 0) return null;

            var pattern = string.Join(";", exts.Select(e => "*" + e));
            var name = type == StiResourceType.Image ? StiLocalization.Get("FileFilters", "ImageFiles", false) ?? "ImageFiles" : type.ToString();
            return $"{name} ({pattern})|{pattern}";
        }
        #endregion
    }
}

using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Reads the content that a hyperlink names: a resource of the report ("resource://Name"), a
    /// variable of the report ("variable://Name"), a file ("file://path" or a plain path) or a web
    /// address (http, https).
    /// </summary>
    public static class StiHyperlinkProcessor
    {
        #region Consts
        public const string ResourceIdent = "resource://";

        public const string VariableIdent = "variable://";

        public const string FileIdent = "file://";

        public const string DataColumnIdent = "datacolumn://";

        public const string ServerIdent = "server://";
        #endregion

        #region Methods.Names
        public static string CreateResourceName(string name) => ResourceIdent + name;

        public static string CreateVariableName(string name) => VariableIdent + name;

        public static string CreateFileName(string name) => FileIdent + name;

        public static string CreateDataColumnName(string name) => DataColumnIdent + name;

        public static bool IsResourceHyperlink(string hyperlink) => IsHyperlink(hyperlink, ResourceIdent);

        public static bool IsVariableHyperlink(string hyperlink) => IsHyperlink(hyperlink, VariableIdent);

        public static bool IsFileHyperlink(string hyperlink) => IsHyperlink(hyperlink, FileIdent);

        public static bool IsServerHyperlink(string hyperlink) => IsHyperlink(hyperlink, ServerIdent);

        public static string GetServerNameFromHyperlink(string hyperlink) => GetName(hyperlink, ServerIdent);

        public static string GetResourceNameFromHyperlink(string hyperlink) => GetName(hyperlink, ResourceIdent);

        public static string GetVariableNameFromHyperlink(string hyperlink) => GetName(hyperlink, VariableIdent);

        public static string GetFileNameFromHyperlink(string hyperlink) => GetName(hyperlink, FileIdent);

        public static string GetDataColumnNameFromHyperlink(string hyperlink) => GetName(hyperlink, DataColumnIdent);

        /// <summary>
        /// The hyperlink as the designers name it where its content is not shown: the kind of the source and its
        /// name for a resource, variable, file or data column, else the hyperlink itself.
        /// </summary>
        public static string HyperlinkToString(string hyperlink)
        {
            if (IsResourceHyperlink(hyperlink))
                return $"{StiLocalization.Get("PropertyMain", "Resource")}: {GetResourceNameFromHyperlink(hyperlink)}";

            if (IsVariableHyperlink(hyperlink))
                return $"{StiLocalization.Get("PropertyMain", "Variable")}: {GetVariableNameFromHyperlink(hyperlink)}";

            if (IsFileHyperlink(hyperlink))
                return $"{StiLocalization.Get("PropertyMain", "File")}: {GetFileNameFromHyperlink(hyperlink)}";

            if (IsHyperlink(hyperlink, DataColumnIdent))
                return $"{StiLocalization.Get("PropertyMain", "DataColumn")}: {GetDataColumnNameFromHyperlink(hyperlink)}";

            return hyperlink;
        }

        private static bool IsHyperlink(string hyperlink, string ident)
        {
            return hyperlink != null && hyperlink.Trim().StartsWith(ident, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Returns the part after the ident, or null when the hyperlink does not start with it.
        /// </summary>
        private static string GetName(string hyperlink, string ident)
        {
            return IsHyperlink(hyperlink, ident) ? hyperlink.Trim().Substring(ident.Length) : null;
        }
        #endregion

        #region Methods.DataColumn
        /// <summary>
        /// The column that the hyperlink names where it is the name of a column of a data source of the
        /// report ("Products.Url", or with the data column ident); null where it names none.
        /// </summary>
        public static string GetRealDataColumnFromHyperlink(StiReport report, string hyperlink)
        {
            if (report == null || string.IsNullOrWhiteSpace(hyperlink))
                return null;

            var name = (GetDataColumnNameFromHyperlink(hyperlink) ?? hyperlink).Trim();
            var index = name.IndexOf('.');
            if (index <= 0)
                return null;

            var dataSource = report.Dictionary.DataSources[name.Substring(0, index)];
            var column = dataSource?.Columns[name.Substring(index + 1)];

            return column == null ? null : $"{dataSource.Name}.{column.Name}";
        }

        /// <summary>
        /// The column of the report's dictionary that a name ("Products.Url") names; null where it names none.
        /// </summary>
        public static Dictionary.StiDataColumn GetDataColumn(StiReport report, string dataColumn)
        {
            return report == null ? null : Dictionary.StiDataColumn.GetDataColumnFromColumnName(report.Dictionary, dataColumn);
        }
        #endregion

        #region Methods.Content
        /// <summary>
        /// Returns the content of the hyperlink, or null when it names nothing or reading it fails.
        /// </summary>
        public static byte[] TryGetBytes(StiReport report, string hyperlink, bool firstPositionInDataSource, bool allowException)
        {
            try
            {
                return GetBytes(report, hyperlink, firstPositionInDataSource, allowException);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the content of the hyperlink; null for an empty hyperlink or a missing resource or
        /// variable. A failure to read a file or web address is thrown when allowException is set,
        /// else it gives null. firstPositionInDataSource is for data-column hyperlinks, which this
        /// class does not read.
        /// </summary>
        public static byte[] GetBytes(StiReport report, string hyperlink, bool firstPositionInDataSource, bool allowException)
        {
            if (string.IsNullOrWhiteSpace(hyperlink))
                return null;

            if (IsResourceHyperlink(hyperlink))
                return report?.Dictionary?.Resources[GetResourceNameFromHyperlink(hyperlink)]?.Content;

            if (IsVariableHyperlink(hyperlink))
                return ToBytes(GetVariableValue(report, GetVariableNameFromHyperlink(hyperlink)));

            try
            {
                var path = IsFileHyperlink(hyperlink) ? GetFileNameFromHyperlink(hyperlink) : hyperlink.Trim();

                if (path.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase) ||
                    path.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase))
                {
                    using (var client = new WebClient())
                    {
                        return client.DownloadData(path);
                    }
                }

                return File.ReadAllBytes(path);
            }
            catch
            {
                if (allowException) throw;
                return null;
            }
        }

        /// <summary>
        /// Returns the content of the hyperlink as text (UTF-8), or null when it has none.
        /// </summary>
        public static string GetString(StiReport report, string hyperlink)
        {
            var bytes = GetBytes(report, hyperlink, false, false);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// The value of a running report takes precedence over the value set in the dictionary.
        /// </summary>
        private static object GetVariableValue(StiReport report, string name)
        {
            if (report == null || string.IsNullOrEmpty(name))
                return null;

            return report[name] ?? report.Dictionary?.Variables[name]?.ValueObject;
        }

        private static byte[] ToBytes(object value)
        {
            switch (value)
            {
                case byte[] bytes:
                    return bytes;

                case Image image:
                    return StiImageConverter.ImageToBytes(image, true);

                case string str:
                    return Encoding.UTF8.GetBytes(str);

                default:
                    return null;
            }
        }
        #endregion
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Turns the expressions of a report into the form the designer's editors show and back: where the designer
    /// shows aliases, the columns (data source and column) and the variables are named by their aliases in the
    /// editors (packed) and by their names in the report (unpacked).
    /// </summary>
    public static class StiExpressionPacker
    {
        #region Methods
        /// <summary>
        /// Returns the expression as the editors show it. With <paramref name="adjustToReport"/> the text holds its
        /// expressions in braces, as the texts of a report do; else the whole text is one expression.
        /// </summary>
        public static string PackExpression(this string expression, IStiDesigner designer, bool adjustToReport = false)
        {
            if (designer == null || !designer.UseAliases) return expression;

            return Replace(expression, GetNames(designer.Report, true), adjustToReport);
        }

        /// <summary>
        /// Returns the expression that the editor shows (see PackExpression) as the report keeps it.
        /// </summary>
        public static string UnPackExpression(this string expression, IStiDesigner designer, bool adjustToReport = false)
        {
            if (designer == null || !designer.UseAliases) return expression;

            return Replace(expression, GetNames(designer.Report, false), adjustToReport);
        }

        /// <summary>
        /// Returns the expression as the editors show it, for the designer of the report of a designer control.
        /// </summary>
        public static string PackExpression(string expression, IStiDesignerBase designer, bool adjustToReport = false)
        {
            return PackExpression(expression, designer?.Report?.Designer, adjustToReport);
        }

        /// <summary>
        /// Returns the expression that the editor shows as the report keeps it, for the designer of the report of a
        /// designer control.
        /// </summary>
        public static string UnPackExpression(string expression, IStiDesignerBase designer, bool adjustToReport = false)
        {
            return UnPackExpression(expression, designer?.Report?.Designer, adjustToReport);
        }

        /// <summary>
        /// Returns the expression that the editor shows as the report keeps it, where the report's designer shows
        /// aliases.
        /// </summary>
        public static string UnPackExpression(string expression, StiReport report, bool adjustToReport)
        {
            return UnPackExpression(expression, report?.Designer, adjustToReport);
        }

        /// <summary>
        /// Returns the names of the report's columns and variables with their aliases (names to aliases when packing,
        /// aliases to names else), the longest first; items whose alias is their name are left out.
        /// </summary>
        private static List<KeyValuePair<string, string>> GetNames(StiReport report, bool pack)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            if (report == null) return pairs;

            foreach (StiDataSource dataSource in report.Dictionary.DataSources)
            {
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    Add(pairs, $"{dataSource.Name}.{column.Name}", $"{GetAlias(dataSource.Name, dataSource.Alias)}.{GetAlias(column.Name, column.Alias)}", pack);
                }
            }

            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                if (!variable.IsCategory)
                    Add(pairs, variable.Name, GetAlias(variable.Name, variable.Alias), pack);
            }

            return pairs.OrderByDescending(p => p.Key.Length).ToList();
        }

        private static void Add(List<KeyValuePair<string, string>> pairs, string name, string alias, bool pack)
        {
            if (name == alias) return;

            pairs.Add(pack ? new KeyValuePair<string, string>(name, alias) : new KeyValuePair<string, string>(alias, name));
        }

        private static string GetAlias(string name, string alias)
        {
            return string.IsNullOrEmpty(alias) ? name : alias;
        }

        /// <summary>
        /// Replaces each of the names standing whole (not within a longer name) in the expressions of the text.
        /// </summary>
        private static string Replace(string text, List<KeyValuePair<string, string>> pairs, bool adjustToReport)
        {
            if (string.IsNullOrEmpty(text) || pairs.Count == 0) return text;

            var sb = new StringBuilder();
            var inExpression = !adjustToReport;
            var index = 0;
            while (index < text.Length)
            {
                var ch = text[index];
                if (adjustToReport && ch == '{') inExpression = true;
                if (adjustToReport && ch == '}') inExpression = false;

                if (inExpression && (index == 0 || !IsNamePart(text[index - 1])))
                {
                    var pair = pairs.FirstOrDefault(p => string.CompareOrdinal(text, index, p.Key, 0, p.Key.Length) == 0 &&
                        (index + p.Key.Length == text.Length || !IsNamePart(text[index + p.Key.Length])));

                    if (pair.Key != null)
                    {
                        sb.Append(pair.Value);
                        index += pair.Key.Length;
                        continue;
                    }
                }

                sb.Append(ch);
                index++;
            }
            return sb.ToString();
        }

        private static bool IsNamePart(char ch)
        {
            return char.IsLetterOrDigit(ch) || ch == '_' || ch == '.';
        }
        #endregion
    }
}

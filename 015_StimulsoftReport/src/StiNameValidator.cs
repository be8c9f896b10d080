using System.CodeDom.Compiler;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Stimulsoft.Report.CodeDom;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Makes names of report objects usable as names in the code of the report (the members of the
    /// compiled report class and the paths of expressions).
    /// </summary>
    public static class StiNameValidator
    {
        #region Methods
        /// <summary>
        /// Returns the name as an identifier: each character that is not a letter, a digit or '_'
        /// becomes '_', and a name that starts with a digit gets a leading '_'. A keyword of C# gets a
        /// leading '_' too.
        /// </summary>
        public static string CorrectName(string name)
        {
            return CorrectName(name, null, true);
        }

        public static string CorrectName(string name, bool checkKeywords)
        {
            return CorrectName(name, null, checkKeywords);
        }

        /// <summary>
        /// Returns the name as an identifier of the report's script language (keywords get a leading '_').
        /// </summary>
        public static string CorrectName(string name, StiReport report)
        {
            return CorrectName(name, report, true);
        }

        /// <summary>
        /// Returns the name as an identifier; with checkKeywords, a keyword of the report's script
        /// language (C# when no report is given) gets a leading '_'.
        /// </summary>
        public static string CorrectName(string name, StiReport report, bool checkKeywords)
        {
            if (string.IsNullOrEmpty(name)) return name;

            var result = StiCodeDomSerializator.ReplaceSymbols(name);

            if (checkKeywords)
            {
                using (var provider = report != null && report.ScriptLanguage == StiReportLanguageType.VB
                    ? (CodeDomProvider)new VBCodeProvider()
                    : new CSharpCodeProvider())
                {
                    if (!provider.IsValidIdentifier(result))
                        result = "_" + result;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the dotted name of a business object (the names of its parents and its own) with each name made an
        /// identifier; with checkKeywords a keyword gets a leading '_'.
        /// </summary>
        public static string CorrectBusinessObjectName(string name)
        {
            return CorrectBusinessObjectName(name, true);
        }

        public static string CorrectBusinessObjectName(string name, bool checkKeywords)
        {
            if (string.IsNullOrEmpty(name)) return name;

            var parts = name.Split('.');
            for (int index = 0; index < parts.Length; index++)
                parts[index] = CorrectName(parts[index], checkKeywords);
            return string.Join(".", parts);
        }
        #endregion
    }
}

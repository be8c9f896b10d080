using System;
using System.Text.RegularExpressions;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Edits of names in the code of a script: the designers rename the report's class in its
    /// script when the report's name changes.
    /// </summary>
    public static class StiLexer
    {
        #region Methods
        /// <summary>
        /// Replaces each whole name oldName that follows the word prefix (as "class Report1" or
        /// "public Report1(") with newName; the space between them is kept.
        /// </summary>
        public static string ReplaceWithPrefix(string script, string prefix, string oldName, string newName)
        {
            if (string.IsNullOrEmpty(script))
                return script;

            var pattern = $@"\b{Regex.Escape(prefix)}(\s+){Regex.Escape(oldName)}\b";
            return Regex.Replace(script, pattern, match => prefix + match.Groups[1].Value + newName);
        }
        #endregion
    }
}

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Reads the name and the alias of a dictionary item from the text that the dictionary shows for it and the user
    /// edits: "Name [Alias]", or the name alone when the alias is the same.
    /// </summary>
    public static class StiNameAliasParser
    {
        #region Methods
        /// <summary>
        /// Returns the name: the text before the alias in brackets, or the whole text.
        /// </summary>
        public static string GetNameFromText(string text)
        {
            if (text == null) return null;

            var index = GetAliasStart(text);
            return (index == -1 ? text : text.Substring(0, index)).Trim();
        }

        /// <summary>
        /// Returns the alias: the text in the closing brackets, or the whole text when it has none.
        /// </summary>
        public static string GetAliasFromText(string text)
        {
            if (text == null) return null;

            var index = GetAliasStart(text);
            return index == -1 ? text.Trim() : text.Substring(index + 1, text.TrimEnd().Length - index - 2).Trim();
        }

        private static int GetAliasStart(string text)
        {
            return text.TrimEnd().EndsWith("]") ? text.LastIndexOf('[') : -1;
        }
        #endregion
    }
}

namespace Stimulsoft.Base
{
    /// <summary>
    /// Makes tooltip texts from menu and button captions.
    /// </summary>
    public static class StiHint
    {
        #region Methods
        /// <summary>
        /// Returns the caption without its access-key marks ("&amp;") and without the trailing dots
        /// that mark a command opening a dialog.
        /// </summary>
        public static string CreateHint(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;

            text = text.Replace("&&", "\u0001").Replace("&", string.Empty).Replace("\u0001", "&").Trim();

            if (text.EndsWith("..."))
                text = text.Substring(0, text.Length - 3).TrimEnd();
            else if (text.EndsWith("\u2026"))
                text = text.Substring(0, text.Length - 1).TrimEnd();

            return text;
        }
        #endregion
    }
}

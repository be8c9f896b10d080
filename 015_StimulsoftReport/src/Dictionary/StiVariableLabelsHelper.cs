namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The label of an item of a variable can hold several labels (the columns of the drop-down list of
    /// its input), joined by LabelsSeparator.
    /// </summary>
    public static class StiVariableLabelsHelper
    {
        #region Consts
        public const string LabelsSeparator = "<|>";
        #endregion

        #region Methods
        /// <summary>
        /// Returns the first of the labels of the text (the whole text when it holds one label).
        /// </summary>
        public static string GetFirstLabel(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            var index = text.IndexOf(LabelsSeparator, System.StringComparison.Ordinal);
            return index < 0 ? text : text.Substring(0, index);
        }

        /// <summary>
        /// Joins the labels into the label of one item.
        /// </summary>
        public static string JoinLabels(System.Collections.Generic.IEnumerable<string> labels)
        {
            return string.Join(LabelsSeparator, labels);
        }

        /// <summary>
        /// Returns the labels of the label of one item (none for an empty text).
        /// </summary>
        public static string[] SplitLabels(string text)
        {
            return string.IsNullOrEmpty(text) ? new string[0] : text.Split(new[] { LabelsSeparator }, System.StringSplitOptions.None);
        }

        public static string[] GetLabels(string text)
        {
            return SplitLabels(text);
        }

        public static int GetLabelsCount(string text)
        {
            return SplitLabels(text).Length;
        }
        #endregion
    }
}

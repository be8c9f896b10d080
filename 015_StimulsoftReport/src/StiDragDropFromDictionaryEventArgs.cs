#region Using directives
using System;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Carries the text (the expression) and the label of an item dropped from the dictionary;
    /// handlers may change them or cancel the drop.
    /// </summary>
    public class StiDragDropFromDictionaryEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text that the dropped component gets.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the text of the label that is dropped with the item.
        /// </summary>
        public string TextLabel { get; set; }

        /// <summary>
        /// Gets or sets a value which cancels the drop.
        /// </summary>
        public bool Cancel { get; set; }
        #endregion

        #region this
        public StiDragDropFromDictionaryEventArgs(string text, string textLabel, bool cancel)
        {
            this.Text = text;
            this.TextLabel = textLabel;
            this.Cancel = cancel;
        }
        #endregion
    }
}

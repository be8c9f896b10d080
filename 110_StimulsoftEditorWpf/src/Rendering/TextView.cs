using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Editor.Wpf.Document;

namespace Stimulsoft.Editor.Wpf.Rendering
{
    /// <summary>
    /// Where the editor's lines stand on screen: its scroll offset and the top of each line in the text's own
    /// coordinates (0 at the top of the first line), read from the text box's layout.
    /// </summary>
    public sealed class TextView
    {
        #region Fields
        private readonly TextBox box;
        private readonly TextDocument document;
        #endregion

        #region Properties
        public Vector ScrollOffset => new Vector(box.HorizontalOffset, box.VerticalOffset);

        /// <summary>
        /// The height of a line in the editor's font, where the layout gives none.
        /// </summary>
        public double DefaultLineHeight => box.FontFamily.LineSpacing * box.FontSize;
        #endregion

        #region Events
        public event EventHandler ScrollOffsetChanged;

        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.VerticalChange != 0 || e.HorizontalChange != 0)
                ScrollOffsetChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the top of the line of the number (counted from 1).
        /// </summary>
        public double GetVisualTopByDocumentLine(int lineNumber)
        {
            DocumentLine line = document.GetLineByNumber(lineNumber);
            Rect origin = box.GetRectFromCharacterIndex(0);
            Rect rect = box.GetRectFromCharacterIndex(line.Offset);
            if (origin.IsEmpty || rect.IsEmpty)
                return (lineNumber - 1) * DefaultLineHeight;

            return rect.Top - origin.Top;
        }

        /// <summary>
        /// Returns the line that stands at the top (in the text's coordinates).
        /// </summary>
        public DocumentLine GetDocumentLineByVisualTop(double visualTop)
        {
            Rect origin = box.GetRectFromCharacterIndex(0);
            if (!origin.IsEmpty)
            {
                int index = box.GetCharacterIndexFromPoint(new Point(origin.Left, origin.Top + visualTop), true);
                if (index >= 0)
                    return document.GetLineByOffset(Math.Min(index, document.TextLength));
            }

            int number = (int)(visualTop / DefaultLineHeight) + 1;
            return document.GetLineByNumber(Math.Max(1, Math.Min(document.LineCount, number)));
        }
        #endregion

        internal TextView(TextBox box, TextDocument document)
        {
            this.box = box;
            this.document = document;
            box.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(OnScrollChanged));
        }
    }
}

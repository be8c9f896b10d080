using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Stimulsoft.Editor.Wpf.Controls
{
    /// <summary>
    /// The line numbers at the left of an editor, drawn over its left padding beside the first visual line of each
    /// document line that is in view.
    /// </summary>
    public sealed class LineNumberMargin : Adorner
    {
        #region Consts
        public const double MarginWidth = 36;
        #endregion

        #region Fields
        private readonly TextEditor editor;
        #endregion

        protected override void OnRender(DrawingContext drawingContext)
        {
            int first = editor.GetFirstVisibleLineIndex();
            int last = editor.GetLastVisibleLineIndex();
            if (first < 0 || last < 0) return;

            string text = editor.Text ?? string.Empty;
            var typeface = new Typeface(editor.FontFamily, editor.FontStyle, editor.FontWeight, editor.FontStretch);
            double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;

            for (int visualLine = first; visualLine <= last; visualLine++)
            {
                int offset = editor.GetCharacterIndexFromLineIndex(visualLine);
                if (offset < 0) continue;
                // A wrapped line's continuation gets no number.
                if (offset > 0 && text[offset - 1] != '\n' && text[offset - 1] != '\r') continue;

                Rect rect = editor.GetRectFromCharacterIndex(offset);
                if (rect.IsEmpty) continue;

                int number = editor.Document.GetLineByOffset(offset).LineNumber;
                var formatted = new FormattedText(number.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentUICulture,
                    FlowDirection.LeftToRight, typeface, editor.FontSize, Brushes.Gray, pixelsPerDip);
                drawingContext.DrawText(formatted, new Point(MarginWidth - 6 - formatted.Width, rect.Top));
            }
        }

        public LineNumberMargin(TextEditor editor) : base(editor)
        {
            this.editor = editor;
            this.IsHitTestVisible = false;
            editor.TextChanged += (sender, e) => InvalidateVisual();
            editor.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler((sender, e) => InvalidateVisual()));
        }
    }
}

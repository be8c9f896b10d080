/*
 * Gives caret position and insert-at-caret over the owner's document, with Position using X for
 * the column and Y for the line. FormatText does nothing.
 */
namespace Stimulsoft.Report.Design.Intellisense
{
    public sealed class StiSourceCompat
    {
        private StiSyntaxCodeTextBox owner;

        public System.Drawing.Point Position
        {
            get
            {
                var doc = this.owner.Document;
                return new System.Drawing.Point(doc.CaretColumn, doc.CaretLine);
            }
        }

        public void FormatText()
        {
        }

        public void Insert(string text)
        {
            if (text == null) return;
            var doc = this.owner.Document;
            doc.InsertText(doc.CaretLine, doc.CaretColumn, text);
        }

        internal StiSourceCompat(StiSyntaxCodeTextBox owner)
        {
            this.owner = owner;
        }
    }
}

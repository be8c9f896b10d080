using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// The base of the designer's lists of items (series, strips, parameters, export settings):
    /// a list box whose items its subclasses draw themselves.
    /// </summary>
    public class StiItemListBox : ListBox
    {
        /// <summary>
        /// Whether the list shows its vertical scroll bar (the items are drawn narrower then).
        /// </summary>
        public bool IsVerticalScrollBarVisible => Components.StiListBoxPainter.IsVerticalScrollbarVisible(this);

        public StiItemListBox()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.BorderStyle = BorderStyle.None;
            this.IntegralHeight = false;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}

using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Components;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// The base of the designer's lists of items (series, strips, parameters, export settings):
    /// a list box whose items its subclasses draw themselves.
    /// </summary>
    public class StiItemListBox : ListBox
    {
        public StiItemListBox()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.BorderStyle = BorderStyle.None;
            this.IntegralHeight = false;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Whether the list shows its vertical scroll bar (the lists leave its width free of their close buttons).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsVerticalScrollBarVisible => StiListBoxPainter.IsVerticalScrollbarVisible(this);

        /// <summary>
        /// The index of the item under the point; -1 where no item stands there (IndexFromPoint gives the nearest item,
        /// also below the last one).
        /// </summary>
        protected int IndexFromPointV2(System.Drawing.Point point)
        {
            var index = IndexFromPoint(point);
            return index >= 0 && index < Items.Count && GetItemRectangle(index).Contains(point) ? index : -1;
        }
    }
}

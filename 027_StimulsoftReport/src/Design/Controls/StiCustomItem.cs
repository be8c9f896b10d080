/*
 * A button item that paints only its checked and mouse-over highlights when shown on a menu or
 * gallery, and falls back to the normal button painting elsewhere. In that special path, the
 * checked background is drawn only when the factory returns an Office 2003 painter. Invalidation
 * repaints only the item's own display rectangle on its container control.
 */
using Stimulsoft.Controls.Win.DotNetBar;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Controls
{
    public class StiCustomItem : StiButtonItemX
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsOnGallery { get; set; }
        #endregion

        #region Methods override
        protected override void Invalidate()
        {
            // Does nothing when the container is not a WinForms control.
            var control = this.ContainerControl as Control;
            if (control != null)
                control.Invalidate(DisplayRectangle);
        }

        public override void Paint(ItemPaintArgs e)
        {
            if (e.IsOnMenu || this.IsOnGallery)
                PaintItem(e);
            else
                base.Paint(e);
        }
        #endregion

        #region PaintItem
        private void PaintItem(ItemPaintArgs e)
        {
            // Asks the factory for the painter that matches this item's style, so the highlights
            // match the other buttons.
            var painter = (ButtonItemPainter)PainterFactory.CreateButtonPainter(this);

            var rectangleMO = painter.GetMouseOverRectangle(this, e, null);

            // A checked background is painted only by the Office 2003 painter; with other painters
            // a checked item shows no check background here.
            if (this.Checked)
            {
                if (painter is Office2003ButtonItemPainter office2003Painter)
                    office2003Painter.PaintButtonCheckBackground(this, e, rectangleMO);
            }

            if (this.IsMouseOver)
                painter.PaintButtonMouseOver(this, e, null, rectangleMO);
        }
        #endregion
    }
}

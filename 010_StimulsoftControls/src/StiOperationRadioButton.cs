/*
 * The radio-button counterpart of the square operation buttons. It reuses StiRadioButton's colours
 * and paint helpers but replaces its painting with a button layout: background, border and one
 * content item. It also keeps the height equal to the width.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiOperationRadioButton : StiRadioButton
    {
        #region Fields
        private bool aspectRatioOfSize = true;
        #endregion

        #region Properties
        [Category(StiPropertyCategories.Stimulsoft)]
        [DefaultValue(true)]
        public virtual bool AspectRatioOfSize
        {
            get
            {
                return aspectRatioOfSize;
            }
            set
            {
                if (aspectRatioOfSize != value)
                {
                    aspectRatioOfSize = value;
                    if (Width != Height)
                        Height = Width;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool FixedHeight
        {
            get
            {
                return false;
            }
            set
            {

            }
        }
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            // This override does not check IsSystem or Appearance. PaintText still places text
            // through GetTextRect, which reserves the check area when Appearance is Normal.
            base.OnPaintBackground(e);
            var g = e.Graphics;

            PaintBackground(g);
            PaintBorder(g);

            if (Image != null)
            {
                PaintImage(g);
            }
            else if (!string.IsNullOrWhiteSpace(Text))
            {
                PaintText(g);
            }
            else
            {
                PaintDownArrow(g);
            }
        }

        protected override void SetBoundsCore(
            int x,
            int y,
            int width,
            int height,
            BoundsSpecified specified)
        {
            // Copies the incoming width into the height before the base sizing rules run, e.g.
            // 30×18 becomes 30×30.
            if (AspectRatioOfSize)
                height = width;

            base.SetBoundsCore(
                x,
                y,
                width,
                height,
                specified);
        }
        #endregion

        #region PaintMethods
        private void PaintDownArrow(Graphics g)
        {
            StiButtonHelper.DrawDownArrow(g, ClientRectangle, Enabled, false);
        }
        #endregion
    }
}

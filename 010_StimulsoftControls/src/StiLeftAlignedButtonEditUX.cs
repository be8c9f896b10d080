/*
 * Button-edit variant that puts its button at the left edge and its content area to the right of
 * it. The overrides replace the button's painting and the two rectangles the base uses for layout.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;


namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiLeftAlignedButtonEditUX : StiButtonEditUX
    {
        #region Methods
        protected override void PaintButton(Graphics g, Rectangle buttonRect, Image bitmap, StiButtonIconKind buttonIcon, bool isMouseOverButton, bool isButtonPressed)
        {
            var buttonBackground = GetButtonBackground(isMouseOverButton, isButtonPressed);
            StiDrawing.FillRectangle(g, buttonBackground, buttonRect);

            if (bitmap != null)
            {
                // Centres the image in the button; a 20×20 button with a 16×16 image places the
                // image 2 pixels in from each edge.
                var imageRect = new Rectangle(buttonRect.X + (buttonRect.Width - bitmap.Width) / 2, buttonRect.Y + (buttonRect.Height - bitmap.Height) / 2, bitmap.Width, bitmap.Height);

                if (Enabled)
                    g.DrawImage(bitmap, imageRect);
                else
                    StiControlPaint.DrawImageDisabled(g, bitmap, imageRect);
            }
        }

        public override Rectangle GetButtonRect()
        {
            return new Rectangle(1, 1, DropDownButtonWidth, Height - 1);
        }

        protected override Rectangle GetContentRect()
        {
            // Content starts 2 pixels past the button. With Width 100 and DropDownButtonWidth 20,
            // it starts at x 22 and is 76 wide, ending at 98.
            return new Rectangle(DropDownButtonWidth + 2, StiScaleUI.I2, Width - DropDownButtonWidth - 4, Height - 4);
        }
        #endregion
    }
}

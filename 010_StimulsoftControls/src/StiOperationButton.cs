/*
 * A square operation button built on StiButton. While AspectRatioOfSize is on, SetBoundsCore
 * copies the width into the height. OnPaint draws the background and border, then exactly one kind
 * of content: the image, otherwise non-blank text, otherwise a down arrow.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiOperationButton : StiButton, IStiVisualThemeControl
    {
        #region Fields
        private bool aspectRatioOfSize = true;
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the inherited background pass runs, not the base OnPaint, so the Paint calls
            // below draw everything else.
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
            // The requested height is discarded while the flag is on. For example, SetBounds(0, 0,
            // 40, 20) yields a 40×40 button.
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
                // Toggling the flag in either direction squares a non-square control. The Height
                // assignment then passes through SetBoundsCore again.
                if (aspectRatioOfSize != value)
                {
                    aspectRatioOfSize = value;
                    if (Width != Height)
                        Height = Width;
                }
            }
        }
        #endregion
    }
}

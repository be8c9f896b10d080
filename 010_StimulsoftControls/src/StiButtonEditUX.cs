/*
 * Provides a concrete button editor whose button picture can come from an Icon or an Image and
 * which, by default, pins the control to a single scaled height.
 */
#region Using directives
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
#endregion Using directives

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    [ToolboxBitmap(typeof(StiButtonEditUX), "Toolbox.StiButtonEdit.bmp")]
    public class StiButtonEditUX : StiButtonEditBaseUX
    {
        #region Properties
        [Category("Behavior")]
        [DefaultValue(null)]
        public Icon ButtonIcon
        {
            get
            {
                return buttonIcon;
            }
            set
            {
                // ButtonIcon and Image both write ButtonBitmap, so whichever was set last decides
                // the picture; an Icon is converted to a new bitmap on every set.
                this.buttonIcon = value;
                if (value == null)
                    this.ButtonBitmap = null;
                else
                    this.ButtonBitmap = this.buttonIcon.ToBitmap();
                this.Invalidate();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FixedHeight { get; set; } = true;

        [DefaultValue(null)]
        [Category("Appearance")]
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                if (Image != value)
                {
                    image = value;
                    // Bitmaps pass through MakeImageBackgroundAlphaZero before use; other Image
                    // types are used as given.
                    if ((image != null) && (image is Bitmap))
                        StiImageUtils.MakeImageBackgroundAlphaZero(image as Bitmap);
                    ButtonBitmap = image;
                    Invalidate();
                }
            }
        }
        #endregion
        
        #region Methods
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // While FixedHeight is true, any requested height is replaced by StiScaleUI.I(21),
            // whatever BoundsSpecified says.
            if (FixedHeight)
                height = StiScaleUI.I(21);

            base.SetBoundsCore(x, y, width, height, specified);
        }
        #endregion
        
        #region Fields
        private Icon buttonIcon = null;
        private Image image = null;
        #endregion
    }
}

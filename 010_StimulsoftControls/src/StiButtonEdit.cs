using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Editor with a button that shows an icon or an image; a click on the button raises
    /// ButtonClick.
    /// </summary>
    [ToolboxItem(false)]
    public class StiButtonEdit : StiButtonEditBase
    {
        #region Properties
        private Icon buttonIcon;
        [Category("Stimulsoft")]
        [DefaultValue(null)]
        public Icon ButtonIcon
        {
            get
            {
                return this.buttonIcon;
            }
            set
            {
                // Whichever of ButtonIcon and Image was set last decides the button image.
                this.buttonIcon = value;
                this.ButtonBitmap = value?.ToBitmap();
                this.Invalidate();
            }
        }

        private Image image;
        [DefaultValue(null)]
        [Category("Stimulsoft")]
        public Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                if (this.image == value) return;

                this.image = value;
                if (this.image is Bitmap)
                    StiImageUtils.MakeImageBackgroundAlphaZero(this.image as Bitmap);

                this.ButtonBitmap = this.image;
                this.Invalidate();
            }
        }
        #endregion
    }
}

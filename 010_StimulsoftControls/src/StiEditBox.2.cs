/*
 * Adds a button image and a height lock to the edit box base. ButtonIcon and Image both end up in
 * ButtonBitmap: the icon is converted to a bitmap, and a bitmap image is first passed through
 * StiImageUtils.MakeImageBackgroundAlphaZero. While FixedHeight is true, SetBoundsCore replaces
 * every requested height with the standard box height.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Represents the base control with edit box
    /// </summary>
	[ToolboxItem(false)]
	public class StiEditBox : StiEditBoxBase
    {
        #region Fields
        private System.Drawing.Icon buttonIcon = null;
        private System.Drawing.Image image = null;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets an icon for an item's button.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(null)]
        public Icon ButtonIcon
        {
            get
            {
                return buttonIcon;
            }
            set
            {
                buttonIcon = value;

                // Clearing the icon also clears ButtonBitmap, so setting ButtonIcon to null
                // removes any image set through Image as well.
                if (value == null)
                    ButtonBitmap = null;
                else 
                    ButtonBitmap = buttonIcon.ToBitmap();

                Invalidate();
            }
        }


        /// <summary>
        /// Gets or sets dropped down button image. 
        /// </summary>
        [DefaultValue(null)]
        [Category("Stimulsoft")]
        public System.Drawing.Image Image
        {
            get
            {
                return image;
            }
            set
            {
                // Skipped when the same image is set again, so the alpha processing runs once per
                // new image.
                if (Image != value)
                {
                    image = value;

                    if (image is Bitmap)
                        StiImageUtils.MakeImageBackgroundAlphaZero(image as Bitmap);

                    ButtonBitmap = image;

                    Invalidate();
                }
            }
        }


        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool FullAreaMouseOver { get; set; } = false;

        /// <summary>
        /// FullAreaMouseOver, off by default, decides whether hovering highlights the background.
        /// </summary>
        public override bool AllowMouseOverBackground => FullAreaMouseOver;
        #endregion

        #region Methods
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Example: a requested height of 60 becomes StiUX.DefaultBoxHeight, while x, y and
            // width pass through unchanged.
            if (this.FixedHeight)
            {
                height = StiUX.DefaultBoxHeight;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }
        #endregion

        #region Properties
        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool FixedHeight { get; set; } = true;
        #endregion

        #region Ctor
        /// <summary>
        /// Creats a new item of the class StiEditBox
        /// </summary>
        public StiEditBox()
        {

        }

        #endregion
    }
}

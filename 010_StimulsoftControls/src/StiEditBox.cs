/*
 * Turns the button editor into a concrete control that takes its button picture from an Icon or an
 * Image and, by default, locks its height. Both picture properties feed ButtonBitmap. Because
 * StiEditBoxBase draws ButtonBitmap only when it is a Bitmap, any other Image falls back to the
 * built-in button icon.
 */
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    #region StiEditBox
    /// <summary>
    /// Button StiEditBox.
    /// </summary>
    [ToolboxItem(false)]
    public class StiEditBox : StiEditBoxBase
    {
        #region Members
        private Icon buttonIcon;
        #endregion

        #region Properties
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
                this.buttonIcon = value;
                // A null icon clears ButtonBitmap, so the button goes back to drawing
                // ButtonIconKind.
                if (value == null)
                {
                    this.ButtonBitmap = null;
                }
                else
                {
                    this.ButtonBitmap = this.buttonIcon.ToBitmap();
                }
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
                if (this.Image != value)
                {
                    this.image = value;
                    // Only Bitmap images pass through MakeImageBackgroundAlphaZero before being
                    // used as the button picture.
                    if (this.image is Bitmap)
                    {
                        StiImageUtils.MakeImageBackgroundAlphaZero(this.image as Bitmap);
                    }
                    this.ButtonBitmap = this.image;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the images is displayed only when the mouse pointer is over the images associated with a button.
        /// </summary>
        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool FullAreaMouseOver { get; set; } = false;

        public override bool AllowMouseOverBackground
        {
            get
            {
                // The mouse-over background is allowed only when FullAreaMouseOver is set.
                return this.FullAreaMouseOver;
            }
        }
        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool FixedHeight { get; set; } = true;
        #endregion

        #region Methods

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (this.FixedHeight)
            {
                // While FixedHeight is on, every bounds change forces the height to
                // DefaultBoxHeight, so a requested height of 40 is ignored.
                height = StiUX.DefaultBoxHeight;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Creates new button editor.
        /// </summary>
        public StiEditBox() : base()
        {
        }
        #endregion
    }
    #endregion
}

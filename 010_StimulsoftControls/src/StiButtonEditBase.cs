using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Editor with a button at its right edge, in the older form of the editors: Flat chooses a
    /// single-line border (true) or a sunken one (false), ButtonWidth sets the width of the button.
    /// </summary>
    [ToolboxItem(false)]
    public class StiButtonEditBase : StiEditBoxBase
    {
        #region Properties
        private bool flat = true;
        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool Flat
        {
            get
            {
                return this.flat;
            }
            set
            {
                this.flat = value;
                this.BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.Fixed3D;
                this.Invalidate();
            }
        }

        private int buttonWidth;
        /// <summary>
        /// Gets or sets the width of the button; 0 keeps the width of the drop-down buttons.
        /// </summary>
        [DefaultValue(0)]
        [Category("Stimulsoft")]
        public int ButtonWidth
        {
            get
            {
                return this.buttonWidth;
            }
            set
            {
                this.buttonWidth = value;
                this.PerformLayout();
                this.Invalidate();
            }
        }
        #endregion

        #region Methods
        public override Rectangle GetButtonRect()
        {
            var rect = base.GetButtonRect();
            if (this.buttonWidth <= 0) return rect;

            return new Rectangle(this.Width - 1 - this.buttonWidth, rect.Y, this.buttonWidth, rect.Height);
        }
        #endregion
    }
}

/*
 * Wraps a masked text input (the Input member from the base class) so that selection, alignment,
 * tab handling, mask, multiline and password-character settings pass straight through to it, and
 * optionally locks the control's height. Each property reads and writes Input directly, so this
 * control keeps no copy of these values.
 */
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiMaskedTextBox : StiMaskedEditBase
    {
        #region Methods
        /// <summary>
        /// Selects all text in Input; focus is not changed here.
        /// </summary>
        public void SelectAll()
        {
            this.Input.SelectAll();
        }

        /// <summary>
        /// When FixedHeight is true, any requested height is replaced by StiUX.DefaultBoxHeight
        /// before layout, so designers and docking cannot stretch the box vertically; position and
        /// width pass through unchanged.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (this.FixedHeight)
            {
                height = StiUX.DefaultBoxHeight;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedText
        {
            get
            {
                return this.Input.SelectedText;
            }
            set
            {
                this.Input.SelectedText = value;
            }
        }

        [DefaultValue(HorizontalAlignment.Left)]
        [Category("Stimulsoft")]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return this.Input.TextAlign;
            }
            set
            {
                this.Input.TextAlign = value;
            }
        }

        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool AcceptsTab
        {
            get
            {
                return this.Input.AcceptsTab;
            }
            set
            {
                this.Input.AcceptsTab = value;
            }
        }

        [DefaultValue("")]
        [Category("Stimulsoft")]
        public string Mask
        {
            get
            {
                return this.Input.Mask;
            }
            set
            {
                this.Input.Mask = value;
            }
        }

        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool Multiline
        {
            get
            {
                return this.Input.Multiline;
            }
            set
            {
                this.Input.Multiline = value;
            }
        }

        [DefaultValue('\0')]
        [Category("Stimulsoft")]
        public char PasswordChar
        {
            get
            {
                return this.Input.PasswordChar;
            }
            set
            {
                this.Input.PasswordChar = value;
            }
        }

        /// <summary>
        /// Defaults to true, so a new instance ignores height requests until this is cleared; the
        /// setter does not re-run layout, so a change takes effect on the next bounds change.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool FixedHeight { get; set; } = true;
        #endregion

    }
}

/*
 * Concrete masked text box built on StiMaskedEditBaseUX; its extra properties forward straight to
 * the inner MaskedTextBox, so their values live there, not in this control. By default it also
 * holds its height at a scaled 21 pixels, whatever size a caller or layout requests.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    [ToolboxBitmap(typeof(StiTextBoxUX), "Toolbox.StiTextBox.bmp")]
    public class StiMaskedTextBoxUX : StiMaskedEditBaseUX
    {
        #region Methods
        public void SelectAll()
        {
            this.TextBox.SelectAll();
        }

        /// <summary>
        /// Runs for every bounds change, so while FixedHeight is true a requested height such as 40
        /// becomes StiScaleUI.I(21) before the base applies it. Width and position pass through.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (FixedHeight) height = StiScaleUI.I(21);
            base.SetBoundsCore(x, y, width, height, specified);
        }
        #endregion

        #region Properties.Base
        /// <summary>
        /// Same forwarding as the base SelectionText; both read and write the inner box's
        /// selection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedText
        {
            set
            {
                this.TextBox.SelectedText = value;
            }
            get
            {
                return this.TextBox.SelectedText;
            }
        }

        [Category("Appearance")]
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlign
        {
            set
            {
                this.TextBox.TextAlign = value;
            }
            get
            {
                return this.TextBox.TextAlign;
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool AcceptsTab
        {
            set
            {
                this.TextBox.AcceptsTab = value;
            }
            get
            {
                return this.TextBox.AcceptsTab;
            }
        }

        /// <summary>
        /// The mask is stored only in the inner MaskedTextBox, which applies it to the text being
        /// edited.
        /// </summary>
        [DefaultValue("")]
        public string Mask
        {
            set
            {
                this.TextBox.Mask = value;
            }
            get
            {
                return this.TextBox.Mask;
            }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool WordWrap
        {
            set
            {
                this.TextBox.WordWrap = value;
            }
            get
            {
                return this.TextBox.WordWrap;
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool Multiline
        {
            set
            {
                this.TextBox.Multiline = value;
            }
            get
            {
                return this.TextBox.Multiline;
            }
        }

        [Category("CatBehavior")]
        [DefaultValue('\0')]
        public char PasswordChar
        {
            set
            {
                this.TextBox.PasswordChar = value;
            }
            get
            {
                return this.TextBox.PasswordChar;
            }
        }

        /// <summary>
        /// Hidden from the designer and not serialized, so it can be changed only from code. A
        /// change takes effect at the next bounds change, not immediately.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FixedHeight { get; set; } = true;
        #endregion
    }
}

/*
 * A text box control that exposes the inner TextBox of its base class through forwarding
 * properties and adds multiline layout. SetBoundsCore holds single-line boxes at a fixed height,
 * while multiline boxes take any height and the inner TextBox fills the content area with a small
 * inset. Changing Multiline repositions the inner box at once.
 */
using Stimulsoft.Base;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    [ToolboxBitmap(typeof(StiTextBoxUX), "Toolbox.StiTextBox.bmp")]
    public class StiTextBoxUX : StiEditBaseUX
    {
        #region Methods
        public void SelectAll()
        {
            TextBox.SelectAll();
        }
        #endregion

        #region Events override
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Only multiline boxes keep the requested height. Single-line boxes are forced to
            // StiScaleUI.I(21).
            if (!Multiline) height = StiScaleUI.I(21);
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void SetPosTextBox()
        {
            // Any exception during layout is swallowed, and the inner box stays unchanged.
            try
            {
                if (Multiline)
                {
                    // The inner box moves in by StiScaleUI.I1 from the top-left of the content
                    // area and is StiScaleUI.I2 smaller in both width and height.
                    var rect = GetContentRect();

                    TextBox.Left = rect.Left + StiScaleUI.I1;
                    TextBox.Top = rect.Top + StiScaleUI.I1;

                    TextBox.Width = rect.Width - StiScaleUI.I2;
                    TextBox.Height = rect.Height - StiScaleUI.I2;
                }
                else
                {
                    base.SetPosTextBox();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedText
        {
            get
            {
                return TextBox.SelectedText;
            }
            set
            {
                TextBox.SelectedText = value;
            }
        }

        [DefaultValue(HorizontalAlignment.Left)]
        [Category("Appearance")]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return TextBox.TextAlign;
            }
            set
            {
                TextBox.TextAlign = value;
            }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        public bool AcceptsTab
        {
            get
            {
                return TextBox.AcceptsTab;
            }
            set
            {
                TextBox.AcceptsTab = value;
            }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        public bool AcceptsReturn
        {
            get
            {
                return TextBox.AcceptsReturn;
            }
            set
            {
                TextBox.AcceptsReturn = value;
            }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        public bool WordWrap
        {
            get
            {
                return TextBox.WordWrap;
            }
            set
            {
                TextBox.WordWrap = value;
            }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        public bool Multiline
        {
            get
            {
                return TextBox.Multiline;
            }
            set
            {
                TextBox.Multiline = value;
                // Layout depends on Multiline, so it is redone right after the flag changes.
                SetPosTextBox();
            }
        }

        [DefaultValue(ScrollBars.None)]
        [Category("Behavior")]
        public ScrollBars ScrollBars
        {
            get
            {
                return TextBox.ScrollBars;
            }
            set
            {
                TextBox.ScrollBars = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [Browsable(false)]
        public string[] Lines
		{
			get
            {
                return TextBox.Lines;
            }
			set
            {
				// Hidden from the property grid and not serialized by the designer.
				TextBox.Lines = value;
			}
		}

        [DefaultValue('\0')]
        [Category("CatBehavior")]
        public char PasswordChar
		{
			get
            {
                return TextBox.PasswordChar;
            }
			set
            {
				// The default '\0' shows characters as typed.
				TextBox.PasswordChar = value;
			}
		}
        #endregion
    }
}

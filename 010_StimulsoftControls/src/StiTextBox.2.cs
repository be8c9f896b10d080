/*
 * Wraps an inner input control in a themed edit box and exposes its text-editing options as
 * pass-through properties on the outer control. The class also sets the outer control's height and
 * places the input inside it. A single-line box has its height set here, while a multiline box
 * keeps the height it is given and stretches the input over the content area. Setting Multiline
 * re-runs the input layout, so the placement stays in step with the mode.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiTextBox : StiEditBase
    {
        #region Methods
        public void SelectAll()
        {
            this.Input.SelectAll();
        }

        /// <summary>
        /// In single-line mode the requested height is replaced. Docked left or right, the box
        /// takes its parent's usable height; otherwise it takes the default box height. For
        /// example, a parent 30 high with top and bottom padding of 2 gives a height of 26.
        /// Multiline boxes pass the requested height through unchanged.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
        {
            if (!this.Multiline)
            {
                if (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right)
                {
                    if (this.Parent is StiToolBar)
                    {
                        // Inside a toolbar, the height comes from the toolbar's dockable area
                        // rather than from its raw height and padding.
                        height = ((StiToolBar)this.Parent).GetDockableRectangle().Height;
                    }
                    else if (this.Parent != null)
                    {
                        height = this.Parent.Height - this.Parent.Padding.Top - this.Parent.Padding.Bottom;
                    }
                    else height = this.GetDefaultBoxHeight();
                }
                else height = this.GetDefaultBoxHeight();
            };

            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Virtual so that a derived box can supply a different fixed single-line height.
        /// </summary>
        protected virtual int GetDefaultBoxHeight()
        {
            return StiUX.DefaultBoxHeight;
        }

        protected override void SetInputLocation()
        {
            try
            {
                // A multiline input fills the content rectangle, inset by one scaled unit on every
                // side, so width and height each shrink by two units. Single-line placement is
                // left to the base class.
                if (this.Multiline)
                {
                    this.SetNullStateCheckBoxLocation();

                    Rectangle content = this.GetContentRect();
                    this.Input.Left = content.Left + StiScaleUI.I1;
                    this.Input.Top = content.Top + StiScaleUI.I1;
                    this.Input.Width = content.Width - StiScaleUI.I2;
                    this.Input.Height = content.Height - StiScaleUI.I2;
                }
                else base.SetInputLocation();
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
                return this.Input.SelectedText;
            }
            set
            {
                this.Input.SelectedText = value;
            }
        }

        /// <summary>
        /// Indicates that tab is accepted.
        /// </summary>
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

        /// <summary>
        /// Indicates that return is accepted.
        /// </summary>
        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool AcceptsReturn
        {
            get
            {
                return this.Input.AcceptsReturn;
            }
            set
            {
                this.Input.AcceptsReturn = value;
            }
        }

        /// <summary>
        /// Indicates that Word Wrap is used.
        /// </summary>
        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool WordWrap
        {
            get
            {
                return this.Input.WordWrap;
            }
            set
            {
                this.Input.WordWrap = value;
            }
        }

        /// <summary>
        /// Indicates that multiline mode is used.
        /// </summary>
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
                // The mode decides how the input is placed, so the layout is redone as soon as the
                // mode changes.
                this.SetInputLocation();
            }
        }

        [DefaultValue(ScrollBars.None)]
        [Category("Stimulsoft")]
        public ScrollBars ScrollBars
        {
            get
            {
                return this.Input.ScrollBars;
            }
            set
            {
                this.Input.ScrollBars = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        public string[] Lines
        {
            get
            {
                return this.Input.Lines;
            }
            set
            {
                this.Input.Lines = value;
            }
        }

        [DefaultValue('\x0000')]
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
        #endregion
    }
}

/*
 * Wraps an inner Input text control in a StiEditBase frame and exposes its text-box settings as
 * its own properties, each forwarding straight to Input. While the box is single-line,
 * SetBoundsCore replaces any requested height with a dock-dependent or default value. Setting
 * Multiline updates Input and re-runs SetInputLocation, which fills the content rectangle in
 * multiline mode and otherwise uses the base layout.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
	public class StiTextBox : Controls.StiEditBase
	{
        #region Methods.override
        /// <summary>
        /// Only single-line boxes get a forced height; a multiline box keeps the requested height.
        /// Left or Right docking stretches the box to the parent's usable height, and any other
        /// Dock value uses GetDefaultBoxHeight.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
        {
            if (!Multiline)
            {
                if ((Dock == DockStyle.Left) || (Dock == DockStyle.Right))
                {
                    if (Parent is StiToolBar)
                    {
                        // Inside a StiToolBar, the height comes from its dockable rectangle rather
                        // than from its full height minus padding.
                        height = ((StiToolBar)Parent).GetDockableRectangle().Height;
                    }
                    else
                    {
                        if (Parent != null)
                            height = Parent.Height - Parent.Padding.Top - Parent.Padding.Bottom;
                        else
                            height = GetDefaultBoxHeight();
                    }
                }
                else
                {
                    height = GetDefaultBoxHeight();
                }
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Subclasses can override this to change the fixed single-line height that SetBoundsCore
        /// applies.
        /// </summary>
        protected virtual int GetDefaultBoxHeight()
        {
            return StiUX.DefaultBoxHeight;
        }

		/// <summary>
		/// Any exception raised while placing Input is caught and ignored here.
		/// </summary>
		protected override void SetInputLocation()
		{
			try
			{
				if (Multiline)
				{
					// The null-state check box is placed first, and then Input is inset within the
					// content rectangle by the StiScaleUI offsets.
					SetNullStateCheckBoxLocation();
				    var rect = GetContentRect();
				    Input.Left = rect.Left + StiScaleUI.I1;
				    Input.Top = rect.Top + StiScaleUI.I1;
				    Input.Width = rect.Width - StiScaleUI.I2;
				    Input.Height = rect.Height - StiScaleUI.I2;
				}
				else
				{
					base.SetInputLocation();
				}
			}
			catch
			{
			}
		}
        #endregion

        #region Methods.public
        public void SelectAll()
        {
            Input.SelectAll();
        }
        #endregion

        #region Properties
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectedText
		{
			get
			{
				return Input.SelectedText;
			}
			set
			{
				Input.SelectedText = value;
			}
		}

		[Category("Stimulsoft"), DefaultValue(false)]
		public bool AcceptsTab
		{
			get
			{
				return Input.AcceptsTab;
			}
			set
			{
				Input.AcceptsTab = value;
			}
		}

		/// <summary>
		/// AcceptsReturn, ScrollBars and PasswordChar reach Input through a TextBox cast, unlike
		/// the other forwarded properties.
		/// </summary>
		[Category("Stimulsoft"), DefaultValue(false)]
		public bool AcceptsReturn
		{
			get
			{
				return ((TextBox)Input).AcceptsReturn;
			}
			set
			{
				((TextBox)Input).AcceptsReturn = value;
			}
		}

		[Category("Stimulsoft"), DefaultValue(true)]
		public bool WordWrap
		{
			get
			{
				return Input.WordWrap;
			}
			set
			{
				Input.WordWrap = value;
			}
		}

		[Category("Stimulsoft"), DefaultValue(false)]
		public bool Multiline
		{
			get
			{
				return Input.Multiline;
			}
			set
			{
				Input.Multiline = value;
				// Lays out again right away so Input switches between the multiline fill and the
				// base placement; the box's own bounds are not recomputed by this setter.
				SetInputLocation();
			}
		}

		[Category("Stimulsoft"), DefaultValue(ScrollBars.None)]
		public ScrollBars ScrollBars
		{
			get
			{
				return ((TextBox)Input).ScrollBars;
			}
			set
			{
				((TextBox)Input).ScrollBars = value;
			}
		}

		[MergableProperty(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string[] Lines
		{
			get
			{
				return Input.Lines;
			}
			set
			{
				Input.Lines = value;
			}
		}

		/// <summary>
		/// The default '\0' means no masking character is shown.
		/// </summary>
		[Category("Stimulsoft"), DefaultValue('\0')]
		public char PasswordChar
		{
			get
			{
				return ((TextBox)Input).PasswordChar;
			}
			set
			{
				((TextBox)Input).PasswordChar = value;
			}
		}
        
        #endregion

    }
}

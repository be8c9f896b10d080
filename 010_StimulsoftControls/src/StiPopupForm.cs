using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Borderless window that drops down from a control. It is placed with SetLocation, shown with
    /// ShowPopupForm and closed with ClosePopupForm, which raises ClosePopup. It also closes
    /// itself when it loses activation, that is when the user clicks elsewhere.
    /// </summary>
    [ToolboxItem(false)]
    public class StiPopupForm : Form
    {
        #region Fields
        private const int CS_DROPSHADOW = 0x00020000;
        private readonly Control parentControl;
        private bool isClosing;
        #endregion

        #region Properties
        /// <summary>
        /// The control the popup drops down from.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ParentControl => parentControl;

        private StiControlTheme? controlTheme;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual StiControlTheme? ControlTheme
        {
            get
            {
                return controlTheme;
            }
            set
            {
                if (controlTheme != value)
                {
                    controlTheme = value;
                    Invalidate(true);
                }
            }
        }

        /// <summary>
        /// Adds the system drop shadow to the window. It takes effect for windows created after
        /// the change, so it is set before the popup is first shown.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDrawShadowInPopupWindow { get; set; } = true;

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                if (IsDrawShadowInPopupWindow)
                    cp.ClassStyle |= CS_DROPSHADOW;

                return cp;
            }
        }
        #endregion

        #region Events
        public event EventHandler ClosePopup;

        protected virtual void OnClosePopup(EventArgs e)
        {
            ClosePopup?.Invoke(this, e);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Places the popup in screen coordinates.
        /// </summary>
        public virtual void SetLocation(int x, int y, int width, int height)
        {
            Bounds = new Rectangle(x, y, width, height);
        }

        public void ShowPopupForm()
        {
            isClosing = false;

            var owner = parentControl?.FindForm();
            if (owner != null && !owner.IsDisposed && Owner != owner)
                Owner = owner;

            Show();
            Activate();
        }

        /// <summary>
        /// Hides the popup and raises ClosePopup once, even when it is called again while the
        /// popup closes.
        /// </summary>
        public void ClosePopupForm()
        {
            if (isClosing)
                return;

            isClosing = true;
            Hide();
            OnClosePopup(EventArgs.Empty);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            if (Visible)
                ClosePopupForm();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                ClosePopupForm();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }
        #endregion

        public StiPopupForm() : this(null)
        {
        }

        public StiPopupForm(Control parentControl)
        {
            this.parentControl = parentControl;

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            ControlBox = false;
            MinimizeBox = false;
            MaximizeBox = false;
            KeyPreview = true;
        }
    }
}

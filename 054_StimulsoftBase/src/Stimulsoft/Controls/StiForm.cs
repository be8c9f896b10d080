/*
 * A WinForms form base that takes its colours from the StiUX theme, tints the title bar through
 * the DWM caption-colour attribute, keeps every size change at least MinimumSize, and re-centres
 * the form on its owner's screen when it is first shown. RefreshThemeColors reruns the
 * handle-created logic so the caption colour picks up a changed theme.
 */
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Controls {
    public class StiForm : Form, IStiVisualThemeControl {
        #region Methods
        [DllImport("dwmapi", EntryPoint = "DwmSetWindowAttribute")]
        private static extern int DwmSetWindowAttribute(IntPtr hWnd, int attr, ref int attrValue, int attrSize);

        public virtual void RefreshThemeColors() {
            // Passing null runs the base handler too, so HandleCreated subscribers are raised
            // again, with null arguments.
            OnHandleCreated(null);
        }		
		#endregion

        #region Events
        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            CalculateFormStartPosition();
        }

        // Windows keeps a form at least MinimumSize; Mono sizes an AutoSize form to its content without it.
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            base.SetBoundsCore(x, y, Math.Max(width, MinimumSize.Width), Math.Max(height, MinimumSize.Height), specified);
        }

        private const int DWMWA_CAPTION_COLOR = 35;        
        protected override void OnPaintBackground(PaintEventArgs e) {
            // Fills the whole paint area with the theme background, whatever was assigned to
            // BackColor.
            e.Graphics.Clear(StiUX.Background);
        }

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            try {
                //Dark mode title bar color
                Color color = StiUX.Background;
                // Packs the colour as a Win32 COLORREF (0x00BBGGRR): R=0x20, G=0x30, B=0x40 gives
                // 0x403020.
                var rgb = color.R | (color.G << 8) | (color.B << 16);                
                // The HRESULT is discarded; where dwmapi or the entry point is missing, the call
                // throws and the empty catch ignores it.
                _ = DwmSetWindowAttribute(this.Handle, DWMWA_CAPTION_COLOR, ref rgb, sizeof(int));                
            } catch { }            
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Color ForeColor {
            get {
                // The setter still stores the value in the base, but reads always return the theme
                // colour.
                return StiUX.ButtonForeground;
            }
            set {
                base.ForeColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Color BackColor {
            get {
                return StiUX.Background;
            }
            set {
                base.BackColor = value;
            }
        }
        #endregion

		//This method needs to fix the multi-monitor related issue about the DPI scale ratio. Called when the form is shown.              
		protected virtual void CalculateFormStartPosition() {
			// With no owner, the first open form is used as the reference.
			var owner = this.Owner ?? (Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null);
			if (owner == null) return;
			
            var parentScreen = Screen.FromControl(owner);
            var currentScreen = Screen.FromControl(this);

            var workingAreaWidth = parentScreen.WorkingArea.Width;
            // Turns the width into a right edge: a work area at X=1920 with width 1920 gives a
            // limit of 3840.
            if (parentScreen.WorkingArea.X > 0) {
                workingAreaWidth += parentScreen.WorkingArea.X;
            }

            // Re-centres when the form's top-left corner lies outside the owner's working area or
            // the form sits on a different monitor.
            if (this.Location.X >= workingAreaWidth ||
                this.Location.X < parentScreen.WorkingArea.X ||
                this.Location.Y >= parentScreen.WorkingArea.Height ||
                this.Location.Y < parentScreen.WorkingArea.Y ||
                parentScreen.DeviceName != currentScreen.DeviceName) {
                this.CenterToParent();
                // Windows keeps the centred form in the working area; Mono leaves it where the centre puts it.
                this.Location = new Point(Math.Max(this.Left, parentScreen.WorkingArea.X), Math.Max(this.Top, parentScreen.WorkingArea.Y));
            }
        }
    }
}

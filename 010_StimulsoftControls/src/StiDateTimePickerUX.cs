/*
 * Shows a DateTimePicker in the dark theme's input colors. While StiUX.IsDark is set, the color
 * getters return theme colors and the setters are ignored. The background erase message is handled
 * by filling the client area with BackColor instead of the default erase.
 */
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiDateTimePickerUX : DateTimePicker
    {
        #region Properties

        private const int WM_ERASEBKGND = 0x0014;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                return StiUX.IsDark ? StiUX.InputForeground : base.ForeColor;
            }
            set
            {
                if (!StiUX.IsDark)
                    base.ForeColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return StiUX.IsDark ? StiUX.InputBackground : base.BackColor;
            }
            set
            {
                if (!StiUX.IsDark)
                    base.BackColor = value;
            }
        }

        #endregion

        #region Methods.override

        protected override void WndProc(ref Message m)
        {
            // The message's WParam carries the device context to paint on; the message is not
            // passed to the base, so the default erase does not run.
            if (m.Msg == WM_ERASEBKGND)
            {
                Graphics g = Graphics.FromHdc(m.WParam);
                g.FillRectangle(new SolidBrush(this.BackColor), this.ClientRectangle);
                g.Dispose();
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        #endregion
    }
}

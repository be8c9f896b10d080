/*
 * A text box that draws a light gray hint over its client area while it is empty and a hint is
 * set. WndProc draws the hint after the base paint. Text changes and hint changes both invalidate
 * the control, so the hint appears or disappears on the next repaint.
 */
#region Using directives


using System;
using System.Drawing;
using System.Windows.Forms;


#endregion

namespace Stimulsoft.Report.Win.Viewer.RequestFromUser.Controls
{
    public class StiHintTextBox : TextBox
    {
        #region Properties
        private string hint;
        public string Hint
        {
            get
            {
                return hint;
            }
            set
            {
                hint = value;
                // Repaints so a new or cleared hint shows at once.
                Invalidate();
            }
        }
        #endregion

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == 0xf) // WM_PAINT   
            {
                if (!string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(Hint))
                    return;

                // The base handler has already painted the empty box, so the hint is drawn on top
                // of it.
                using (Graphics graphics = this.CreateGraphics())
                {
                    TextRenderer.DrawText(graphics,
                        Hint,
                        Font,
                        ClientRectangle,
                        Color.LightGray,
                        BackColor,
                        TextFormatFlags.VerticalCenter);
                }
            }
        }

        private void StiHintTextBox_TextChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        public StiHintTextBox()
            : base()
        {
            TextChanged += new EventHandler(StiHintTextBox_TextChanged);
        }
    }
}

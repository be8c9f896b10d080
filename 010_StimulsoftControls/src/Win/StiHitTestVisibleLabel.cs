/*
 * At run time the label answers WM_NCHITTEST with HTTRANSPARENT, so mouse input goes to the window
 * beneath it. In design mode the message is handled normally, so the designer can still select the
 * label.
 */
#region Using
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Controls.Win
{
    [ToolboxItem(false)]
    public class StiHitTestVisibleLabel : StiLabel
    {
        #region Methods
        protected override void WndProc(ref Message message)
        {
            const int WM_NCHITTEST = 0x84;
            const int HTTRANSPARENT = -1;

            if (message.Msg == WM_NCHITTEST && !DesignMode)
                message.Result = (IntPtr)HTTRANSPARENT;
            else
                base.WndProc(ref message);
        }
        #endregion
    }
}

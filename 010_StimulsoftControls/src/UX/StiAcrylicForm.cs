/*
 * Form that turns on the acrylic effect for its window as soon as the handle exists, then clears
 * its background to transparent so the effect shows instead of a solid fill.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.UX
{
    [ToolboxItem(false)]
    public class StiAcrylicForm : Form
    {
        protected override void OnHandleCreated(EventArgs e)
        {
            StiAcrylicWindowsHelper.EnableAcrylic(Handle, Color.Transparent);
            base.OnHandleCreated(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Transparent);
        }
    }
}

/*
 * Form whose window gets an acrylic backdrop as soon as its handle exists, with a transparent
 * background instead of the default fill.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls.UX
{
    [ToolboxItem(false)]
    public class StiAcrylicForm : Form
    {
        protected override void OnHandleCreated(EventArgs e)
        {
            StiAcrylicWindowsHelper.EnableAcrylic(Handle, System.Drawing.Color.Transparent);
            base.OnHandleCreated(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base is not called, so the default background fill never paints over the effect.
            e.Graphics.Clear(System.Drawing.Color.Transparent);
        }
    }
}

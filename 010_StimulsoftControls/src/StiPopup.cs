using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Drop-down window that hosts one control. The popup takes the size of the control, and the
    /// control fills the popup when the popup is resized.
    /// </summary>
    [ToolboxItem(false)]
    public class StiPopup : ToolStripDropDown
    {
        #region Fields
        private readonly ToolStripControlHost host;
        #endregion

        #region Methods
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);

            if (host != null)
                host.Size = new Size(Width - Padding.Horizontal, Height - Padding.Vertical);
        }
        #endregion

        public StiPopup(Control content)
        {
            AutoSize = false;
            Margin = Padding.Empty;
            Padding = Padding.Empty;

            host = new ToolStripControlHost(content)
            {
                AutoSize = false,
                Margin = Padding.Empty,
                Padding = Padding.Empty
            };

            Items.Add(host);
            Size = content.Size;
        }
    }
}

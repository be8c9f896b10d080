using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// A rich text box in the colours of the current theme.
    /// </summary>
    [ToolboxItem(false)]
    public class StiRichTextBox : RichTextBox, IStiVisualThemeControl
    {
        #region IStiVisualThemeControl
        public void RefreshThemeColors()
        {
            BackColor = StiUX.InputBackground;
            ForeColor = StiUX.Foreground;
        }
        #endregion

        public StiRichTextBox()
        {
            RefreshThemeColors();
        }
    }
}

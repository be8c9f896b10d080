using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A rich text box in the V3 look (the read-only previews of RTF resources and licence texts).
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiRichTextBox : RichTextBox, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRichTextBox;
        }
        #endregion

        public StiRichTextBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}

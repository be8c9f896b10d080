using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A text box that loads the V3 theme; its subclasses override GetV3ID only to pick another style.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTextBox : System.Windows.Controls.TextBox, IStiWpfV3Control
    {
        public StiTextBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        /// <summary>
        /// Set by an editor while the user types and cleared when the text is applied, so the text is applied once.
        /// </summary>
        public bool IsChanged { get; set; }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTextBox;
        }
    }
}

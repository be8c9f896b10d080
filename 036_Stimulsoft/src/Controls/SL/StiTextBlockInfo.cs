using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>The caption of an option; ToolTipText is the help shown over it.</summary>
    public class StiTextBlockInfo : TextBlock
    {
        public string ToolTipText
        {
            get { return this.ToolTip as string; }
            set { this.ToolTip = value; }
        }
    }
}

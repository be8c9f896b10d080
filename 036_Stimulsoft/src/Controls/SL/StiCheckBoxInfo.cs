namespace Stimulsoft.Controls.SL
{
    /// <summary>The check box of the option pages (a check box with its caption as content).</summary>
    public class StiCheckBoxInfo : StiCheckBox
    {
        public string ToolTipText
        {
            get { return this.ToolTip as string; }
            set { this.ToolTip = value; }
        }
    }
}

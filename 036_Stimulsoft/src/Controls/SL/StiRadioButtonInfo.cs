namespace Stimulsoft.Controls.SL
{
    /// <summary>The radio button of the option pages (a radio button with its caption as content).</summary>
    public class StiRadioButtonInfo : StiRadioButton
    {
        public string ToolTipText
        {
            get { return this.ToolTip as string; }
            set { this.ToolTip = value; }
        }
    }
}

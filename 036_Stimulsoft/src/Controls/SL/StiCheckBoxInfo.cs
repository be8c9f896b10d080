namespace Stimulsoft.Controls.SL
{
    /// <summary>The check box of the option pages (a check box with its caption as content).</summary>
    public class StiCheckBoxInfo : StiCheckBox
    {
    }
}

namespace Stimulsoft.Controls.SL
{
    public class StiCheckBox : StiToggleButtonBase
    {
    }
}

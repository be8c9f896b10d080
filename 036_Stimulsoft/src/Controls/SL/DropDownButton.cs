namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A button that opens its drop-down content under itself (a StiMenuEx); ClosePopup closes it.
    /// </summary>
    public class DropDownButton : StiMenuEx
    {
    }
}

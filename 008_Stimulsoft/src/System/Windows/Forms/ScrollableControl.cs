namespace Stimulsoft.System.Windows.Forms
{
    public class ScrollableControl : Control
    {
    }
}

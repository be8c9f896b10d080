namespace Stimulsoft.System.Windows.Forms
{
    public class MouseEventArgs : global::System.EventArgs
    {
    }
}

namespace Stimulsoft.System.Windows.Forms
{
    public class DragEventArgs : global::System.EventArgs
    {
    }
}

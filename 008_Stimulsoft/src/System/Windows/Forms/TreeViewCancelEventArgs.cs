namespace Stimulsoft.System.Windows.Forms
{
    public class TreeViewCancelEventArgs : global::System.EventArgs
    {
    }
}

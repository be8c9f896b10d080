namespace Stimulsoft.System.Windows.Forms
{
    public class TreeViewEventArgs : global::System.EventArgs
    {
    }
}

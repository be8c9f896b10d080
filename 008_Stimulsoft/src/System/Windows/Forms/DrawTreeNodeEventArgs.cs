namespace Stimulsoft.System.Windows.Forms
{
    public class DrawTreeNodeEventArgs : global::System.EventArgs
    {
    }
}

namespace Stimulsoft.System.Windows.Forms
{
    public class QueryContinueDragEventArgs : global::System.EventArgs
    {
    }
}

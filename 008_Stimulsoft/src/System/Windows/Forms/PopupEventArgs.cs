namespace Stimulsoft.System.Windows.Forms
{
    public class PopupEventArgs : global::System.EventArgs
    {
    }
}

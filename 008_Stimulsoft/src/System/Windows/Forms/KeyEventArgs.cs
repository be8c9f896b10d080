namespace Stimulsoft.System.Windows.Forms
{
    public class KeyEventArgs : global::System.EventArgs
    {
    }
}

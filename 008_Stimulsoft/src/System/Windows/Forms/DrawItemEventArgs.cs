namespace Stimulsoft.System.Windows.Forms
{
    public class DrawItemEventArgs : global::System.EventArgs
    {
    }
}

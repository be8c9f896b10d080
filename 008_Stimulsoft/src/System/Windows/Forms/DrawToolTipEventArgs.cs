namespace Stimulsoft.System.Windows.Forms
{
    public class DrawToolTipEventArgs : global::System.EventArgs
    {
    }
}

namespace Stimulsoft.System.Windows.Forms
{
    public class MeasureItemEventArgs : global::System.EventArgs
    {
    }
}

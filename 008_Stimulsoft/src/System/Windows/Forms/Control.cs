namespace Stimulsoft.System.Windows.Forms
{
    public class Control
    {
    }
}

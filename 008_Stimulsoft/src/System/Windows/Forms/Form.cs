namespace Stimulsoft.System.Windows.Forms
{
    public class Form : ContainerControl
    {
    }
}

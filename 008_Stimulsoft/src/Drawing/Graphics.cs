namespace Stimulsoft.Drawing
{
    public class Graphics
    {
    }
}

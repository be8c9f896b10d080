namespace Stimulsoft.Drawing
{
    public class Image
    {
    }
}

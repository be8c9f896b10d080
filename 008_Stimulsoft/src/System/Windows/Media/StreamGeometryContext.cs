namespace Stimulsoft.System.Windows.Media
{
    public abstract class StreamGeometryContext
    {
    }
}

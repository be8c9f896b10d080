namespace Stimulsoft.System.Windows.Media
{
    public struct Color
    {
    }
}

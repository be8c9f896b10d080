namespace Stimulsoft.System.Windows
{
    public struct FontStyle
    {
    }
}

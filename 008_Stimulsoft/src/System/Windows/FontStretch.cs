namespace Stimulsoft.System.Windows
{
    public struct FontStretch
    {
    }
}

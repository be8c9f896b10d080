namespace Stimulsoft.System.Windows
{
    public struct FontWeight
    {
    }
}

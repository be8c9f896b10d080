namespace Stimulsoft.System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}

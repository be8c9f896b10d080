namespace Stimulsoft.Controls
{
    /// <summary>
    /// The look of a group line that the older forms name (the bar-code editor's groups); the group line draws
    /// one look.
    /// </summary>
    public enum StiGroupStyle
    {
        Office2007
    }
}

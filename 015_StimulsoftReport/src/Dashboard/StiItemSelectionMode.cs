namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How many items of a list element the user can select at once.
    /// </summary>
    public enum StiItemSelectionMode
    {
        Single,

        Multiple,

        Toggle
    }
}

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How a list box element shows the selection of its items.
    /// </summary>
    public enum StiListBoxSelectionType
    {
        Single,

        Check,

        RadioButton
    }
}

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How a list box element shows the selection of its items.
    /// </summary>
    public enum StiListBoxSelectionType
    {
        Single,

        Check,

        RadioButton,

        /// <summary>The property grid's name of Single: a plain list box item.</summary>
        ListBox = Single,

        /// <summary>The horizontal list box's name of RadioButton: one item is picked.</summary>
        OneItem = RadioButton
    }
}

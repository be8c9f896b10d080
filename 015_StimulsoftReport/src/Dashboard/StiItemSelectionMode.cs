namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How many items of a list element the user can select at once.
    /// </summary>
    public enum StiItemSelectionMode
    {
        Single,

        Multiple,
        /// <summary>The tree view's default name of Multiple: each item's box is toggled, many are checked at once.</summary>
        Toggle = Multiple,
        /// <summary>The tree view's name of Multiple: many items are checked at once.</summary>
        MultiItem = Multiple,
        /// <summary>The list box's name of Multiple.</summary>
        Multi = Multiple,
        /// <summary>The combo box editor's name of Single: one item is picked.</summary>
        One = Single,
        /// <summary>The WPF tree view painter's names: one item picked (Common), items checked by their boxes (Checkbox).</summary>
        Common = Single,
        Checkbox = Multiple
    }
}

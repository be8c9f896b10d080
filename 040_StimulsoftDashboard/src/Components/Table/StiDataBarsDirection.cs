namespace Stimulsoft.Dashboard.Components.Table
{
    // Specifies the direction in which the data bars component are filled.
    public enum StiDataBarsDirection
    {
        // Specifies the direction is left-to-right.
        LeftToRight,

        // Specifies the direction is right-to-left.
        RighToLeft,

        // Specifies that the bars grow from the middle of the cell: negative values to the left, positive to the right.
        Center
    }
}

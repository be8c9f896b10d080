namespace Stimulsoft.Dashboard.Components.Table
{
    // Specifies the direction in which the data bars component are filled.
    public enum StiDataBarsDirection
    {
        // Specifies the direction is left-to-right.
        LeftToRight,

        // Specifies the direction is right-to-left.
        RighToLeft
    }
}

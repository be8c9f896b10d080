namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The shape of the bar that a data bar condition draws.
    /// </summary>
    public enum StiDataBarShape
    {
        Rectangle,
        Rounded,
        Capsule,
        Arrow,
        Banner
    }
}

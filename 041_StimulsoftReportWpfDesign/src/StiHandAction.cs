namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Describes the type of standard Hand action in the designer.
    /// </summary>
    public enum StiHandAction
    {
        /// <summary>
        /// Hand is the plain hand state; HandMove is used while moving.
        /// </summary>
        Hand,
        HandMove
    }
}

namespace Stimulsoft.Report.SL.PropertyGrid
{
    /// <summary>
    /// A row of the Silverlight designer's property grid, built by a property object for the selected objects.
    /// </summary>
    public interface IStiProperty
    {
    }
}

namespace Stimulsoft.Report.SL.PropertyGrid
{
    /// <summary>
    /// The Silverlight designer's maker of property objects, one member a row of the grid; the designer's
    /// StiPropertiesHelper implements it (no caller names a member through the interface).
    /// </summary>
    public interface IStiPropertiesHelper
    {
    }
}

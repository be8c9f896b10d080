namespace Stimulsoft.Report.PropertyGrid;

public partial interface IStiPropertyGrid
{
    /// <summary>
    /// Gets the helper that builds the grid's property objects.
    /// </summary>
    IStiPropertiesHelper PropertiesHelper { get; }
}

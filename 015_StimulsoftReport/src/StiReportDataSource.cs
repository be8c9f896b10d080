using System.ComponentModel;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A data source of the report chosen in the Visual Studio designer from the components of the form:
    /// a data set or another component, registered as the report's data under its name.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiReportDataSource : Component
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name under which the data is registered.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the data: a data set or another component of the form.
        /// </summary>
        public object Item { get; set; }
        #endregion

        #region Constructors
        public StiReportDataSource()
        {
        }

        public StiReportDataSource(string name, object item)
        {
            this.Name = name;
            this.Item = item;
        }
        #endregion
    }
}

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes an image which the report keeps in a file beside it: the file, the component and the property which the image belongs to.
    /// </summary>
    public class StiReportResource
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of the file which holds the image.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the name of the component (page, image component or variable) which the image belongs to.
        /// </summary>
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets or sets the property of the component which holds the image.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the kind of the image.
        /// </summary>
        public StiReportResourceType ResourceType { get; set; }
        #endregion

        #region Constructors
        public StiReportResource(string fileName, string componentName, string propertyName, StiReportResourceType resourceType)
        {
            this.FileName = fileName;
            this.ComponentName = componentName;
            this.PropertyName = propertyName;
            this.ResourceType = resourceType;
        }
        #endregion
    }
}

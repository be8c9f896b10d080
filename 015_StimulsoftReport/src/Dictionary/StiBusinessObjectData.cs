namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// A business object registered in the report: its data in the data store, with the category of the
    /// business object it fills. The designer lists them when it makes new business objects of the report.
    /// </summary>
    public class StiBusinessObjectData : StiData
    {
        #region Properties
        /// <summary>
        /// Gets or sets the category of the business object.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets the object (or list of objects) of the business object.
        /// </summary>
        public object BusinessObjectValue => Data;
        #endregion

        public StiBusinessObjectData(string category, string name, string alias, object value) : base(name, alias, value)
        {
            this.Category = category;
            this.IsBusinessObjectData = true;
        }
    }
}

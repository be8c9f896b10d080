namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// A business object registered in the data store of a dictionary, with the category of its
    /// business object; the report's BusinessObjectsStore lists these.
    /// </summary>
    public class StiBusinessObjectData : StiData
    {
        #region Properties
        /// <summary>
        /// Gets or sets the category of the business object.
        /// </summary>
        public string Category { get; set; }
        #endregion

        #region Constructors
        public StiBusinessObjectData(string category, string name, string alias, object data) : base(name, alias, data)
        {
            this.Category = category ?? string.Empty;
            this.IsBusinessObjectData = true;
        }
        #endregion
    }
}

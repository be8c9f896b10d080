namespace Stimulsoft.Report
{
    /// <summary>
    /// The tag of a category node of the reports browser's tree ("isCategory" in Reports.xml).
    /// </summary>
    public class StiCategoryItem
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text that the browser shows for the category; null when none.
        /// </summary>
        public string Info { get; set; }
        #endregion

        #region Constructors
        public StiCategoryItem()
        {
        }

        public StiCategoryItem(string info)
        {
            this.Info = info;
        }
        #endregion
    }
}

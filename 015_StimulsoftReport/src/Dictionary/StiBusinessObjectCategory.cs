namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The tag of a category node of business objects in the dictionary's trees.
    /// </summary>
    public class StiBusinessObjectCategory
    {
        #region Properties
        public string Category { get; }
        #endregion

        #region Methods
        public override string ToString()
        {
            return Category;
        }
        #endregion

        public StiBusinessObjectCategory(string category)
        {
            this.Category = category;
        }
    }
}

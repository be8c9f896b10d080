namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a category: its name, its localized name and the properties it holds.
    /// </summary>
    public class StiCategoryProperty : StiCompositeItem
    {
        public string Name { get; }

        public string LocalizedName { get; }

        public StiCategoryProperty(string name, string localizedName)
        {
            this.Name = name;
            this.LocalizedName = localizedName;
        }
    }
}

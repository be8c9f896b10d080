using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The names the dictionary trees show for the categories of the functions (StiFunctions.GetFunctionsGrouppedInCategories).
    /// </summary>
    public static class StiFunctionCategoryHelper
    {
        /// <summary>
        /// The category's name in the loaded language (the category itself where none is loaded).
        /// </summary>
        public static string GetLocalizedName(string category)
        {
            return string.IsNullOrEmpty(category) ? category : StiLocalization.Get("FunctionsCategories", category);
        }
    }
}

using Stimulsoft.Data.Engine;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Keeps the settings of an element that name its data columns in step when its columns change (the
    /// editors of elements and sparklines call it when a column list of theirs changes): a deleted column takes
    /// the user filters on it along; clearing all columns clears the element's user filters and sorts.
    /// </summary>
    public static class StiElementChangedProcessor
    {
        #region Methods
        public static void ProcessElementChanging(object element, StiElementChangedArgs args)
        {
            if (element == null || args == null) return;

            var filters = (element as IStiUserFilters)?.UserFilters;
            var sorts = (element as IStiUserSorts)?.UserSorts;

            if (args.IsClearingAll)
            {
                filters?.Clear();
                sorts?.Clear();
            }
            else if (args.IsDeleting)
            {
                filters?.RemoveAll(f => f.Path == args.DeletingDataColumn);
            }
        }
        #endregion
    }
}

/*
 * Reports the grid's page; CurrentPage counts only when Handled is true.
 */
namespace Stimulsoft.Base.AppsDatabase
{
    public class StiGetCurrentPageAppsEventArgs
    {
        #region Properties
        public bool Handled { get; set; }
        public int CurrentPage { get; set; }
        #endregion
    }
}

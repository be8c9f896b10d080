/*
 * Item settings shared by list-style controls: selection mode and whether blank and all-value
 * entries appear.
 */
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.App
{
    public interface IStiItemUI
    {
        #region Properties
        StiItemSelectionMode SelectionMode { get; set; }
        bool ShowBlanks { get; set; }
        bool ShowAllValue { get; set; }
        #endregion
    }
}

/*
 * Declares a pivot item's visibility settings: a StiTableColumnVisibility mode and a
 * VisibilityExpression string, both readable and writable.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Dashboard.Components.Table;

namespace Stimulsoft.Dashboard.Components.PivotTable
{
    public interface IStiPivotItem
    {
        #region Fields
        StiTableColumnVisibility Visibility
        {
            get;set;
        }

        string VisibilityExpression
        {
            get;set;
        }

        #endregion
    }
}

/*
 * Contract for an object that carries a single table column size setting.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dashboard;

public interface IStiTableColumnSize
{
    #region Properties
    public StiTableColumnSize Size { get; set; }
    #endregion
}

#region Using directives
using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
#endregion

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Carries a click on the header of a table element: the data of the table, the key of the
    /// clicked column and the rectangle of the header cell.
    /// </summary>
    public class StiTableElementClickEventArgs : EventArgs
    {
        #region Properties
        public StiDataTable DataTable { get; set; }

        public string ColumnKey { get; set; }

        public RectangleD Rect { get; set; }
        #endregion
    }
}

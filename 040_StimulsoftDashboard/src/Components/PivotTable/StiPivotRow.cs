using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.PivotTable
{
    /// <summary>
    /// A row dimension of a pivot table element: its values make the rows of the pivot.
    /// </summary>
    public class StiPivotRow : StiDimensionMeter, IStiPivotRow, IStiPivotItem
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Row");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.PivotRow;

        [StiSerializable]
        [Browsable(false)]
        public bool ShowTotal { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public string TotalLabel { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public string StrSortDirection { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public string ExpandExpression { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public int RowsCount { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public StiFormatService TextFormat { get; set; } = new StiGeneralFormatService();

        [StiSerializable]
        [Browsable(false)]
        public StiDataTopN TopN { get; set; } = new StiDataTopN();

        [StiSerializable]
        [Browsable(false)]
        public StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Right;

        [StiSerializable]
        [Browsable(false)]
        public StiTableColumnSize Size { get; set; } = new StiTableColumnSize();

        [StiSerializable]
        [Browsable(false)]
        public StiSortDirection SortDirection { get; set; } = StiSortDirection.Asc;

        [StiSerializable]
        [Browsable(false)]
        public Stimulsoft.Base.StiTableColumnVisibility Visibility { get; set; } = Stimulsoft.Base.StiTableColumnVisibility.True;

        [StiSerializable]
        [Browsable(false)]
        public string VisibilityExpression { get; set; }

        /// <summary>
        /// What a click on the header of the item does in the viewer (its drill-down).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public Stimulsoft.Dashboard.Interactions.StiPivotTableItemDashboardInteraction DashboardInteraction { get; set; } =
            new Stimulsoft.Dashboard.Interactions.StiPivotTableItemDashboardInteraction();
        #endregion

        #region Constructors
        public StiPivotRow()
        {
        }

        public StiPivotRow(string expression, string label)
            : base(expression, label)
        {
        }

        public StiPivotRow(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.PivotTable
{
    /// <summary>
    /// The pivot table element.
    /// </summary>
    public class StiPivotTableElement : StiElement, IStiPivotTableElement
    {
        #region IStiDashboardElementStyle
        private StiElementStyleIdent style = StiElementStyleIdent.Auto;
        /// <summary>
        /// The style of the element: a built-in one, its dashboard's (Auto) or the report style that CustomStyleName
        /// names (Custom). A built-in style drops the custom name.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Auto)]
        [Browsable(false)]
        public StiElementStyleIdent Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
                if (value != StiElementStyleIdent.Custom)
                    this.CustomStyleName = string.Empty;
            }
        }

        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName { get; set; } = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// The column and row meters of the pivot table (its headers across and down).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiPivotColumn> Columns { get; set; } = new List<StiPivotColumn>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiPivotRow> Rows { get; set; } = new List<StiPivotRow>();

        /// <summary>
        /// The fonts and colors of the pivot table's cells.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiPivotTableCells Cells { get; set; } = new StiPivotTableCells();

        /// <summary>
        /// The conditions of the pivot table's cells (the shell keeps them while the report is open, not in its file).
        /// </summary>
        [Browsable(false)]
        public List<IStiPivotTableElementCondition> PivotTableConditions { get; set; } = new List<IStiPivotTableElementCondition>();
        #endregion
    }
}

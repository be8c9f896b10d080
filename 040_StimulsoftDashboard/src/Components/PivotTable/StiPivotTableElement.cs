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
        /// The conditions of the pivot table's cells (the shell keeps them while the report is open, not in its file).
        /// </summary>
        [Browsable(false)]
        public List<IStiPivotTableElementCondition> PivotTableConditions { get; set; } = new List<IStiPivotTableElementCondition>();
        #endregion
    }
}

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.PivotTable
{
    /// <summary>
    /// A column dimension of a pivot table element: its values make the columns of the pivot.
    /// </summary>
    public class StiPivotColumn : StiDimensionMeter, IStiPivotColumn
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Column");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.PivotColumn;
        #endregion

        #region Constructors
        public StiPivotColumn()
        {
        }

        public StiPivotColumn(string expression, string label)
            : base(expression, label)
        {
        }

        public StiPivotColumn(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
}

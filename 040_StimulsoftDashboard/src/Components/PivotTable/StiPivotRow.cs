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
    public class StiPivotRow : StiDimensionMeter, IStiPivotRow
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Row");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.PivotRow;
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

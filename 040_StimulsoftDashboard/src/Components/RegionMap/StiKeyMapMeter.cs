/*
 * Region-map meter marking a dimension expression as the key that matches map regions. It supplies
 * only a fixed identifier and a localized caption; the constructors forward their arguments to
 * StiDimensionMeter unchanged.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Dashboard.Components.RegionMap;

public class StiKeyMapMeter : StiDimensionMeter, IStiKeyMapMeter
{
    #region Properties override
    /// <summary>
    /// The caption is looked up on every read, so it follows the current localization, and it is
    /// excluded from JSON and the property grid.
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    public override string LocalizedName => Loc.Get("PropertyMain", "Key");

    [Browsable(false)]
    public override StiMeterIdent Ident { get; } = StiMeterIdent.KeyMapMeter;
    #endregion

    public StiKeyMapMeter()
    {
    }

    public StiKeyMapMeter(string expression, string label) : base(expression, label)
    {
    }

    public StiKeyMapMeter(string key, string expression, string label) : base(key, expression, label)
    {
    }
}

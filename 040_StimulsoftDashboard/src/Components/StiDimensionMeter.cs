/*
 * An abstract meter with no members of its own. Its three constructors pass the same argument
 * shapes straight to StiMeter, and it adds IStiDimensionMeter to the type.
 */
using Newtonsoft.Json;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Dashboard.Components
{
    [JsonObject]
    public abstract class StiDimensionMeter : StiMeter, IStiDimensionMeter
    {
        #region Constructors

        public StiDimensionMeter() : base()
        {
        }

        public StiDimensionMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiDimensionMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }

        #endregion
    }
}

using Stimulsoft.Base.Meters;

namespace Stimulsoft.Dashboard.Components
{
    /// <summary>
    /// Represents a class that is an abstract description of the StiMeasureMeter component.
    /// </summary>
    [Newtonsoft.Json.JsonObject]
    public abstract class StiMeasureMeter : StiMeter, IStiMeasureMeter
    {
        #region Ctors
        /// <summary>
        /// Generates a fresh key through the base constructor, as the two-argument overload does;
        /// only the three-argument overload keeps a caller-supplied key.
        /// </summary>
        public StiMeasureMeter()
        {
        }

        public StiMeasureMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiMeasureMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}

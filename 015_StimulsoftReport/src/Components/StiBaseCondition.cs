using System;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The base class of the conditions of a component (highlight, data bar, color scale, icon set).
    /// </summary>
    public abstract class StiBaseCondition : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        /// <summary>
        /// Writes the kind of the condition as "Ident"; a JSON template creates the condition by it.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", this.GetType().Name);

            return jObject;
        }

        public abstract void LoadFromJsonObject(JObject jObject);
        #endregion
    }
}

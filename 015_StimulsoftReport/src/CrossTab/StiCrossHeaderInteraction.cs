using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// The interaction of a header of a cross-tab: besides that of a component, collapsing of the
    /// cells under the header in the viewer.
    /// </summary>
    public class StiCrossHeaderInteraction : StiInteraction
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBool("CollapsingEnabled", CollapsingEnabled);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var jProp in jObject.Properties())
            {
                if (jProp.Name == "CollapsingEnabled")
                    this.CollapsingEnabled = jProp.Value.ToObject<bool>();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the header can be collapsed in the viewer.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public virtual bool CollapsingEnabled { get; set; }
        #endregion
    }
}

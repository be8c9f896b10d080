using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The interaction of a band: besides that of a component, collapsing of its content and
    /// selection of its rows in the viewer.
    /// </summary>
    public class StiBandInteraction : StiInteraction
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool("CollapsingEnabled", CollapsingEnabled);
            jObject.AddPropertyBool("CollapseGroupFooter", CollapseGroupFooter);
            jObject.AddPropertyBool("SelectionEnabled", SelectionEnabled);
            jObject.AddPropertyStringNullOrEmpty("Collapsed", Collapsed.Value);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "CollapsingEnabled":
                        this.CollapsingEnabled = jProp.Value.ToObject<bool>();
                        break;

                    case "CollapseGroupFooter":
                        this.CollapseGroupFooter = jProp.Value.ToObject<bool>();
                        break;

                    case "SelectionEnabled":
                        this.SelectionEnabled = jProp.Value.ToObject<bool>();
                        break;

                    case "Collapsed":
                        this.Collapsed = new StiExpression(jProp.Value.ToObject<string>());
                        break;
                }
            }
        }
        #endregion

        #region Properties
        public override bool IsDefault => base.IsDefault && !CollapsingEnabled && !CollapseGroupFooter && !SelectionEnabled &&
            string.IsNullOrEmpty(Collapsed.Value);

        /// <summary>
        /// Gets or sets a value which indicates that the content of the band can be collapsed in the viewer.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public virtual bool CollapsingEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the group footer is collapsed with its group.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public virtual bool CollapseGroupFooter { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the rows of the band can be selected in the viewer.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public virtual bool SelectionEnabled { get; set; }

        private StiExpression collapsed;
        /// <summary>
        /// Gets or sets the expression which tells whether the collapsible content of the band starts collapsed.
        /// </summary>
        [StiSerializable]
        public virtual StiExpression Collapsed
        {
            get
            {
                return collapsed ?? (collapsed = new StiExpression());
            }
            set
            {
                collapsed = value;
            }
        }
        #endregion
    }
}

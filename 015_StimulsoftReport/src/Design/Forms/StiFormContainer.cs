using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Forms
{
    /// <summary>
    /// A page of a report that holds a form of the forms designer: the form's text (Content), saved and loaded with the
    /// report ("Ident": "StiFormContainer" with its "Content", as the forms read it).
    /// </summary>
    public class StiFormContainer : StiPage
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text of the form.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string Content { get; set; } = string.Empty;
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(Content), Content);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                if (property.Name == nameof(Content))
                    Content = property.DeserializeString();
            }
        }
        #endregion

        public StiFormContainer() : this(null)
        {
        }

        public StiFormContainer(StiReport report) : base(report)
        {
        }
    }
}

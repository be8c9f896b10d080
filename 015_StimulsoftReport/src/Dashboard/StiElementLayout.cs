using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Layout settings of a dashboard element: which of its title buttons (save, full screen) are shown.
    /// </summary>
    [TypeConverter(typeof(Design.StiElementLayoutConverter))]
    public class StiElementLayout
    {
        #region Properties
        /// <summary>
        /// Element that owns this layout; null for a layout made from its values only.
        /// </summary>
        [Browsable(false)]
        public IStiElement Element { get; set; }

        [DefaultValue(true)]
        public bool SaveButton { get; set; } = true;

        [DefaultValue(true)]
        public bool FullScreenButton { get; set; } = true;

        [Browsable(false)]
        public bool IsDefault => SaveButton && FullScreenButton;
        #endregion

        #region Methods.Json
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyBool(nameof(SaveButton), SaveButton, true);
            jObject.AddPropertyBool(nameof(FullScreenButton), FullScreenButton, true);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(SaveButton):
                        SaveButton = property.Value.ToObject<bool>();
                        break;

                    case nameof(FullScreenButton):
                        FullScreenButton = property.Value.ToObject<bool>();
                        break;
                }
            }
        }

        public static StiElementLayout CreateFromJsonObject(JObject jObject, IStiElement element)
        {
            var layout = new StiElementLayout(element);
            if (jObject != null)
                layout.LoadFromJsonObject(jObject);

            return layout;
        }
        #endregion

        public StiElementLayout(IStiElement element)
        {
            Element = element;
        }

        public StiElementLayout(bool saveButton, bool fullScreenButton)
        {
            SaveButton = saveButton;
            FullScreenButton = fullScreenButton;
        }
    }
}

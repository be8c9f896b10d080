using System;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Binds a property of an object, named by Name, to a data field or expression in Binding. It
    /// is saved through the serializable attributes and through JSON.
    /// </summary>
    [StiSerializable]
    public class StiAppBinding : ICloneable, IStiJsonReportObject
    {
        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty("Name", Name);
            jObject.AddPropertyStringNullOrEmpty("Binding", Binding);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (JProperty property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Name):
                        this.Name = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Binding):
                        this.Binding = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            return new StiAppBinding(this.Name, this.Binding);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets name of a property of object.
        /// </summary>
        [StiSerializable]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a binding for the property.
        /// </summary>
        [StiSerializable]
        public string Binding { get; set; }
        #endregion

        #region Constructors
        public StiAppBinding(string name, string binding)
        {
            this.Name = name;
            this.Binding = binding;
        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Data.Design;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// A data transformation action applied to the column of the meter whose key is Key.
    /// </summary>
    [TypeConverter(typeof(StiDataActionConverter))]
    public class StiDataActionRule : StiDataRule, IStiJsonReportObject
    {
        #region ICloneable
        public override object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(Key), Key);
            jObject.AddPropertyStringNullOrEmpty(nameof(Path), Path);
            jObject.AddPropertyEnum(nameof(Type), Type, default(StiDataActionType));

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Key):
                        Key = property.DeserializeString();
                        break;

                    case nameof(Type):
                        Type = property.DeserializeEnum<StiDataActionType>();
                        break;

                    case nameof(Path):
                        Path = property.DeserializeString();
                        break;
                }
            }
        }

        public static StiDataActionRule LoadFromJson(JObject jObject)
        {
            var rule = new StiDataActionRule();
            rule.LoadFromJsonObject(jObject);
            return rule;
        }
        #endregion

        #region Methods
        public int GetUniqueCode()
        {
            unchecked
            {
                return (Key?.GetHashCode() ?? 0) * 397 ^ Type.GetHashCode();
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public string Key { get; set; }

        [StiSerializable]
        public StiDataActionType Type { get; set; }

        /// <summary>
        /// The column of the action by its name (the transformation's designer names the columns so).
        /// </summary>
        [StiSerializable]
        public string Path { get; set; }
        #endregion

        public StiDataActionRule()
        {
        }

        /// <summary>
        /// The constructor that StiDataActionConverter's instance descriptor names.
        /// </summary>
        public StiDataActionRule(StiDataActionType type)
        {
            this.Type = type;
        }
    }
}

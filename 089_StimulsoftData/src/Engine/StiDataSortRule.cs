using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Orders a data table by the column of the meter whose key is Key.
    /// </summary>
    public class StiDataSortRule : StiDataRule, IStiJsonReportObject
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
            jObject.AddPropertyEnum(nameof(Direction), Direction, StiDataSortDirection.Ascending);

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

                    case nameof(Direction):
                        Direction = property.DeserializeEnum<StiDataSortDirection>();
                        break;
                }
            }
        }

        public static StiDataSortRule LoadFromJson(JObject jObject)
        {
            var rule = new StiDataSortRule();
            rule.LoadFromJsonObject(jObject);
            return rule;
        }
        #endregion

        #region Methods
        public int GetUniqueCode()
        {
            unchecked
            {
                return (Key?.GetHashCode() ?? 0) * 397 ^ Direction.GetHashCode();
            }
        }

        /// <summary>
        /// A new list that holds this rule alone (the element's user sorts).
        /// </summary>
        public List<StiDataSortRule> ToList()
        {
            return new List<StiDataSortRule> { this };
        }
        #endregion

        #region Properties
        [StiSerializable]
        public string Key { get; set; }

        [StiSerializable]
        public StiDataSortDirection Direction { get; set; }
        #endregion

        public StiDataSortRule()
        {
        }

        public StiDataSortRule(string key, StiDataSortDirection direction)
        {
            this.Key = key;
            this.Direction = direction;
        }
    }
}

using System;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Keeps the Count rows with the greatest (Top) or least (Bottom) values of the measure named by
    /// MeasureField (the first measure when it is empty); with ShowOthers the rest are summed into one
    /// row captioned OthersText.
    /// </summary>
    public class StiDataTopN : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyEnum(nameof(Mode), Mode, StiDataTopNMode.None);
            jObject.AddPropertyInt(nameof(Count), Count, 5);
            jObject.AddPropertyBool(nameof(ShowOthers), ShowOthers, true);
            jObject.AddPropertyStringNullOrEmpty(nameof(OthersText), OthersText);
            jObject.AddPropertyStringNullOrEmpty(nameof(MeasureField), MeasureField);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Mode):
                        Mode = property.DeserializeEnum<StiDataTopNMode>();
                        break;

                    case nameof(Count):
                        Count = property.DeserializeInt();
                        break;

                    case nameof(ShowOthers):
                        ShowOthers = property.DeserializeBool();
                        break;

                    case nameof(OthersText):
                        OthersText = property.DeserializeString();
                        break;

                    case nameof(MeasureField):
                        MeasureField = property.DeserializeString();
                        break;
                }
            }
        }

        public static StiDataTopN CreateFromJsonObject(JObject jObject)
        {
            var topN = new StiDataTopN();
            if (jObject != null)
                topN.LoadFromJsonObject(jObject);

            return topN;
        }
        #endregion

        #region Methods
        public int GetUniqueCode()
        {
            unchecked
            {
                var hash = Mode.GetHashCode();
                hash = hash * 397 ^ Count;
                hash = hash * 397 ^ ShowOthers.GetHashCode();
                hash = hash * 397 ^ (OthersText?.GetHashCode() ?? 0);
                hash = hash * 397 ^ (MeasureField?.GetHashCode() ?? 0);
                return hash;
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public StiDataTopNMode Mode { get; set; } = StiDataTopNMode.None;

        [StiSerializable]
        public int Count { get; set; } = 5;

        [StiSerializable]
        public bool ShowOthers { get; set; } = true;

        [StiSerializable]
        public string OthersText { get; set; }

        [StiSerializable]
        public string MeasureField { get; set; }

        public bool IsDefault => Mode == StiDataTopNMode.None && Count == 5 && ShowOthers && string.IsNullOrEmpty(OthersText) && string.IsNullOrEmpty(MeasureField);
        #endregion
    }
}

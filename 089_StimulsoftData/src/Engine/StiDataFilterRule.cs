using System;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Keeps the rows whose value in the column Path meets Condition with Value (and Value2 for
    /// ranges). Values are kept as text, as the user typed them; with IsExpression they are report
    /// expressions, evaluated before the rule is checked.
    /// </summary>
    public class StiDataFilterRule : StiDataRule, IStiJsonReportObject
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
            jObject.AddPropertyEnum(nameof(Condition), Condition, StiDataFilterCondition.EqualTo);
            jObject.AddPropertyStringNullOrEmpty(nameof(Value), Value);
            jObject.AddPropertyStringNullOrEmpty(nameof(Value2), Value2);
            jObject.AddPropertyBool(nameof(IsEnabled), IsEnabled, true);
            jObject.AddPropertyBool(nameof(IsExpression), IsExpression);
            jObject.AddPropertyStringNullOrEmpty(nameof(ElementKey), ElementKey);
            jObject.AddPropertyEnum(nameof(Operation), Operation, StiDataFilterOperation.And);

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

                    case nameof(Path):
                        Path = property.DeserializeString();
                        break;

                    case nameof(Condition):
                        Condition = property.DeserializeEnum<StiDataFilterCondition>();
                        break;

                    case nameof(Value):
                        Value = property.DeserializeString();
                        break;

                    case nameof(Value2):
                        Value2 = property.DeserializeString();
                        break;

                    case nameof(IsEnabled):
                        IsEnabled = property.DeserializeBool();
                        break;

                    case nameof(IsExpression):
                        IsExpression = property.DeserializeBool();
                        break;

                    case nameof(ElementKey):
                        ElementKey = property.DeserializeString();
                        break;

                    case nameof(Operation):
                        Operation = property.DeserializeEnum<StiDataFilterOperation>();
                        break;
                }
            }
        }

        public static StiDataFilterRule LoadFromJson(JObject jObject)
        {
            var rule = new StiDataFilterRule();
            rule.LoadFromJsonObject(jObject);
            return rule;
        }
        #endregion

        #region Methods
        public int GetUniqueCode()
        {
            unchecked
            {
                var hash = Key?.GetHashCode() ?? 0;
                hash = hash * 397 ^ (Path?.GetHashCode() ?? 0);
                hash = hash * 397 ^ Condition.GetHashCode();
                hash = hash * 397 ^ (Value?.GetHashCode() ?? 0);
                hash = hash * 397 ^ (Value2?.GetHashCode() ?? 0);
                hash = hash * 397 ^ IsEnabled.GetHashCode();
                hash = hash * 397 ^ IsExpression.GetHashCode();
                hash = hash * 397 ^ (ElementKey?.GetHashCode() ?? 0);
                hash = hash * 397 ^ Operation.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// The rule as the filter lists show it: its column, condition and the values the condition takes
        /// ("Region EqualTo North", "Amount Between 1 - 5", "Region IsNull").
        /// </summary>
        public string GetStringRepresentation()
        {
            switch (Condition)
            {
                case StiDataFilterCondition.Between:
                case StiDataFilterCondition.NotBetween:
                    return $"{Path} {Condition} {Value} - {Value2}";

                case StiDataFilterCondition.IsNull:
                case StiDataFilterCondition.IsNotNull:
                case StiDataFilterCondition.IsEmpty:
                case StiDataFilterCondition.IsNotEmpty:
                case StiDataFilterCondition.IsBlank:
                case StiDataFilterCondition.IsNotBlank:
                case StiDataFilterCondition.IsAlwaysFalse:
                    return $"{Path} {Condition}";

                default:
                    return $"{Path} {Condition} {Value}";
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public string Key { get; set; }

        [StiSerializable]
        public string Path { get; set; }

        /// <summary>
        /// A second column of the rule (the viewer trims it for its filter text); no rule of this program sets it.
        /// </summary>
        public string Path2 { get; set; }

        [StiSerializable]
        public StiDataFilterCondition Condition { get; set; }

        [StiSerializable]
        public string Value { get; set; }

        [StiSerializable]
        public string Value2 { get; set; }

        /// <summary>
        /// A disabled rule lets every row pass.
        /// </summary>
        [StiSerializable]
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Value and Value2 are report expressions.
        /// </summary>
        [StiSerializable]
        public bool IsExpression { get; set; }

        /// <summary>
        /// The key of the element that set the rule (a filter of another element).
        /// </summary>
        [StiSerializable]
        public string ElementKey { get; set; }

        /// <summary>
        /// How the rule joins the others of the list: And, or Or (one of the Or rules must hold).
        /// </summary>
        [StiSerializable]
        public StiDataFilterOperation Operation { get; set; }
        #endregion

        public StiDataFilterRule()
        {
        }

        public StiDataFilterRule(string path, StiDataFilterCondition condition, string value = null)
        {
            this.Path = path;
            this.Condition = condition;
            this.Value = value;
        }

        public StiDataFilterRule(string key, string path, StiDataFilterCondition condition)
            : this(key, path, condition, null, null)
        {
        }

        public StiDataFilterRule(string key, string path, StiDataFilterCondition condition, string value)
            : this(key, path, condition, value, null)
        {
        }

        public StiDataFilterRule(string key, string path, StiDataFilterCondition condition, string value, string value2, bool isEnabled, bool isExpression)
            : this(key, path, condition, value, value2, isExpression)
        {
            this.IsEnabled = isEnabled;
        }

        public StiDataFilterRule(string key, string path, StiDataFilterCondition condition, string value, string value2, bool isExpression = false)
        {
            this.Key = key;
            this.Path = path;
            this.Condition = condition;
            this.Value = value;
            this.Value2 = value2;
            this.IsExpression = isExpression;
        }
    }
}

/*
 * Describes one argument of a user function by name, type and description. It can save itself to
 * JSON, load itself back and give a C#-style signature text through ToString. Object is the
 * declared default type, both in the DefaultValue attribute and when saving. The Order values fix
 * the order in which the three properties are listed.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Class describes a function argument value.
    /// </summary>
    [StiSerializable]
    public class StiUserFunctionArgumentValue : ICloneable
    {

        #region ICloneable
        /// <summary>
        /// MemberwiseClone copies a string pair and an enum, so nothing the copy holds can be
        /// changed through the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Json
        public JObject SaveToJsonObject()
        {
            var jObject = new JObject();
            // Object is passed as the default value, the same one the Type property declares.
            jObject.AddPropertyEnum(nameof(Type), Type, StiUserFunctionArgumentType.Object);
            jObject.AddPropertyStringNullOrEmpty(nameof(Name), Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Description), Description);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Only properties present in the JSON are applied; unknown names are skipped, and
            // absent ones keep their current values.
            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {
                    case nameof(Type):
                        this.Type = StiJsonReportObjectHelper.DeserializeEnum<StiUserFunctionArgumentType>(jProperty);
                        break;

                    case nameof(Name):
                        this.Name = StiJsonReportObjectHelper.DeserializeString(jProperty);
                        break;

                    case nameof(Description):
                        this.Description = StiJsonReportObjectHelper.DeserializeString(jProperty);
                        break;
                }
            }
        }

        /// <summary>
        /// Sort keys for the StiOrder attributes, spaced 100 apart.
        /// </summary>
        public enum Order
        {
            Type = 100,
            Name = 200,
            Description = 300
        }
        #endregion

        [StiSerializable]
        [StiCategory("Data", StiCategorySource.Default)]
        [StiOrder((int)Order.Type)]
        [TypeConverter(typeof(StiEnumConverter))]
        [DefaultValue(StiUserFunctionArgumentType.Object)]
        public StiUserFunctionArgumentType Type { get; set; }


        [StiSerializable]
        [StiCategory("Data", StiCategorySource.Default)]
        [StiOrder((int)Order.Name)]
        public string Name { get; set; }

        [StiSerializable]
        [StiCategory("Data", StiCategorySource.Default)]
        [StiOrder((int)Order.Description)]
        public string Description { get; set; }

        public override string ToString()
        {
            // Formats as "name: type", so Name "count" with Type Int gives "count: int". A value
            // outside the listed cases yields only its enum name, without the argument name.
            switch (this.Type)
            {
                case StiUserFunctionArgumentType.Object:
                    return $"{this.Name}: object";
                case StiUserFunctionArgumentType.ObjectArray:
                    return $"{this.Name}: object[]";
                case StiUserFunctionArgumentType.Bool:
                    return $"{this.Name}: bool";
                case StiUserFunctionArgumentType.Byte:
                    return $"{this.Name}: byte";
                case StiUserFunctionArgumentType.ByteArray:
                    return $"{this.Name}: byte[]";
                case StiUserFunctionArgumentType.Sbyte:
                    return $"{this.Name}: sbyte";
                case StiUserFunctionArgumentType.Char:
                    return $"{this.Name}: char";
                case StiUserFunctionArgumentType.Decimal:
                    return $"{this.Name}: decimal";
                case StiUserFunctionArgumentType.Double:
                    return $"{this.Name}: double";
                case StiUserFunctionArgumentType.Float:
                    return $"{this.Name}: float";
                case StiUserFunctionArgumentType.Int:
                    return $"{this.Name}: int";
                case StiUserFunctionArgumentType.Uint:
                    return $"{this.Name}: uint";
                case StiUserFunctionArgumentType.Long:
                    return $"{this.Name}: long";
                case StiUserFunctionArgumentType.Ulong:
                    return $"{this.Name}: ulong";
                case StiUserFunctionArgumentType.Short:
                    return $"{this.Name}: short";
                case StiUserFunctionArgumentType.Ushort:
                    return $"{this.Name}: ushort";
                case StiUserFunctionArgumentType.String:
                    return $"{this.Name}: string";
                case StiUserFunctionArgumentType.DateTime:
                    return $"{this.Name}: DateTime";
                case StiUserFunctionArgumentType.DateTimeOffset:
                    return $"{this.Name}: DateTimeOffset";
                case StiUserFunctionArgumentType.TimeSpan:
                    return $"{this.Name}: TimeSpan";
                default:
                    return Type.ToString();
            }
        }

        /// <summary>
        /// Used by the collection's JSON loading, which fills the properties afterwards.
        /// </summary>
        public StiUserFunctionArgumentValue()
        {
        }

        /// <summary>
        /// Sets name, type and description in one step.
        /// </summary>
        public StiUserFunctionArgumentValue(string name, StiUserFunctionArgumentType type, string description)
        {
            this.Name = name;
            this.Type = type;
            this.Description = description;
        }
    }
}

/*
 * Describes the return type of a user function as a type value and a description. It can save
 * itself to JSON, load itself back and give a C#-style type name through ToString. It uses the
 * argument type enum, so a return type can name any type an argument can.
 */
using System;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Class describes the return type of a function.
    /// </summary>
    [StiSerializable]
    public class StiUserFunctionReturnType
    {
        #region Json
        public JObject SaveToJsonObject()
        {
            var jObject = new JObject();
            // Unlike the argument class, no default value is passed to AddPropertyEnum here.
            jObject.AddPropertyEnum(nameof(Type), Type);
            jObject.AddPropertyStringNullOrEmpty(nameof(Description), Description);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Unknown property names are skipped; properties absent from the JSON keep their
            // current values.
            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {
                    case nameof(Type):
                        this.Type = StiJsonReportObjectHelper.DeserializeEnum<StiUserFunctionArgumentType>(jProperty);
                        break;

                    case nameof(Description):
                        this.Description = StiJsonReportObjectHelper.DeserializeString(jProperty);
                        break;
                }
            }
        }

        /// <summary>
        /// Sort keys for the StiOrder attributes on Type and Description.
        /// </summary>
        public enum Order
        {
            Type = 100,
            Description = 200
        }
        #endregion

        [StiSerializable]
        [StiOrder((int)Order.Type)]
        [TypeConverter(typeof(StiEnumConverter))]
        [DefaultValue(StiUserFunctionArgumentType.Object)]
        public StiUserFunctionArgumentType Type
        {
            get;
            set;
        }

        [StiSerializable]
        [StiOrder((int)Order.Description)]
        public string Description
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Maps each type to its C# keyword or .NET type name; ByteArray gives "byte[]" and
            // DateTime gives "DateTime". Values outside the list fall back to the enum name.
            switch (Type)
            {
                case StiUserFunctionArgumentType.Object:
                    return "object";
                case StiUserFunctionArgumentType.ObjectArray:
                    return "object[]";
                case StiUserFunctionArgumentType.Bool:
                    return "bool";
                case StiUserFunctionArgumentType.Byte:
                    return "byte";
                case StiUserFunctionArgumentType.ByteArray:
                    return "byte[]";
                case StiUserFunctionArgumentType.Sbyte:
                    return "sbyte";
                case StiUserFunctionArgumentType.Char:
                    return "char";
                case StiUserFunctionArgumentType.Decimal:
                    return "decimal";
                case StiUserFunctionArgumentType.Double:
                    return "double";
                case StiUserFunctionArgumentType.Float:
                    return "float";
                case StiUserFunctionArgumentType.Int:
                    return "int";
                case StiUserFunctionArgumentType.Uint:
                    return "uint";
                case StiUserFunctionArgumentType.Long:
                    return "long";
                case StiUserFunctionArgumentType.Ulong:
                    return "ulong";
                case StiUserFunctionArgumentType.Short:
                    return "short";
                case StiUserFunctionArgumentType.Ushort:
                    return "ushort";
                case StiUserFunctionArgumentType.String:
                    return "string";
                case StiUserFunctionArgumentType.DateTime:
                    return "DateTime";
                case StiUserFunctionArgumentType.DateTimeOffset:
                    return "DateTimeOffset";
                case StiUserFunctionArgumentType.TimeSpan:
                    return "TimeSpan";
                default:
                    return this.Type.ToString();
            }
        }

        /// <summary>
        /// Leaves Type at the enum's zero value and Description null.
        /// </summary>
        public StiUserFunctionReturnType()
        {
        }

        /// <summary>
        /// Sets type and description together.
        /// </summary>
        public StiUserFunctionReturnType(StiUserFunctionArgumentType type, string description)
        {
            this.Type = type;
            this.Description = description;
        }
    }
}

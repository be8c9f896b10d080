#region Using

using System;
using System.ComponentModel;
using System.Globalization;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a variable of the dictionary. A variable without a name stands for a category of variables.
    /// </summary>
    public class StiVariable : IStiName, IStiAlias, IStiInherited, ICloneable, IStiJsonReportObject, IStiAppVariable
    {
        #region IStiAppCell
        string IStiAppCell.GetKey()
        {
            return Key = StiKeyHelper.GetOrGeneratedKey(Key);
        }

        void IStiAppCell.SetKey(string key)
        {
            Key = key;
        }
        #endregion

        #region IStiAppVariable
        string IStiAppDataCell.GetName()
        {
            return Name;
        }

        object IStiAppVariable.GetValue()
        {
            // The value of an expression, not its text (ValueObject), unless a value was set.
            return InitBy == StiVariableInitBy.Expression && valueObject == null && Dictionary?.Report != null ? Dictionary.Report[Name] : ValueObject;
        }

        Type IStiAppVariable.GetCellType()
        {
            return Type;
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(Category), Category);
            jObject.AddPropertyStringNullOrEmpty(nameof(Name), Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Alias), Alias);
            jObject.AddPropertyStringNullOrEmpty(nameof(Description), Description);
            jObject.AddPropertyStringNullOrEmpty(nameof(Type), StiDictionaryJsonHelper.GetTypeName(Type));
            jObject.AddPropertyStringNullOrEmpty(nameof(Value), Value);
            jObject.AddPropertyEnum(nameof(InitBy), InitBy, StiVariableInitBy.Value);
            jObject.AddPropertyBool(nameof(ReadOnly), ReadOnly);
            jObject.AddPropertyBool(nameof(Function), Function);
            jObject.AddPropertyBool(nameof(RequestFromUser), RequestFromUser);
            jObject.AddPropertyBool(nameof(AllowUseAsSqlParameter), AllowUseAsSqlParameter);
            jObject.AddPropertyStringNullOrEmpty(nameof(Key), Key);

            if (!DialogInfo.IsDefault)
            {
                var jDialogInfo = new JObject();
                jDialogInfo.AddPropertyStringArray(nameof(StiDialogInfo.Keys), DialogInfo.Keys);
                jDialogInfo.AddPropertyStringArray(nameof(StiDialogInfo.Values), DialogInfo.Values);
                jDialogInfo.AddPropertyBool(nameof(StiDialogInfo.AllowUserValues), DialogInfo.AllowUserValues, true);
                jDialogInfo.AddPropertyStringNullOrEmpty(nameof(StiDialogInfo.Mask), DialogInfo.Mask);
                jDialogInfo.AddPropertyEnum(nameof(StiDialogInfo.DateTimeType), DialogInfo.DateTimeType, StiDateTimeType.DateAndTime);
                jDialogInfo.AddPropertyEnum(nameof(StiDialogInfo.ItemsInitializationType), DialogInfo.ItemsInitializationType, StiItemsInitializationType.Items);
                jDialogInfo.AddPropertyStringNullOrEmpty(nameof(StiDialogInfo.KeysColumn), DialogInfo.KeysColumn);
                jDialogInfo.AddPropertyStringNullOrEmpty(nameof(StiDialogInfo.ValuesColumn), DialogInfo.ValuesColumn);
                jDialogInfo.AddPropertyStringNullOrEmpty(nameof(StiDialogInfo.CheckedColumn), DialogInfo.CheckedColumn);
                jDialogInfo.AddPropertyBool(nameof(StiDialogInfo.BindingValue), DialogInfo.BindingValue);
                jDialogInfo.AddPropertyStringNullOrEmpty(nameof(StiDialogInfo.BindingValuesColumn), DialogInfo.BindingValuesColumn);
                jDialogInfo.AddPropertyEnum(nameof(StiDialogInfo.SortDirection), DialogInfo.SortDirection, StiVariableSortDirection.None);
                jDialogInfo.AddPropertyEnum(nameof(StiDialogInfo.SortField), DialogInfo.SortField, StiVariableSortField.Keys);
                jObject.AddPropertyJObject(nameof(DialogInfo), jDialogInfo);
            }

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Category):
                        this.Category = property.DeserializeString();
                        break;

                    case nameof(Name):
                        this.Name = property.DeserializeString();
                        break;

                    case nameof(Alias):
                        this.Alias = property.DeserializeString();
                        break;

                    case nameof(Description):
                        this.Description = property.DeserializeString();
                        break;

                    case nameof(Type):
                        this.Type = StiDictionaryJsonHelper.GetType(property.DeserializeString());
                        break;

                    case nameof(Value):
                        this.Value = property.DeserializeString();
                        break;

                    case nameof(InitBy):
                        this.InitBy = property.DeserializeEnum<StiVariableInitBy>();
                        break;

                    case nameof(ReadOnly):
                        this.ReadOnly = property.DeserializeBool();
                        break;

                    case nameof(Function):
                        this.Function = property.DeserializeBool();
                        break;

                    case nameof(RequestFromUser):
                        this.RequestFromUser = property.DeserializeBool();
                        break;

                    case nameof(AllowUseAsSqlParameter):
                        this.AllowUseAsSqlParameter = property.DeserializeBool();
                        break;

                    case nameof(Key):
                        this.Key = property.DeserializeString();
                        break;

                    case nameof(DialogInfo):
                        LoadDialogInfo(property.Value as JObject);
                        break;
                }
            }
        }

        private void LoadDialogInfo(JObject jObject)
        {
            var info = new StiDialogInfo();

            foreach (var property in jObject?.Properties() ?? new JProperty[0])
            {
                switch (property.Name)
                {
                    case nameof(StiDialogInfo.Keys):
                        info.Keys = property.DeserializeStringArray();
                        break;

                    case nameof(StiDialogInfo.Values):
                        info.Values = property.DeserializeStringArray();
                        break;

                    case nameof(StiDialogInfo.AllowUserValues):
                        info.AllowUserValues = property.DeserializeBool();
                        break;

                    case nameof(StiDialogInfo.Mask):
                        info.Mask = property.DeserializeString();
                        break;

                    case nameof(StiDialogInfo.DateTimeType):
                        info.DateTimeType = property.DeserializeEnum<StiDateTimeType>();
                        break;

                    case nameof(StiDialogInfo.ItemsInitializationType):
                        info.ItemsInitializationType = property.DeserializeEnum<StiItemsInitializationType>();
                        break;

                    case nameof(StiDialogInfo.KeysColumn):
                        info.KeysColumn = property.DeserializeString();
                        break;

                    case nameof(StiDialogInfo.ValuesColumn):
                        info.ValuesColumn = property.DeserializeString();
                        break;

                    case nameof(StiDialogInfo.CheckedColumn):
                        info.CheckedColumn = property.DeserializeString();
                        break;

                    case nameof(StiDialogInfo.BindingValue):
                        info.BindingValue = property.DeserializeBool();
                        break;

                    case nameof(StiDialogInfo.BindingValuesColumn):
                        info.BindingValuesColumn = property.DeserializeString();
                        break;

                    case nameof(StiDialogInfo.SortDirection):
                        info.SortDirection = property.DeserializeEnum<StiVariableSortDirection>();
                        break;

                    case nameof(StiDialogInfo.SortField):
                        info.SortField = property.DeserializeEnum<StiVariableSortField>();
                        break;
                }
            }
            this.DialogInfo = info;
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            var variable = (StiVariable)MemberwiseClone();
            variable.Dictionary = null;
            variable.DialogInfo = (StiDialogInfo)DialogInfo?.Clone();
            return variable;
        }
        #endregion

        #region Consts
        /// <summary>
        /// Stands in Value between the two bounds of a range (or their two expressions).
        /// </summary>
        private const string RangeSeparator = "<<|>>";
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the dictionary in which this variable is registered.
        /// </summary>
        [Browsable(false)]
        public StiDictionary Dictionary { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this variable is inherited from a master report.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool Inherited { get; set; }

        /// <summary>
        /// Gets a value indicating whether this item stands for a category of variables.
        /// </summary>
        [Browsable(false)]
        public bool IsCategory => string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Category);

        /// <summary>
        /// Gets or sets the expression of the start of a range variable initialized by expression: the part of Value
        /// before the range separator.
        /// </summary>
        [Browsable(false)]
        public string InitByExpressionFrom
        {
            get
            {
                return GetRangeParts(value)[0];
            }
            set
            {
                Value = value + RangeSeparator + InitByExpressionTo;
            }
        }

        /// <summary>
        /// Gets or sets the expression of the end of a range variable initialized by expression: the part of Value
        /// after the range separator.
        /// </summary>
        [Browsable(false)]
        public string InitByExpressionTo
        {
            get
            {
                return GetRangeParts(value)[1];
            }
            set
            {
                Value = InitByExpressionFrom + RangeSeparator + value;
            }
        }

        private string category = string.Empty;
        /// <summary>
        /// Gets or sets the category of the variable.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value ?? string.Empty;
            }
        }

        private string name = string.Empty;
        /// <summary>
        /// Gets or sets the name of the variable.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value ?? string.Empty;
            }
        }

        private string alias = string.Empty;
        /// <summary>
        /// Gets or sets the alias of the variable.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Alias
        {
            get
            {
                return alias;
            }
            set
            {
                alias = value ?? string.Empty;
            }
        }

        private string description = string.Empty;
        /// <summary>
        /// Gets or sets the description of the variable.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value ?? string.Empty;
            }
        }

        private Type type = typeof(string);
        /// <summary>
        /// Gets or sets the type of the variable.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        public Type Type
        {
            get
            {
                return type;
            }
            set
            {
                if (type != value)
                    valueObject = null;

                type = value ?? typeof(string);
            }
        }

        private string value = string.Empty;
        /// <summary>
        /// Gets or sets the value of the variable as a string (the expression when InitBy is Expression).
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value ?? string.Empty;
                valueObject = null;
            }
        }

        private object valueObject;
        /// <summary>
        /// Gets or sets the value of the variable as an object of its type. Without a set object the
        /// Value string is converted to the type of the variable (invariant culture).
        /// </summary>
        [Browsable(false)]
        public object ValueObject
        {
            get
            {
                if (valueObject != null || InitBy != StiVariableInitBy.Value)
                    return valueObject ?? (InitBy == StiVariableInitBy.Expression ? value : null);

                return ConvertValue(value, type);
            }
            set
            {
                this.value = ConvertToString(value);
                valueObject = value;
            }
        }

        /// <summary>
        /// Gets or sets how the value of the variable is given.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiVariableInitBy.Value)]
        public StiVariableInitBy InitBy { get; set; } = StiVariableInitBy.Value;

        /// <summary>
        /// Gets or sets a value indicating whether the variable can't be changed at runtime.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(false)]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the value is calculated each time the variable is read.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(false)]
        public bool Function { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the value of the variable is requested from the user before the report renders.
        /// </summary>
        [StiSerializable]
        [StiCategory("Parameters")]
        [DefaultValue(false)]
        public bool RequestFromUser { get; set; }

        /// <summary>
        /// Gets or sets which item of its list the input of the variable selects first.
        /// </summary>
        [DefaultValue(StiSelectionMode.FromVariable)]
        public StiSelectionMode Selection { get; set; } = StiSelectionMode.FromVariable;

        /// <summary>
        /// Gets or sets whether a string variable may be given no value (null) on the parameters panel.
        /// </summary>
        [StiSerializable]
        [StiCategory("Parameters")]
        [DefaultValue(false)]
        public bool AllowNullableString { get; set; }

        /// <summary>
        /// Gets or sets whether the input of the variable stands on the parameters panel of the viewer.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowOnParametersPanel { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the variable can be used as a parameter of SQL queries.
        /// </summary>
        [StiSerializable]
        [StiCategory("Parameters")]
        [DefaultValue(false)]
        public bool AllowUseAsSqlParameter { get; set; }

        private StiDialogInfo dialogInfo = new StiDialogInfo();
        /// <summary>
        /// Gets or sets the items which the user chooses the value of the variable from.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Parameters")]
        public StiDialogInfo DialogInfo
        {
            get
            {
                return dialogInfo;
            }
            set
            {
                dialogInfo = value ?? new StiDialogInfo();
            }
        }

        /// <summary>
        /// Gets or sets the key of the variable.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string Key { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the text by which an expression reaches the variable (its name), as the dictionary drops it
        /// onto a page.
        /// </summary>
        public static string GetExpressionString(StiVariable variable)
        {
            return variable?.Name;
        }

        /// <summary>
        /// Returns the value of the variable in the report: the value the running report holds, else its expression's
        /// value (InitBy Expression), else its value.
        /// </summary>
        public object Eval(StiReport report)
        {
            if (report?.Variables != null && report.Variables.ContainsKey(Name))
                return report[Name];

            if (report != null && InitBy == StiVariableInitBy.Expression)
                return EvalExpression(report);

            return ValueObject;
        }

        /// <summary>
        /// Returns the value of the expression of the variable; a range variable gets the range of the values of its
        /// From and To expressions.
        /// </summary>
        public object EvalExpression(StiReport report)
        {
            if (!Range.IsRangeType(Type) || Type.IsAbstract)
                return Stimulsoft.Report.Engine.StiParser.ParseTextValue(report, new Stimulsoft.Report.Components.StiExpression("{" + Value + "}"));

            var range = (Range)Activator.CreateInstance(Type);
            range.FromObject = Stimulsoft.Report.Engine.StiParser.ParseTextValue(report, new Stimulsoft.Report.Components.StiExpression("{" + InitByExpressionFrom + "}"));
            range.ToObject = Stimulsoft.Report.Engine.StiParser.ParseTextValue(report, new Stimulsoft.Report.Components.StiExpression("{" + InitByExpressionTo + "}"));
            return range;
        }

        private static string[] GetRangeParts(string value)
        {
            var index = value.IndexOf(RangeSeparator, StringComparison.Ordinal);
            return index < 0
                ? new[] { string.Empty, string.Empty }
                : new[] { value.Substring(0, index), value.Substring(index + RangeSeparator.Length) };
        }

        private static object ConvertValue(string value, Type type)
        {
            if (type == typeof(string)) return value;
            if (string.IsNullOrEmpty(value)) return type.IsValueType ? Activator.CreateInstance(type) : null;

            try
            {
                if (Range.IsRangeType(type) && !type.IsAbstract)
                {
                    var parts = GetRangeParts(value);
                    var boundType = type.GetProperty("From").PropertyType;
                    var range = (Range)Activator.CreateInstance(type);
                    range.FromObject = ConvertValue(parts[0], boundType);
                    range.ToObject = ConvertValue(parts[1], boundType);
                    return range;
                }

                var converter = TypeDescriptor.GetConverter(type);
                if (converter != null && converter.CanConvertFrom(typeof(string)))
                    return converter.ConvertFromString(null, CultureInfo.InvariantCulture, value);

                return StiConvert.ChangeType(value, type);
            }
            catch
            {
                return null;
            }
        }

        private static string ConvertToString(object value)
        {
            if (value == null) return string.Empty;
            if (value is Range range) return ConvertToString(range.FromObject) + RangeSeparator + ConvertToString(range.ToObject);

            try
            {
                var converter = TypeDescriptor.GetConverter(value.GetType());
                if (converter != null && converter.CanConvertTo(typeof(string)))
                    return converter.ConvertToString(null, CultureInfo.InvariantCulture, value);
            }
            catch
            {
            }
            return value.ToString();
        }

        /// <summary>
        /// Returns the name of the variable as the dictionary shows it: its alias alone with <paramref name="onlyAlias"/>
        /// (when it has one), else as ToString().
        /// </summary>
        public string ToString(bool onlyAlias)
        {
            return onlyAlias && !IsCategory && !string.IsNullOrEmpty(Alias) ? Alias : ToString();
        }

        public override string ToString()
        {
            if (IsCategory) return Category;

            return Name == Alias || string.IsNullOrEmpty(Alias) ? Name : $"{Name} [{Alias}]";
        }
        #endregion

        #region Constructors
        public StiVariable() : this(string.Empty, string.Empty, string.Empty, typeof(string), string.Empty, false)
        {
        }

        /// <summary>
        /// Creates an item which stands for the category with the specified name.
        /// </summary>
        public StiVariable(string category) : this(category, string.Empty, string.Empty, typeof(string), string.Empty, false)
        {
        }

        public StiVariable(string category, string name, string alias, Type type, string value, bool readOnly) : this(category, name, alias, type, value, readOnly, false)
        {
        }

        public StiVariable(string category, string name, string alias, Type type, string value, bool readOnly, bool function) : this(category, name, alias, string.Empty, type, value, readOnly, function ? StiVariableInitBy.Expression : StiVariableInitBy.Value, false)
        {
            this.Function = function;
        }

        public StiVariable(string category, string name, string alias, string description, Type type, string value, bool readOnly, StiVariableInitBy initBy, bool requestFromUser)
        {
            this.Category = category;
            this.Name = name;
            this.Alias = alias;
            this.Description = description;
            this.Type = type;
            this.Value = value;
            this.ReadOnly = readOnly;
            this.InitBy = initBy;
            this.RequestFromUser = requestFromUser;
        }
        #endregion
    }
}

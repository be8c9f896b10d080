#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes how a variable is requested from the user: the items which the user chooses from.
    /// A key is stored as a string (an image as base64); the key of a range item is "From&lt;&lt;|&gt;&gt;To";
    /// a key written as "{…}" is an expression.
    /// </summary>
    public class StiDialogInfo : ICloneable
    {
        #region Consts
        internal const string RangeSeparator = "<<|>>";
        #endregion

        #region ICloneable
        public object Clone()
        {
            var info = (StiDialogInfo)MemberwiseClone();
            info.Keys = (string[])Keys?.Clone();
            info.Values = (string[])Values?.Clone();
            info.checkedStates = (bool[])checkedStates?.Clone();
            info.ValidationSettings = (StiValidationSettings)ValidationSettings.Clone();
            return info;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the keys of the items (the values which the variable takes).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [DefaultValue(null)]
        public string[] Keys { get; set; }

        /// <summary>
        /// Gets or sets the texts of the items which the user sees.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [DefaultValue(null)]
        public string[] Values { get; set; }

        private bool[] checkedStates;
        /// <summary>
        /// Gets or sets whether each item is checked in a list, one state a key; a key without a stored
        /// state is checked.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [DefaultValue(null)]
        public bool[] CheckedStates
        {
            get
            {
                var count = Keys?.Length ?? 0;
                if (count > 0 && (checkedStates == null || checkedStates.Length < count))
                {
                    var states = Enumerable.Repeat(true, count).ToArray();
                    checkedStates?.CopyTo(states, 0);
                    checkedStates = states;
                }
                return checkedStates;
            }
            set
            {
                checkedStates = value;
            }
        }

        /// <summary>
        /// Gets or sets the values of the binding column of each item, when the items were read from columns.
        /// </summary>
        internal List<object>[] ValuesBinding { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user may enter a value which is not in the items.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUserValues { get; set; } = true;

        /// <summary>
        /// Gets or sets the mask of the value which the user enters.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Mask { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the expression that filters the items of the list (items from a data column).
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string FilterExpression { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets whether the value the user selected is offered again the next time.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool RememberSelection { get; set; }

        /// <summary>
        /// Gets or sets which parts of a date and time value the user enters.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiDateTimeType.DateAndTime)]
        public StiDateTimeType DateTimeType { get; set; } = StiDateTimeType.DateAndTime;

        /// <summary>
        /// Gets or sets where the items come from.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiItemsInitializationType.Items)]
        public StiItemsInitializationType ItemsInitializationType { get; set; } = StiItemsInitializationType.Items;

        /// <summary>
        /// Gets or sets the column ("DataSource.Column") which the keys of the items are read from.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string KeysColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the column which the texts of the items are read from.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string ValuesColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the column which tells whether an item read from columns is checked.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string CheckedColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether the items are bound to the value of another variable
        /// through the binding column.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool BindingValue { get; set; }

        /// <summary>
        /// Gets or sets the column which the binding values of the items are read from.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string BindingValuesColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the variable which the items are bound to.
        /// </summary>
        [Browsable(false)]
        public StiVariable BindingVariable { get; set; }

        /// <summary>
        /// Gets or sets how the items are sorted.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiVariableSortDirection.None)]
        public StiVariableSortDirection SortDirection { get; set; } = StiVariableSortDirection.None;

        /// <summary>
        /// Gets or sets by which part the items are sorted.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiVariableSortField.Keys)]
        public StiVariableSortField SortField { get; set; } = StiVariableSortField.Keys;

        private StiValidationSettings validationSettings = new StiValidationSettings();
        /// <summary>
        /// Gets or sets the checks of the value which the user gives.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiValidationSettings ValidationSettings
        {
            get
            {
                return validationSettings;
            }
            set
            {
                validationSettings = value ?? new StiValidationSettings();
            }
        }

        /// <summary>
        /// Gets a value indicating whether all properties have their default values.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault => (Keys == null || Keys.Length == 0) && (Values == null || Values.Length == 0) && AllowUserValues && string.IsNullOrEmpty(Mask) &&
            DateTimeType == StiDateTimeType.DateAndTime && ItemsInitializationType == StiItemsInitializationType.Items &&
            string.IsNullOrEmpty(KeysColumn) && string.IsNullOrEmpty(ValuesColumn) && string.IsNullOrEmpty(CheckedColumn) &&
            !BindingValue && string.IsNullOrEmpty(BindingValuesColumn) && SortDirection == StiVariableSortDirection.None &&
            SortField == StiVariableSortField.Keys && ValidationSettings.MaxSelectedItems == 0;
        #endregion

        #region Methods
        public List<StiDialogInfoItem> GetDialogInfoItems(Type type)
        {
            return GetDialogInfoItems(type, null, null);
        }

        public List<StiDialogInfoItem> GetDialogInfoItems(Type type, CultureInfo culture)
        {
            return GetDialogInfoItems(type, culture, null);
        }

        /// <summary>
        /// Returns the items, typed for the type of the variable (a value, list or range type); the keys are
        /// read with the culture (invariant when null). The keys are the given ones, or Keys when null.
        /// Expression keys give expression items.
        /// </summary>
        public List<StiDialogInfoItem> GetDialogInfoItems(Type type, CultureInfo culture, string[] keys)
        {
            keys = keys ?? Keys;
            var items = new List<StiDialogInfoItem>();
            if (keys == null) return items;

            var isRange = Range.IsRangeType(type);
            var states = CheckedStates;
            for (var index = 0; index < keys.Length; index++)
            {
                var key = keys[index] ?? string.Empty;
                string keyTo = null;
                if (isRange)
                {
                    var parts = key.Split(new[] { RangeSeparator }, 2, StringSplitOptions.None);
                    key = parts[0];
                    keyTo = parts.Length > 1 ? parts[1] : string.Empty;
                }

                StiDialogInfoItem item;
                if (IsExpression(key) || IsExpression(keyTo))
                {
                    item = isRange ? new StiExpressionRangeDialogInfoItem() : new StiExpressionDialogInfoItem();
                    item.KeyObject = key;
                    item.KeyObjectTo = keyTo;
                }
                else
                {
                    item = CreateItem(type);
                    item.KeyObject = ConvertKey(key, item.KeyType, culture);
                    if (isRange)
                        item.KeyObjectTo = ConvertKey(keyTo, item.KeyType, culture);
                }

                item.Value = Values != null && index < Values.Length ? Values[index] : string.Empty;
                item.Checked = states == null || index >= states.Length || states[index];
                if (ValuesBinding != null && index < ValuesBinding.Length && ValuesBinding[index] != null)
                    item.ValueBinding = ValuesBinding[index];

                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Returns the items as GetDialogInfoItems does, with the expression items evaluated against the
        /// report into items of the type.
        /// </summary>
        public List<StiDialogInfoItem> GetAndParseDialogInfoItems(Type type, CultureInfo culture = null, string[] keys = null, StiReport report = null)
        {
            var items = GetDialogInfoItems(type, culture, keys);
            for (var index = 0; index < items.Count; index++)
            {
                var expressionItem = items[index];
                if (!(expressionItem is StiExpressionDialogInfoItem || expressionItem is StiExpressionRangeDialogInfoItem)) continue;

                var item = CreateItem(type);
                item.KeyObject = ParseKey(expressionItem.KeyObject as string, item.KeyType, culture, report);
                if (expressionItem is StiExpressionRangeDialogInfoItem)
                    item.KeyObjectTo = ParseKey(expressionItem.KeyObjectTo as string, item.KeyType, culture, report);

                item.Value = expressionItem.Value;
                item.Checked = expressionItem.Checked;
                item.ValueBinding = expressionItem.ValueBinding;
                items[index] = item;
            }
            return items;
        }

        /// <summary>
        /// Stores the items as the keys, texts and checked states; the type tells whether they are ranges.
        /// </summary>
        public void SetDialogInfoItems(List<StiDialogInfoItem> items, Type type)
        {
            var isRange = Range.IsRangeType(type);

            Keys = items.Select(item =>
            {
                var isExpression = item is StiExpressionDialogInfoItem || item is StiExpressionRangeDialogInfoItem;
                var key = isExpression ? ExpressionToString(item.KeyObject) : KeyToString(item.KeyObject);
                if (!isRange) return key;

                return key + RangeSeparator + (isExpression ? ExpressionToString(item.KeyObjectTo) : KeyToString(item.KeyObjectTo));
            }).ToArray();
            Values = items.Select(item => item.Value ?? string.Empty).ToArray();
            CheckedStates = items.Select(item => item.Checked).ToArray();
            ValuesBinding = null;
        }

        /// <summary>
        /// Returns the items sorted as SortField and SortDirection say; a text sort takes the key of an item
        /// without text.
        /// </summary>
        public List<StiDialogInfoItem> OrderBy(List<StiDialogInfoItem> items)
        {
            if (items == null || SortDirection == StiVariableSortDirection.None) return items;

            Func<StiDialogInfoItem, object> sortKey = SortField == StiVariableSortField.Keys
                ? (item => item.KeyObject)
                : item => string.IsNullOrEmpty(item.Value) ? item.KeyObject?.ToString() : item.Value;

            var comparer = Comparer<object>.Create(StiDataFilterHelper.CompareValues);
            return SortDirection == StiVariableSortDirection.Ascending
                ? items.OrderBy(sortKey, comparer).ToList()
                : items.OrderByDescending(sortKey, comparer).ToList();
        }

        /// <summary>
        /// Returns a new item of the kind which values of the type (a value, list or range type) take.
        /// </summary>
        internal static StiDialogInfoItem CreateItem(Type type)
        {
            var isRange = Range.IsRangeType(type);
            var valueType = isRange ? type.GetProperty("From")?.PropertyType : type;
            if (valueType != null && typeof(IStiList).IsAssignableFrom(valueType) && !valueType.IsAbstract)
                valueType = ((IStiList)Activator.CreateInstance(valueType)).ListType;

            valueType = valueType == null ? typeof(string) : Nullable.GetUnderlyingType(valueType) ?? valueType;

            if (valueType == typeof(DateTime))
                return isRange ? new StiDateTimeRangeDialogInfoItem() : new StiDateTimeDialogInfoItem();

            if (valueType == typeof(TimeSpan))
                return isRange ? new StiTimeSpanRangeDialogInfoItem() : new StiTimeSpanDialogInfoItem();

            if (valueType == typeof(char))
                return isRange ? new StiCharRangeDialogInfoItem() : new StiCharDialogInfoItem();

            if (valueType == typeof(double) || valueType == typeof(float))
                return isRange ? new StiDoubleRangeDialogInfoItem() : new StiDoubleDialogInfoItem();

            if (valueType == typeof(decimal))
                return isRange ? new StiDecimalRangeDialogInfoItem() : new StiDecimalDialogInfoItem();

            if (valueType == typeof(Guid))
                return isRange ? new StiGuidRangeDialogInfoItem() : new StiGuidDialogInfoItem();

            if (valueType == typeof(long) || valueType == typeof(int) || valueType == typeof(short) || valueType == typeof(byte) ||
                valueType == typeof(ulong) || valueType == typeof(uint) || valueType == typeof(ushort) || valueType == typeof(sbyte))
                return isRange ? new StiLongRangeDialogInfoItem() : new StiLongDialogInfoItem();

            if (valueType == typeof(bool) && !isRange)
                return new StiBoolDialogInfoItem();

            if (typeof(Image).IsAssignableFrom(valueType) && !isRange)
                return new StiImageDialogInfoItem();

            return isRange ? new StiStringRangeDialogInfoItem() : new StiStringDialogInfoItem();
        }

        /// <summary>
        /// Converts a stored key to the type; a key which does not convert gives the empty value of the type.
        /// </summary>
        private static object ConvertKey(string key, Type type, CultureInfo culture)
        {
            if (type == typeof(string)) return key;
            if (type == typeof(Image)) return string.IsNullOrEmpty(key) ? null : StiImageConverter.StringToImage(key);

            try
            {
                return culture != null && typeof(IConvertible).IsAssignableFrom(type)
                    ? Convert.ChangeType(key, type, culture)
                    : StiConvert.ChangeType(key, type);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return StiReport.ChangeType(null, type, true);
            }
        }

        private static object ParseKey(string expression, Type type, CultureInfo culture, StiReport report)
        {
            var value = StiParser.ParseTextValue(report, new StiExpression(expression));
            return value is string text ? ConvertKey(text, type, culture) : StiReport.ChangeType(value, type, true);
        }

        /// <summary>
        /// Returns the string which a key is stored as: invariant text, base64 for an image or bytes.
        /// </summary>
        internal static string KeyToString(object key)
        {
            if (key is Image image) return Convert.ToBase64String(StiImageConverter.ImageToBytes(image));
            if (key is byte[] bytes) return Convert.ToBase64String(bytes);

            return key == null || key == DBNull.Value ? string.Empty : (string)StiConvert.ChangeType(key, typeof(string));
        }

        private static string ExpressionToString(object expression)
        {
            var text = expression as string ?? string.Empty;
            return IsExpression(text) ? text : "{" + text + "}";
        }

        private static bool IsExpression(string key)
        {
            return key != null && key.Length > 1 && key[0] == '{' && key[key.Length - 1] == '}';
        }
        #endregion
    }
}

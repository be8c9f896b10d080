using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes one report variable as offered for input, with its possible keys and values.
    /// </summary>
    public class StiReportParameterInfo : StiObject
    {
        /// <summary>
        /// Get or sets a nam of parameter.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or sets a alias of parameter.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Get or sets a value of parameter.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Get or sets a select value count.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Get or sets a type of parameter.
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// Get or sets a allow user values.
        /// </summary>
        public bool AllowUserValues { get; set; }

        /// <summary>
        /// Get or sets a initial entry.
        /// </summary>
        public StiVariableInitBy InitBy { get; set; }

        /// <summary>
        /// Get or sets a datetime type.
        /// </summary>
        public StiDateTimeType DateTimeType { get; set; }

        /// <summary>
        /// Get or sets a selection mode.
        /// </summary>
        public StiSelectionMode Selection { get; set; }

        /// <summary>
        /// Get or sets a key list.
        /// </summary>
        public List<string> KeyList { get; set; }

        /// <summary>
        /// Get or sets a key to list.
        /// </summary>
        public List<string> KeyToList { get; set; }

        /// <summary>
        /// Get or sets a value list.
        /// </summary>
        public List<string> ValueList { get; set; }


        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        public override int GetHashCode()
        {
            // Reference hashing is kept while Equals compares fields, so equal infos are not
            // grouped in hash sets.
            return base.GetHashCode();
        }

        /// <summary>
        /// Lists are compared with object.Equals, which is reference equality for List, so two
        /// infos with equal but separate lists are unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            StiReportParameterInfo info = obj as StiReportParameterInfo;
            if (info == null)
                return false;

            // Type is compared by reference to the Type object, and any null string equals only
            // another null.
            return
                string.Equals(Name, info.Name) &&
                string.Equals(Alias, info.Alias) &&
                string.Equals(Value, info.Value) &&
                Count == info.Count &&
                Type == info.Type &&
                InitBy == info.InitBy &&
                AllowUserValues.Equals(info.AllowUserValues) &&
                DateTimeType.Equals(info.DateTimeType) &&
                Selection.Equals(info.Selection) &&
                object.Equals(KeyList, info.KeyList) &&
                object.Equals(KeyToList, info.KeyToList) &&
                object.Equals(ValueList, info.ValueList);
        }
    }
}

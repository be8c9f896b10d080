/*
 * Describes one report parameter as flat properties, covering names, current value, type,
 * selection mode and three string lists, and overrides Equals to compare them field by field.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiReportParameterInfo : StiObject
    {
        #region Properties
        public string Name { get; set; }
        public string Alias { get; set; }
        public string Value { get; set; }
        public int Count { get; set; }
        public Type Type { get; set; }
        public bool AllowUserValues { get; set; }
        public StiDateTimeType DateTimeType { get; set; }
        public StiSelectionMode Selection { get; set; }
        public List<string> KeyList { get; set; }
        public List<string> KeyToList { get; set; }
        public List<string> ValueList { get; set; }
        #endregion

        #region Methods
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var info = obj as StiReportParameterInfo;
            if (info == null) return false;

            // The static string.Equals tolerates null on either side, so a null Name or Value
            // matches only another null. Type uses reference comparison of the Type objects.
            return string.Equals(this.Name, info.Name) &&
                string.Equals(this.Alias, info.Alias) &&
                string.Equals(this.Value, info.Value) &&
                this.Count == info.Count &&
                this.Type == info.Type &&
                this.AllowUserValues.Equals(info.AllowUserValues) &&
                this.DateTimeType.Equals(info.DateTimeType) &&
                this.Selection.Equals(info.Selection) &&
                object.Equals(this.KeyList, info.KeyList) &&
                object.Equals(this.KeyToList, info.KeyToList) &&
                object.Equals(this.ValueList, info.ValueList);
        }
        #endregion
    }
}

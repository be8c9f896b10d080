/*
 * Filter passing a value found in a serialized list of allowed values.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text;

    public class XObjectFilter : XFilter
    {
        public XObjectFilter()
        {
            // Starts with an empty list, so Check returns false until values are added.
            this.Values = new List<object>();
        }

        public XObjectFilter(string column, List<object> values, int countValues)
        {
            this.Column = column;
            this.CountValues = countValues;
            // The list is copied, so later changes to the caller's list do not affect the filter;
            // a null values argument throws.
            this.Values = new List<object>(values);
        }

        public override bool Check(object obj)
        {
            // Uses each value's Equals, so a boxed int 1 does not match a boxed long 1.
            return this.Values.Contains(obj);
        }

        public override string GetSample()
        {
            if (this.Values == null)
            {
                return string.Empty;
            }
            StringBuilder builder = new StringBuilder();
            foreach (object obj2 in this.Values)
            {
                if (builder.Length != 0)
                {
                    builder.Append(", ");
                }
                // Values {1, "a"} produce "values: 1, a".
                builder.Append(obj2);
            }
            return string.Format("values: {0}", builder.ToString());
        }

        public override bool SuccessFilter()
        {
            // An empty Values list still counts as complete.
            return (!string.IsNullOrWhiteSpace(this.Column) && (this.Values != null));
        }

        [StiSerializable(StiSerializationVisibility.List)]
        public List<object> Values { get; set; }

        /// <summary>
        /// Stored and serialized with the filter; Check does not read it.
        /// </summary>
        [StiSerializable, DefaultValue(0)]
        public int CountValues { get; set; }

        public override XFilterIdent Ident
        {
            get
            {
                return XFilterIdent.Object;
            }
        }
    }
}

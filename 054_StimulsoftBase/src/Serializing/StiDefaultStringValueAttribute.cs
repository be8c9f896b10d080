/*
 * Attribute allowed only on properties; it carries one string, given through the constructor and
 * kept in the settable Value.
 */
using System;

namespace Stimulsoft.Base.Serializing
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiDefaultStringValueAttribute : Attribute
    {
        public string Value { get; set; }

        public StiDefaultStringValueAttribute(string value)
        {
            Value = value;
        }
    }
}

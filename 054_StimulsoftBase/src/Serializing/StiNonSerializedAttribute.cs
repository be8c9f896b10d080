/*
 * Attribute allowed only on properties, holding a settable Off flag that is false unless the
 * constructor gets true.
 */
using System;

namespace Stimulsoft.Base.Serializing
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiNonSerializedAttribute : Attribute
    {
        public bool Off { get; set; }

        public StiNonSerializedAttribute(bool off = false)
        {
            Off = off;
        }
    }
}

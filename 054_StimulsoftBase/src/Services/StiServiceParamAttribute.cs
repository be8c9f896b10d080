/*
 * Marker attribute with no members, allowed only on properties.
 */
using System;

namespace Stimulsoft.Base.Services
{
    [AttributeUsage(AttributeTargets.Property)]

    public sealed class StiServiceParamAttribute : Attribute
    {
        public StiServiceParamAttribute()
        {
        }
    }
}

/*
 * Attribute allowed once per method, carrying an optional Category string.
 */
using System;

namespace Stimulsoft.Base.Functions
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class StiFunctionAttribute : Attribute
    {
        public string Category { get; set; }
        public StiFunctionAttribute()
        {
        }
    }
}

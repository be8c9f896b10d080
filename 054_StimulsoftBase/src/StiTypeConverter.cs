using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Gives a type as the data forms show it: its short C# name ("int", "string", "DateTime?"), as StiTypeWrapper
    /// names it (Stimulsoft.Base.Design.StiTypeConverter converts the property grid's values the same way).
    /// </summary>
    public static class StiTypeConverter
    {
        public static string ToString(Type type)
        {
            return type == null ? string.Empty : new StiTypeWrapper(type).ToString();
        }
    }
}

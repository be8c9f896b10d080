/*
 * Builds a NotSupportedException naming the enum type and value for an unhandled switch case, and
 * leaves throwing it to the caller.
 */
using System;

namespace Stimulsoft.Form.Exceptions
{
    public static class StiException
    {
        public static NotSupportedException MissedSwitchCase<TEnum>(TEnum notSupportedOption)
            where TEnum : Enum
        {
            return new NotSupportedException($"{typeof(TEnum).Name} \"{notSupportedOption}\" is not supported. Was that case missed?");
        }
    }
}

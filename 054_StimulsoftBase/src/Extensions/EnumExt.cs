/*
 * Picks a default for an enum type: zero when zero is a defined member, otherwise the first value
 * from GetValues, and zero again for an enum without members.
 */
using System;

namespace Stimulsoft.Base.Extensions
{
    public static class EnumExt
    {
        public static object GetDefaultValue(Type enumType)
        {
            if (Enum.IsDefined(enumType, 0))
            {
                return Enum.ToObject(enumType, 0);
            }

            var values = Enum.GetValues(enumType);
            if (values.Length > 0)
            {
                return values.GetValue(0);
            }

            return Enum.ToObject(enumType, 0);
        }
    }
}

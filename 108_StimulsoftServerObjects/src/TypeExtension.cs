using System;

namespace Stimulsoft.Server.Objects
{
    public static class TypeExtension
    {
        /// <summary>
        /// Returns true if the type is nullable enum.
        /// </summary>
        public static bool IsNullableEnum(this Type type)
        {
            // Nullable.GetUnderlyingType returns null for any type that is not a closed
            // Nullable<T>, so plain enums give false here.
            var undEnum = Nullable.GetUnderlyingType(type);
            return undEnum != null && undEnum.IsEnum;
        }
    }
}

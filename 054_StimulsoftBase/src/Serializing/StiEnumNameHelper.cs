using System;
using System.Collections.Generic;
using System.Reflection;

namespace Stimulsoft.Base.Serializing
{
    /// <summary>
    /// Gives the name of an enum value as its enum first declares it. Some enums also hold other names
    /// of their values (aliases that other versions' callers use); Enum.ToString may answer with either
    /// name of such a value, while report files keep the first.
    /// </summary>
    public static class StiEnumNameHelper
    {
        private static readonly Dictionary<Type, Dictionary<object, string>> names = new Dictionary<Type, Dictionary<object, string>>();

        public static string GetName(Enum value)
        {
            var type = value.GetType();
            Dictionary<object, string> typeNames;
            lock (names)
            {
                if (!names.TryGetValue(type, out typeNames))
                {
                    typeNames = new Dictionary<object, string>();
                    foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        var fieldValue = field.GetValue(null);
                        if (!typeNames.ContainsKey(fieldValue))
                            typeNames.Add(fieldValue, field.Name);
                    }
                    names.Add(type, typeNames);
                }
            }

            string name;
            return typeNames.TryGetValue(value, out name) ? name : value.ToString();
        }
    }
}

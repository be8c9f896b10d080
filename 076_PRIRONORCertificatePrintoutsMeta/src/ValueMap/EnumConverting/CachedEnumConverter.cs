using System;
using System.Collections.Generic;
using System.Linq;

namespace PRIRONOR.ValueMap.EnumConverting
{
    /// <summary>
    /// An enum converter whose names are made once: each value's name in the given case; text is read back whatever its case.
    /// </summary>
    public static class CachedEnumConverter
    {
        public static IEnumConverter<T> Create<T>(StringCase stringCase) where T : struct
        {
            return new Converter<T>(stringCase);
        }

        private sealed class Converter<T> : IEnumConverter<T> where T : struct
        {
            private readonly Dictionary<T, string> names = new Dictionary<T, string>();
            private readonly Dictionary<string, T> values = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);

            public Converter(StringCase stringCase)
            {
                if (!typeof(T).IsEnum)
                    throw new ArgumentException($"{typeof(T)} is no enum.");

                foreach (var value in Enum.GetValues(typeof(T)).Cast<T>())
                {
                    var name = Enum.GetName(typeof(T), value);
                    name = stringCase == StringCase.Lower ? name.ToLowerInvariant() : stringCase == StringCase.Upper ? name.ToUpperInvariant() : name;
                    names[value] = name;
                    values[name] = value;
                }
            }

            public string ConvertToString(T value)
            {
                return names.TryGetValue(value, out var name) ? name : throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }

            public bool TryConvertToEnum(string text, out T value)
            {
                value = default(T);
                return text != null && values.TryGetValue(text, out value);
            }
        }
    }
}

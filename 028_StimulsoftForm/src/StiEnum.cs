/*
 * Converts a string into a value of the given enum type, throwing an ArgumentException when it
 * cannot be parsed.
 */
namespace Stimulsoft.Form;

public static class StiEnum
{
    public static TEnum Parse<TEnum>(string enumString) where TEnum : struct, Enum
    {
        // Matching is case-sensitive, and numeric strings are accepted too.
        if (Enum.TryParse(enumString, out TEnum result))
        {
            return result;
        }

        throw new ArgumentException("String \"" + enumString + "\" cannot be parsed into value of Enum " + typeof(TEnum).Name, nameof(enumString));
    }
}

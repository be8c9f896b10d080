/*
 * ContainsAny is true when the string contains at least one given part, and false for an empty
 * parts list.
 */
using System.Linq;
namespace Stimulsoft.Base.Exceptions.Db;

public static class Extensions
{
    public static bool ContainsAny(this string value, params string[] parts)
    {
        return parts.Any(value.Contains);
    }
}

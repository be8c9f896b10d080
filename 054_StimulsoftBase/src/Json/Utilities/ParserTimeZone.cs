/*
 * Time-zone kinds numbered 0 to 3: unspecified, UTC, local west, local east.
 */
namespace Stimulsoft.Base.Json.Utilities
{
    internal enum ParserTimeZone
    {
        Unspecified = 0,
        Utc = 1,
        LocalWestOfUtc = 2,
        LocalEastOfUtc = 3
    }
}

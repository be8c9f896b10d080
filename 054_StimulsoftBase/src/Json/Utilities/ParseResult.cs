/*
 * Outcome codes with implicit values 0 to 3: None, Success, Overflow, Invalid.
 */
namespace Stimulsoft.Base.Json.Utilities
{
    internal enum ParseResult
    {
        None,
        Success,
        Overflow,
        Invalid
    }
}

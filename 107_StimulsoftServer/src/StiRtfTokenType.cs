/*
 * RTF token kinds; None is zero, so a default token reads as None.
 */
namespace Stimulsoft.Server
{
    public enum StiRtfTokenType
    {
        None,
        Keyword,
        Control,
        Text,
        Eof,
        GroupStart,
        GroupEnd
    }
}

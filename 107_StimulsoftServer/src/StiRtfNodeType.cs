/*
 * Kinds of node in parsed RTF; Root is the default.
 */
namespace Stimulsoft.Server
{
    public enum StiRtfNodeType
    {
        Root,
        Keyword,
        Control,
        Text,
        Group,
        GroupEnd,
        None
    }
}

/*
 * Six explicit modes numbered 0 to 5; None is 0, the default.
 */
namespace Stimulsoft.Base.Serializing
{
    public enum StiSerializationVisibility
    {
        None = 0,
        Content = 1,
        List = 2,
        Class = 3,
        Reference = 4,
        Control = 5
    }
}

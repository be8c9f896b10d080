/*
 * Table geometry kinds: None (0), Rectangle, Text, or Image.
 */
#region Using directives


#endregion

namespace Stimulsoft.Base.Context
{
    public enum StiTableGeomType
    {
        None,

        Rectangle,

        Text,

        Image
    }
}

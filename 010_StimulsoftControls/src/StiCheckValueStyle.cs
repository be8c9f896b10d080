/*
 * The members have no explicit values, so Cross is 0 and None is 9.
 */
namespace Stimulsoft.Controls
{
    public enum StiCheckValueStyle
    {
        Cross,
        Check,	
        CrossRectangle,
        CheckRectangle,
        CrossCircle,
        DotCircle,	
        DotRectangle,
        NoneCircle,	
        NoneRectangle,
        None
    }
}

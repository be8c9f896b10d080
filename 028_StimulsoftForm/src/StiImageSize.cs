/*
 * Image size choices, numbered from zero in declaration order.
 */
namespace Stimulsoft.Form
{
    public enum StiImageSize 
    {
        Normal,

        OneHalf,

        Double,
    }
}

/*
 * The three date box alignment choices, numbered from 1 rather than 0.
 */
namespace Stimulsoft.Form
{
    public enum StiDateBoxAlignment
    {
        Left = 1,

        Right = 2,

        Inside = 3,
    }
}

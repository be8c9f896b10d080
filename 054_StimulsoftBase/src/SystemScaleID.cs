/*
 * Four scale factors, x1 to x4, with the values 0 to 3.
 */
namespace Stimulsoft.Base;

public enum SystemScaleID
{
    x1,
    x2,
    x3,
    x4
}

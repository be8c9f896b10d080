/*
 * Scale factors x1 to x4 with implicit values 0 to 3.
 */
namespace Stimulsoft.App.Setup
{
    public enum SystemScaleID
    {
        x1,
        x2,
        x3,
        x4
    }
}

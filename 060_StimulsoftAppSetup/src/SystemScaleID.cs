/*
 * Defines three scale identifiers, x1, x2 and x3, valued 0 to 2.
 */
namespace Stimulsoft.App.Setup
{
    public enum SystemScaleID
    {
        x1,
        x2,
        x3
    }
}

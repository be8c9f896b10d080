/*
 * Thirteen icon scales, x100 to x400 in steps of 25, with implicit values 0 to 12.
 */
namespace Stimulsoft.App.Setup
{
    public enum SystemScaleIconID
    {
        x100,
        x125,
        x150,
        x175,
        x200,
        x225,
        x250,
        x275,
        x300,
        x325,
        x350,
        x375,
        x400
    }
}

/*
 * MaxiCode modes whose values equal their mode numbers, 2 to 6.
 */
namespace Stimulsoft.Report.BarCodes
{
    public enum StiMaxicodeMode
    {
        Mode2 = 2,

        Mode3 = 3,

        Mode4 = 4,

        Mode5 = 5,

        Mode6 = 6
    }
}

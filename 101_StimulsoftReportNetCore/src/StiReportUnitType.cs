/*
 * Units are explicitly numbered from zero, so Centimeters is the default.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiReportUnitType
    {
        Centimeters = 0,
        HundredthsOfInch = 1,
        Inches = 2,
        Millimeters = 3
    }
}

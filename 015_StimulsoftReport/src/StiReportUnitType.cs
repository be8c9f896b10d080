/*
 * Report measurement units, numbered from Centimeters (0) through Millimeters (3).
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiReportUnitType
    {
        Centimeters,

        HundredthsOfInch,

        Inches,

        Millimeters
    }
}

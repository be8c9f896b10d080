/*
 * Lists eighteen chart style identifiers, StiStyle01 through StiStyle18, whose underlying values
 * run from 0 to 17.
 */
namespace Stimulsoft.Report
{
    public enum StiChartStyleId
    {
        StiStyle01,
        StiStyle02,
        StiStyle03,
        StiStyle04,
        StiStyle05,
        StiStyle06,
        StiStyle07,
        StiStyle08,
        StiStyle09,
        StiStyle10,
        StiStyle11,
        StiStyle12,
        StiStyle13,
        StiStyle14,
        StiStyle15,
        StiStyle16,
        StiStyle17,
        StiStyle18
    }
}

/*
 * Ribbon layouts: Classic (0, the default) or SingleLine.
 */
namespace Stimulsoft.Report
{
    public enum StiRibbonLayoutType
    {
        Classic,

        SingleLine
    }
}

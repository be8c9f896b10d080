/*
 * Ribbon color styles: Blue (0, the default), Silver, or Black.
 */
namespace Stimulsoft.Report
{
    public enum StiGuiRibbonStyle
    {
        Blue,

        Silver,

        Black
    }
}

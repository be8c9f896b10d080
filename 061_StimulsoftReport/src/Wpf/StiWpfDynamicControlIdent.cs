/*
 * Numeric identifiers for dynamic WPF controls, with None as the zero default.
 */
namespace Stimulsoft.Report.Wpf
{
    public enum StiWpfDynamicControlIdent
    {
        None = 0,
        StiChartItem = 1,
        StiChartDataColumnListBox = 2,
        StiDbsToggleButton = 3,
        StiWpfInplaceTextBox = 4,
        StiWpfInplaceMenuButton = 5
    }
}

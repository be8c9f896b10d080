namespace Stimulsoft.Report.WpfDesign.Controls;

/// <summary>
    /// Interaction logic for StiWpfBrushControl.xaml
    /// </summary>
public partial class StiWpfBrushControl
{
}

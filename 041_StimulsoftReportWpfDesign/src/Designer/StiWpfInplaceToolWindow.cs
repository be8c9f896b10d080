namespace Stimulsoft.Report.WpfDesign.Designer;

/// <summary>
/// Represents the base class for a tool window for the local designers.
/// </summary>
public abstract class StiWpfInplaceToolWindow : StiWpfInplaceEditorWindow
{
}

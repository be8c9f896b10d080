namespace ObtaFen.Designer
{
    /// <summary>
    /// The tool window of an in-place component editor (shape, sparkline, gauge, math formula…).
    /// </summary>
    public abstract class StiWpfInplaceToolWindow : StiWpfInplaceEditorWindow
    {
    }
}

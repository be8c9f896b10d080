namespace Stimulsoft.Editor.Wpf.Highlighting
{
    /// <summary>
    /// A language whose text an editor shows (C#, VB, JavaScript, Markdown…).
    /// </summary>
    public interface IHighlightingDefinition
    {
        string Name { get; }
    }
}

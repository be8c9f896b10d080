namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// The marker of a list item in the flow exports: a bullet, the item number, or a task box that
/// is done or still to do.
/// </summary>
public enum StiMarkdownMarker
{
    Bullet,
    Number,
    TaskDone,
    TaskTodo,
}

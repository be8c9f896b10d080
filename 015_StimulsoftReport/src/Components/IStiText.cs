namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A component that shows a text given by an expression (the designer puts the text of a new component there).
    /// </summary>
    public interface IStiText
    {
        StiExpression Text { get; set; }
    }
}

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.List
{
    /// <summary>
    /// One row of a list parameter's editable values: its value, and the focus that a new row takes.
    /// </summary>
    public interface IStiListItemControl
    {
        object Value { get; }

        void SetFocus();
    }
}

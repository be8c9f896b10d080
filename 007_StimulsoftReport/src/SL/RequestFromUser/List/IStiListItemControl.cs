namespace Stimulsoft.Report.SL.RequestFromUser.List
{
    /// <summary>
    /// An item of a list value requested from the user: its value and the focus of its input.
    /// </summary>
    public interface IStiListItemControl
    {
        object Value { get; }

        void SetFocus();
    }
}

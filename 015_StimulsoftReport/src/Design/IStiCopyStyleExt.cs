namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// An object whose style the designer copies (InvokeGetCopyStyle keeps it in StiCopyStyleExtHub) and
    /// pastes onto another object (InvokeSetCopyStyle).
    /// </summary>
    public interface IStiCopyStyleExt
    {
        void InvokeGetCopyStyle();

        void InvokeSetCopyStyle();
    }
}

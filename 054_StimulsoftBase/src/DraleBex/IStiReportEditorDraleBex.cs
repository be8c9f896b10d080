/*
 * Declares an editor contract that adds a report description query to IStiEditorDraleBex.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiReportEditorDraleBex : IStiEditorDraleBex
    {
        string GetReportDescription();
    }
}

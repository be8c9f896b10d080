/*
 * An event script editor that supplies Blockly XML, script text, script language and the report.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiEventScriptEditorDraleBex : IStiEditorDraleBex
    {
        string GetBlocklyXml();

        string GetScript();

        string GetScriptLanguage();

        object GetReport();
    }
}

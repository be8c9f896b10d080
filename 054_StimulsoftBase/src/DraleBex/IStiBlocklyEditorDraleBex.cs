/*
 * A Blockly editor that supplies its script text and that script's language.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiBlocklyEditorDraleBex : IStiEditorDraleBex
    {
        string GetScript();

        string GetScriptLanguage();
    }
}

/*
 * An editor that supplies a format string and that format's script language.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiTextFormatEditorDraleBex : IStiEditorDraleBex
    {
        string GetFormat();

        string GetScriptLanguage();
    }
}

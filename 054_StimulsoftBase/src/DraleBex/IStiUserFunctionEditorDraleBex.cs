/*
 * A user function editor that supplies the script, function name, language, return type and list
 * of argument strings.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base.DraleBex
{
    public interface IStiUserFunctionEditorDraleBex : IStiEditorDraleBex
    {
        string GetScript();

        string GetFunctionName();

        string GetLanguage();

        string GetReturnType();

        List<string> GetArguments();
    }
}

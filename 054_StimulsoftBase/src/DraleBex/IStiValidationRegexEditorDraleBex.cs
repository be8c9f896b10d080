/*
 * An editor that supplies a regex string and the System.Type of its variable.
 */
using System;

namespace Stimulsoft.Base.DraleBex;

public interface IStiValidationRegexEditorDraleBex : IStiEditorDraleBex
{
    string GetRegex();

    System.Type GetVariableType();
}

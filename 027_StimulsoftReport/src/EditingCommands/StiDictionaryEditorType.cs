namespace Stimulsoft.Report.EditingCommands
{
    /// <summary>
    /// The kinds of dictionary items whose editor a command opens.
    /// </summary>
    public enum StiDictionaryEditorType
    {
        Variable,
        UserFunction,
        Resource
    }
}

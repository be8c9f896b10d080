namespace Stimulsoft.Report.Design.DraleBex
{
    /// <summary>
    /// How the assistant's select command treats the selection: Assing replaces it, Add adds the named
    /// components to it. It stands in the namespace of the AI classes, where the wrapper names it (the
    /// dictionary holds another StiSelectionMode, of the items of variables).
    /// </summary>
    public enum StiSelectionMode
    {
        Assing,
        Add
    }
}

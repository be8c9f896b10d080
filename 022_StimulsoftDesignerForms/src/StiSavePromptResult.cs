namespace Stimulsoft.Designer.Forms
{
    /// <summary>
    /// The answer to "save the changes?": save, discard, or stay.
    /// </summary>
    internal enum StiSavePromptResult
    {
        Yes,
        No,
        Cancel
    }
}

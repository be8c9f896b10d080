namespace Stimulsoft.Base;

/// <summary>
/// Chooses whether JSON is saved as a report or as a document.
/// </summary>
public enum StiJsonSaveMode
{
    Report,
    Document,
}

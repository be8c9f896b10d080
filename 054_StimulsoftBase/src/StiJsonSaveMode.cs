namespace Stimulsoft.Base;

/// <summary>
/// Chooses whether JSON is saved as a report or as a document.
/// </summary>
public enum StiJsonSaveMode
{
    Report,
    Document,
    /// <summary>The settings of an object copied onto another (a meter's settings taken into a new meter).</summary>
    Template,
}

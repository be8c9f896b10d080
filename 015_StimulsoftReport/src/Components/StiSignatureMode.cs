namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// How an electronic signature is signed: the typed full name and initials in a signature style (Type), or the
    /// drawn signature with its image and text (Draw).
    /// </summary>
    public enum StiSignatureMode
    {
        Type,
        Draw
    }
}

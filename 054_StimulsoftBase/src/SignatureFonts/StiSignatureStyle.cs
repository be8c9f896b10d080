/*
 * Signature styles: three numbered ones followed by named ones; Style1 is 0, the default.
 */
namespace Stimulsoft.Base.SignatureFonts
{
    public enum StiSignatureStyle
    {
        Style1,
        Style2,
        Style3,
        Astoria,
        Denistina,
        Freehand,
        Heroic,
        MADELikesScript,
        Script,
        TeddyBear
    }
}

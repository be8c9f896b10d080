namespace Stimulsoft.Form.Fonts
{
    /// <summary>
    /// An object that tells a font collector which fonts (and which characters of them) it draws.
    /// </summary>
    public interface IStiUsedFonts
    {
        void CollectUsedFonts(StiFontsCollector fontCollector);
    }
}

/*
 * App theme appearances; unlike StiThemeAppearance, this set has no Auto but adds Colorful and
 * LightSystem.
 */
namespace Stimulsoft.Base.Theme
{
    public enum StiAppThemeAppearance
    {
        Light,
        LightGray,
        Dark,
        Colorful,
        LightSystem
    }
}

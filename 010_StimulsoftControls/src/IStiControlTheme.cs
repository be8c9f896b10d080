/*
 * Exposes a nullable control theme and accent color that can be read and assigned.
 */
namespace Stimulsoft.Controls
{
    public interface IStiControlTheme
    {
        System.Nullable<Stimulsoft.Base.Drawing.StiControlTheme> ControlTheme { get; set; }
        System.Nullable<System.Drawing.Color> ControlAccentColor { get; set; }
    }
}

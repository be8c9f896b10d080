/*
 * Maps a signature style value to the WPF font family that draws it, fetching the font from the
 * resources of the V3 theme helper.
 */
namespace Stimulsoft.Report.Wpf
{
    public static class StiWpfSignatureHelper
    {
        public static System.Windows.Media.FontFamily GetFont(
            Stimulsoft.Base.SignatureFonts.StiSignatureStyle id)
        {
            switch(id)
            {
                case Stimulsoft.Base.SignatureFonts.StiSignatureStyle.TeddyBear:
                    return Stimulsoft.Controls.Wpf.ControlsV3.StiWpfV3ThemeHelper.Resources.GetSignatureFontTeddyBear();

                case Stimulsoft.Base.SignatureFonts.StiSignatureStyle.MADELikesScript:
                    return Stimulsoft.Controls.Wpf.ControlsV3.StiWpfV3ThemeHelper.Resources.GetSignatureFontMADELikesScript();

                case Stimulsoft.Base.SignatureFonts.StiSignatureStyle.Denistina:
                    return Stimulsoft.Controls.Wpf.ControlsV3.StiWpfV3ThemeHelper.Resources.GetSignatureFontDenistina();
            }
            // Any style other than TeddyBear, MADELikesScript or Denistina falls through to null,
            // so callers must handle a missing font.
            return null;
        }
    }
}

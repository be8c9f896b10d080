using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Turns a StiFill into the colour it stands for in the given theme; a null theme means the
    /// current StiUX theme.
    /// </summary>
    public static class StiFillHelper
    {
        public static Color GetColor(StiFill fill, StiControlTheme? controlTheme = null)
        {
            switch (fill)
            {
                case StiFill.Background:
                    return StiUX.GetBackground(controlTheme);

                case StiFill.BackgroundDark:
                    return StiUX.BackgroundDark;

                case StiFill.ButtonBackground:
                case StiFill.Color:
                    return StiUX.GetButtonBackground(controlTheme);

                case StiFill.ButtonForeground:
                    return StiUX.GetButtonForeground(controlTheme);

                case StiFill.Foreground:
                case StiFill.ForeColor:
                    return StiUX.GetForeground(controlTheme);

                case StiFill.RibbonWorkspace:
                    return StiUX.DesignerWorkspaceBackground;

                case StiFill.InputBackground:
                    return StiUX.GetInputBackground(controlTheme);

                case StiFill.ItemBackground:
                    return StiUX.GetItemBackground(controlTheme);

                case StiFill.Selected:
                    return StiUX.GetItemBackgroundSelected(controlTheme);

                case StiFill.White:
                    return Color.White;

                default:
                    return Color.Transparent;
            }
        }
    }
}

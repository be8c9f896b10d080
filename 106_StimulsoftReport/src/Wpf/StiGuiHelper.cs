/*
 * Maps a StiGuiStandardStyle value to the workspace and control colors used for that style.
 * Office2007 returns two fixed opaque ARGB colors. Office2003 and OfficeXP both return the system
 * AppWorkspace and Control colors, so any style except Office2007 yields the same pair. Each
 * property is expression-bodied, so the system colors are read again on every access.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Wpf
{
	public class StiGuiHelper
	{

        public class StandardStyle
        {
            public static Color GetWorkspaceColor(StiGuiStandardStyle style)
            {
                // Every value other than Office2007 and Office2003 falls to the default branch and
                // gets the OfficeXP color.
                switch (style)
                {
                    case StiGuiStandardStyle.Office2007:
                        return Office2007.WorkspaceColor;

                    case StiGuiStandardStyle.Office2003:
                        return Office2003.WorkspaceColor;

                    default:
                        return OfficeXP.WorkspaceColor;
                }
            }

            public static Color GetControlColor(StiGuiStandardStyle style)
            {
                // As in GetWorkspaceColor, any unlisted style falls through to OfficeXP.
                switch (style)
                {
                    case StiGuiStandardStyle.Office2007:
                        return Office2007.ControlColor;

                    case StiGuiStandardStyle.Office2003:
                        return Office2003.ControlColor;

                    default:
                        return OfficeXP.ControlColor;
                }
            }

            public static class Office2007
            {
                /// <summary>
                /// Alpha 255 makes both colors fully opaque.
                /// </summary>
                public static Color WorkspaceColor => Color.FromArgb(255, 150, 182, 224);
                public static Color ControlColor => Color.FromArgb(255, 191, 219, 255);
            }

            public static class Office2003
            {
                public static Color WorkspaceColor => SystemColors.AppWorkspaceColor;
                public static Color ControlColor => SystemColors.ControlColor;
            }

            public static class OfficeXP
            {
                public static Color WorkspaceColor => SystemColors.AppWorkspaceColor;
                public static Color ControlColor => SystemColors.ControlColor;
            }
        }
    }
}

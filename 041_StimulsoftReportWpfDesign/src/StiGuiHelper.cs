/*
 * Maps designer GUI styles to colors. StandardStyle holds a color set per style: fixed ARGB colors
 * for Office2007, and the operating system's SystemColors for Office2003 and OfficeXP.
 * GetWorkspaceColor returns the OfficeXP workspace color whatever style it is given.
 * GetControlColor switches on the style and falls back to OfficeXP for any value it does not name.
 */
using Stimulsoft.Report;
using System.Windows.Media;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public static class StiGuiHelper
    {
        public static class StandardStyle
        {
            /// <summary>
            /// The style argument does not change the result, which is
            /// SystemColors.AppWorkspaceColor, reached through OfficeXP.
            /// </summary>
            public static System.Windows.Media.Color GetWorkspaceColor(StiGuiStyle style)
            {
                return OfficeXP.WorkspaceColor;
            }

            /// <summary>
            /// Only Office2007 yields a fixed color. Office2003 and the default case both resolve
            /// to SystemColors.ControlColor, so they return the same color.
            /// </summary>
            public static System.Windows.Media.Color GetControlColor(StiGuiStandardStyle style)
            {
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

            /// <summary>
            /// Fixed opaque colors built from ARGB bytes, the same on every system.
            /// </summary>
            public static class Office2007
            {
                public static Color WorkspaceColor
                {
                    get
                    {
                        return Color.FromArgb(255, 150, 182, 224);
                    }
                }

                public static Color ControlColor
                {
                    get
                    {
                        return Color.FromArgb(255, 191, 219, 255);
                    }
                }
            }

            /// <summary>
            /// Both properties return the system's current colors, so they follow the user's color
            /// settings.
            /// </summary>
            public static class Office2003
            {
                public static Color WorkspaceColor
                {
                    get
                    {
                        return SystemColors.AppWorkspaceColor;
                    }
                }

                public static Color ControlColor
                {
                    get
                    {
                        return SystemColors.ControlColor;
                    }
                }
            }

            /// <summary>
            /// Same values as Office2003. It also serves as the fallback set for GetControlColor
            /// and the only source for GetWorkspaceColor.
            /// </summary>
            public static class OfficeXP
            {
                public static Color WorkspaceColor
                {
                    get
                    {
                        return SystemColors.AppWorkspaceColor;
                    }
                }

                public static Color ControlColor
                {
                    get
                    {
                        return SystemColors.ControlColor;
                    }
                }
            }
        }
    }
}

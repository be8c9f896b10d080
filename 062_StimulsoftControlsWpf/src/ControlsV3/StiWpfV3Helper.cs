/*
 * Static getters for layout and theme values shared by V3 controls: the window background brush, a
 * shadow color, corner radii and border thicknesses. Each call builds a fresh value. The border
 * thicknesses use StiScaleUI.ScaleThickness so they follow the UI scale. In a ThicknessXXXX name,
 * the four digits give, in left, top, right, bottom order, which sides get one scaled line width
 * (1) and which get zero (0).
 */
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public static class StiWpfV3Helper
    {
        #region Properties

        public static Brush WindowBrush
        {
            get
            {
                // Chosen from the current app appearance on each call, so the result follows a
                // theme change.
                return StiWpfV3ThemeHelper.Resources.GetWindowBrush();
            }
        }

        public static Color ShadowColor
        {
            get
            {
                // Read from the skin brush on each call rather than cached here.
                return StiThemeSkinV3.Office23RibbonShadowBrush.Color;
            }
        }

        public static double SeparatorLine
        {
            get
            {
                // A separator line is as wide as one scaled border line.
                return StiScaleUI.ScaleThickness;
            }
        }

        public static double DefaultRadius
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// CornerRadius runs top-left, top-right, bottom-right, bottom-left, so only the two bottom
        /// corners are rounded. Their radius of 9 matches WindowCornerRadius.
        /// </summary>
        public static CornerRadius WindowsFooterCornerRadius
        {
            get
            {
                return new CornerRadius(0, 0, 9, 9);
            }
        }

        public static CornerRadius WindowCornerRadius
        {
            get
            {
                // Same radius as WindowsCornerRadius below.
                return new CornerRadius(9);
            }
        }

        public static CornerRadius ButtonCornerRadius
        {
            get
            {
                return new CornerRadius(3);
            }
        }

        public static CornerRadius TextBoxCornerRadius
        {
            get
            {
                return new CornerRadius(2);
            }
        }
        
        public static Thickness Thickness1000
        {
            get
            {
                // Example: at a ScaleThickness of 1.5 this is a 1.5 left border with zero on the
                // other sides.
                return new Thickness(StiScaleUI.ScaleThickness, 0, 0, 0);
            }
        }

        public static Thickness Thickness0110
        {
            get
            {
                return new Thickness(0, StiScaleUI.ScaleThickness, StiScaleUI.ScaleThickness, 0);
            }
        }

        public static Thickness Thickness1100
        {
            get
            {
                return new Thickness(StiScaleUI.ScaleThickness, StiScaleUI.ScaleThickness, 0, 0);
            }
        }

        public static Thickness Thickness0100
        {
            get
            {
                return new Thickness(0, StiScaleUI.ScaleThickness, 0, 0);
            }
        }

        public static Thickness Thickness0010
        {
            get
            {
                return new Thickness(0, 0, StiScaleUI.ScaleThickness, 0);
            }
        }

        public static Thickness Thickness0011
        {
            get
            {
                return new Thickness(0, 0, StiScaleUI.ScaleThickness, StiScaleUI.ScaleThickness);
            }
        }

        public static Thickness Thickness0001
        {
            get
            {
                return new Thickness(0, 0, 0, StiScaleUI.ScaleThickness);
            }
        }

        public static Thickness Thickness1111
        {
            get
            {
                return new Thickness(StiScaleUI.ScaleThickness);
            }
        }
        
        public static Thickness Thickness1010
        {
            get
            {
                return new Thickness(StiScaleUI.ScaleThickness, 0, StiScaleUI.ScaleThickness, 0);
            }
        }

        public static Thickness Thickness1101
        {
            get
            {
                return new Thickness(StiScaleUI.ScaleThickness, StiScaleUI.ScaleThickness, 0, StiScaleUI.ScaleThickness);
            }
        }

        public static Thickness Thickness0111
        {
            get
            {
                return new Thickness(0, StiScaleUI.ScaleThickness, StiScaleUI.ScaleThickness, StiScaleUI.ScaleThickness);
            }
        }

        public static Thickness Thickness1011
        {
            get
            {
                return new Thickness(StiScaleUI.ScaleThickness, 0, StiScaleUI.ScaleThickness, StiScaleUI.ScaleThickness);
            }
        }

        public static Thickness Thickness0101
        {
            get
            {
                return new Thickness(0, StiScaleUI.ScaleThickness, 0, StiScaleUI.ScaleThickness);
            }
        }

        public static Thickness Thickness1110
        {
            get
            {
                return new Thickness(StiScaleUI.ScaleThickness, StiScaleUI.ScaleThickness, StiScaleUI.ScaleThickness, 0);
            }
        }

        public static CornerRadius WindowsRightPanelCornerRadius
        {
            get
            {
                // Rounds only the top-right and bottom-right corners by 9.
                return new CornerRadius(0, 9, 9, 0);
            }
        }

        public static CornerRadius WindowsCornerRadius
        {
            get
            {
                return new CornerRadius(9);
            }
        }

        public static CornerRadius DesignerPanelCornerRadius
        {
            get
            {
                // Rounds only the bottom corners, by 10.
                return new CornerRadius(0, 0, 10, 10);
            }
        }

        public static Thickness RibbonPageButtonV2RightRect
        {
            get
            {
                // The right margin is -3 plus one scaled line, so at a thickness of 1 it is -2 and
                // the element extends two units past its right edge.
                return new Thickness(0, 0, -3 + StiScaleUI.ScaleThickness, 0);
            }
        }

        public static Thickness RibbonPageButtonV2Margins
        {
            get
            {
                // Shifts the button up by one scaled line width.
                return new Thickness(0, -StiScaleUI.ScaleThickness, 0, 0);
            }
        }

        public static Thickness DockingPanelItemLeftRect
        {
            get
            {
                // At scale factor 1 a fixed left offset of -2 is used. At any other factor the
                // offset is -3 plus the scaled line, with a scaled top margin added. A
                // ScaleThickness of 2 gives (-1, 2, 0, 0).
                if (StiScaleUI.Factor != 1)
                    return new Thickness(-3 + StiScaleUI.ScaleThickness, StiScaleUI.ScaleThickness, 0, 0);

                return new Thickness(-2, 0, 0, 0);
            }
        }

        public static Thickness DockingPanelItemRightRect
        {
            get
            {
                // Mirror of DockingPanelItemLeftRect on the right side. At factor 1 it is (0, 0,
                // -2, 0); at a ScaleThickness of 2 it is (0, 2, -1, 0).
                if (StiScaleUI.Factor != 1)
                    return new Thickness(0, StiScaleUI.ScaleThickness, -3 + StiScaleUI.ScaleThickness, 0);

                return new Thickness(0, 0, -2, 0);
            }
        }

        public static Thickness DockingItemContainerV2HeaderMargins
        {
            get
            {
                // Extends the header outward by one scaled line on the left, top and right,
                // leaving the bottom unchanged.
                return new Thickness(-StiScaleUI.ScaleThickness, -StiScaleUI.ScaleThickness, -StiScaleUI.ScaleThickness, 0);
            }
        }

        #endregion
    }
}

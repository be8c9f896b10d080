/*
 * A base menu item that passes itself to the theme helper on construction. It reports a virtual V3
 * ID that RibbonMenuItem and RibbonMenuItem2 override. It also adds two dependency properties a
 * template can bind to: a mark flag and an icon column width.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiMenuItem : MenuItem, IStiWpfV3Control
    {
        public StiMenuItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiMenuItem;
        }

        #endregion

        #region Properties

        #region ShowMark

        /// <summary>
        /// Defaults to true, so the mark shows unless a caller sets it to false.
        /// </summary>
        public static readonly DependencyProperty ShowMarkProperty =
           DependencyProperty.Register("ShowMark", typeof(bool), typeof(StiMenuItem), new PropertyMetadata(true));

        public bool ShowMark
        {
            get
            {
                return (bool)GetValue(ShowMarkProperty);
            }
            set
            {
                SetValue(ShowMarkProperty, value);
            }
        }

        #endregion

        #region IconColumnWidth

        /// <summary>
        /// A GridLength rather than a double, so a template can use it directly as a column width;
        /// new GridLength(26) is 26 device-independent pixels with GridUnitType.Pixel.
        /// </summary>
        public static readonly DependencyProperty IconColumnWidthProperty =
           DependencyProperty.Register("IconColumnWidth", typeof(GridLength), typeof(StiMenuItem), new PropertyMetadata(new GridLength(26)));

        public GridLength IconColumnWidth
        {
            get
            {
                return (GridLength)GetValue(IconColumnWidthProperty);
            }
            set
            {
                SetValue(IconColumnWidthProperty, value);
            }
        }

        #endregion

        #endregion
    }
}

/*
 * A RibbonMenuItem that adds a CornerRadius dependency property and its own V3 ID, while keeping
 * the inherited Placement, ShowMark and IconColumnWidth properties.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class RibbonMenuItem2 : RibbonMenuItem
    {
        #region IStiWpfV3Control

        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonMenuItem2;
        }

        #endregion

        #region Properties

        #region CornerRadius

        /// <summary>
        /// Registered without metadata, so it reads default(CornerRadius), which is zero on all
        /// four corners, until a local value or a style sets it.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
           DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(RibbonMenuItem2));

        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }

        #endregion

        #endregion
    }
}

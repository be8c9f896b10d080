/*
 * A StiMenuItem that overrides the V3 ID and adds a Placement property of type PlacementMode for a
 * template to bind to. Construction goes through the StiMenuItem constructor.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class RibbonMenuItem : StiMenuItem
    {
        #region IStiWpfV3Control

        /// <summary>
        /// Overrides the virtual StiMenuItem ID; RibbonMenuItem2 overrides this again with its own
        /// value.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonMenuItem;
        }

        #endregion

        #region Properties

        #region Placement

        /// <summary>
        /// Reads PlacementMode.Bottom while no value has been set.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty =
           DependencyProperty.Register("Placement", typeof(PlacementMode), typeof(StiMenuItem), new PropertyMetadata(PlacementMode.Bottom));

        public PlacementMode Placement
        {
            get
            {
                return (PlacementMode)GetValue(PlacementProperty);
            }
            set
            {
                SetValue(PlacementProperty, value);
            }
        }

        #endregion

        #endregion
    }
}

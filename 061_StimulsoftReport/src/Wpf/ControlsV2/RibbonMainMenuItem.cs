/*
 * Menu item derived from StiMenuItem that overrides GetV2ID. It adds four dependency properties,
 * IconMargins, SubHeader, ShowSubHeader and PlacementMode, plus Tag1, a plain field-backed
 * property. It declares no constructor of its own.
 */
#region Usings
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonMainMenuItem : StiMenuItem
    {
        #region DependencyProperties
        public static readonly DependencyProperty IconMarginsProperty =
            DependencyProperty.Register("IconMargins", typeof(Thickness), typeof(RibbonMainMenuItem));

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty SubHeaderProperty =
            DependencyProperty.Register("SubHeader", typeof(string), typeof(RibbonMainMenuItem), new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Holds a Visibility value, Visible by default, rather than a bool.
        /// </summary>
        public static readonly DependencyProperty ShowSubHeaderProperty =
            DependencyProperty.Register("ShowSubHeader", typeof(Visibility), typeof(RibbonMainMenuItem), new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Defaults to PlacementMode.Right; this class only stores it and does not read it.
        /// </summary>
        public static readonly DependencyProperty PlacementModeProperty =
            DependencyProperty.Register("PlacementMode", typeof(PlacementMode), typeof(RibbonMainMenuItem), new System.Windows.FrameworkPropertyMetadata(PlacementMode.Right));
        #endregion

        #region Methods
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonMainMenuItem;
        }

        /// <summary>
        /// Tag1 is a CLR property over this field, not a dependency property, so it cannot be a
        /// binding target and raises no change notification.
        /// </summary>
        private object tag1 = null;
        public object Tag1
        {
            get
            {
                return this.tag1;
            }
            set
            {
                this.tag1 = value;
            }
        }
        #endregion

        #region Properties
        public Thickness IconMargins
        {
            get { return (Thickness)GetValue(IconMarginsProperty); }
            set { SetValue(IconMarginsProperty, value); }
        }

        public string SubHeader
        {
            get { return (string)GetValue(SubHeaderProperty); }
            set { SetValue(SubHeaderProperty, value); }
        }

        public Visibility ShowSubHeader
        {
            get { return (Visibility)GetValue(ShowSubHeaderProperty); }
            set { SetValue(ShowSubHeaderProperty, value); }
        }

        public PlacementMode PlacementMode
        {
            get { return (PlacementMode)GetValue(PlacementModeProperty); }
            set { SetValue(PlacementModeProperty, value); }
        }
        #endregion
    }
}

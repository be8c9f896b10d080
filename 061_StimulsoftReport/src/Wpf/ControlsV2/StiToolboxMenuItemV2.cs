using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiToolboxMenuItemV2 : StiMenuItem
    {
        #region Methods
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiToolboxMenuItemV2;
        }
        #endregion

        public static readonly DependencyProperty SubHeaderProperty = DependencyProperty.Register("SubHeader", typeof(string), typeof(StiToolboxMenuItemV2), new FrameworkPropertyMetadata((string)(""), FrameworkPropertyMetadataOptions.AffectsRender));

        public string SubHeader
        {
            get
            {
                return (string)GetValue(SubHeaderProperty);
            }
            set
            {
                SetValue(SubHeaderProperty, value);
            }
        }

        public object Tag1 { get; set; } = null;

        public static readonly DependencyProperty ShowSubHeaderProperty = DependencyProperty.Register("ShowSubHeader", typeof(Visibility), typeof(StiToolboxMenuItemV2), new FrameworkPropertyMetadata((Visibility)(Visibility.Visible)));

        public Visibility ShowSubHeader
        {
            get
            {
                return (Visibility)GetValue(ShowSubHeaderProperty);
            }
            set
            {
                SetValue(ShowSubHeaderProperty, value);
            }
        }

        public static readonly DependencyProperty PlacementModeProperty = DependencyProperty.Register("PlacementMode", typeof(PlacementMode), typeof(StiToolboxMenuItemV2), new FrameworkPropertyMetadata((PlacementMode)(PlacementMode.Right)));

        public PlacementMode PlacementMode
        {
            get
            {
                return (PlacementMode)GetValue(PlacementModeProperty);
            }
            set
            {
                SetValue(PlacementModeProperty, value);
            }
        }
        #endregion
    }
}

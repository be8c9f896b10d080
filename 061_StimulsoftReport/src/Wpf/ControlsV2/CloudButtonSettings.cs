/*
 * A toggle button that, outside design mode, loads its default theme and sets its Icon dependency
 * property to a converted settings image. GetV2ID returns a fixed identifier for this control. In
 * the designer the constructor returns early, so the button has neither theme nor icon there.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
  [DesignTimeVisible(false)]
  public sealed class CloudButtonSettings : ToggleButton, IStiWpfV2Control
  {
    public static readonly DependencyProperty IconProperty =
      DependencyProperty.Register("Icon", typeof(object), typeof(CloudButtonSettings));
    public CloudButtonSettings()
    {
      if (DesignerProperties.GetIsInDesignMode(this))
        return;

      StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

      this.SetValue(IconProperty, Images.StiReportWpfImages.ToReportWpfImage(Images.StiReportWpfImages.Editor.Settings()));
    }


    public StiWpfV2ControlID GetV2ID()
    {
      return StiWpfV2ControlID.CloudButtonSettings;
    }
  }
}

/*
 * A toggle button that loads its default theme when it is built outside design mode. GetV2ID
 * returns the fixed identifier for this control.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
  [DesignTimeVisible(false)]
  public sealed class CloudDropFileToggleButton : ToggleButton, IStiWpfV2Control
  {
    public CloudDropFileToggleButton()
    {
      if (DesignerProperties.GetIsInDesignMode(this))
        return;

      StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
    }


    public StiWpfV2ControlID GetV2ID()
    {
      return StiWpfV2ControlID.CloudDropFileToggleButton;
    }
  }
}

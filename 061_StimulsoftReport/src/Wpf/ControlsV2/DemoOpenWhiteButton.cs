/*
 * A plain button that loads its default theme outside design mode. GetV2ID returns the fixed
 * identifier for this control.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
  [DesignTimeVisible(false)]
  public class DemoOpenWhiteButton : Button, IStiWpfV2Control
  {
    public DemoOpenWhiteButton()
    {
      if (DesignerProperties.GetIsInDesignMode(this))
        return;

      StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
    }


    public StiWpfV2ControlID GetV2ID()
    {
      return StiWpfV2ControlID.DemoOpenWhiteButton;
    }
  }
}

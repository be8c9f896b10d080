/*
 * A templated control that loads its default theme only outside design mode. GetV2ID returns the
 * fixed identifier for this control.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
  [DesignTimeVisible(false)]
  public sealed class SmallDropDownRightArrow : Control, IStiWpfV2Control
  {
    public SmallDropDownRightArrow()
    {
      if (DesignerProperties.GetIsInDesignMode(this))
        return;

      StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
    }

    public StiWpfV2ControlID GetV2ID()
    {
      return StiWpfV2ControlID.SmallDropDownRightArrow;
    }
  }
}

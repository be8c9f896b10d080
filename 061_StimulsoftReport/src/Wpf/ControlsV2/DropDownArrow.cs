/*
 * A templated control with no behavior of its own. Outside design mode it loads its default theme,
 * and GetV2ID returns its fixed identifier.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
  [DesignTimeVisible(false)]
  public sealed class DropDownArrow : Control, IStiWpfV2Control
  {
    public DropDownArrow()
    {
      if (DesignerProperties.GetIsInDesignMode(this))
        return;

      StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
    }

    public StiWpfV2ControlID GetV2ID()
    {
      return StiWpfV2ControlID.DropDownArrow;
    }
  }
}

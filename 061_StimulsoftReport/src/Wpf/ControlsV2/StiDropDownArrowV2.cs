/*
 * Arrow control that, outside the designer, asks StiWpfV2ThemeHelper to load its Default-mode V2
 * theme when it is constructed. It reports StiWpfV2ControlID.StiDropDownArrowV2 as its V2
 * identity.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiDropDownArrowV2 : Control, IStiWpfV2Control
    {
        public StiDropDownArrowV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDropDownArrowV2;
        }
    }
}

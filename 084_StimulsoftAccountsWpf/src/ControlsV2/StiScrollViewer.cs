/*
 * A ScrollViewer that loads the Win11 account theme, taken from its ThemeMode property. When
 * running on Windows 11, it also gives itself a border whose thickness follows the current system
 * scale. Both steps are skipped in the designer.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiScrollViewer : ScrollViewer, IStiAccountV2Control
    {
        public StiScrollViewer()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, ThemeMode);

            if (StiOSVersion.IsWindows11())
            {
                this.BorderThickness = new System.Windows.Thickness(StiScale.ScaleThickness);
            }
        }

        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.StiScrollViewer;
        }

        public StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Win11;
    }
}

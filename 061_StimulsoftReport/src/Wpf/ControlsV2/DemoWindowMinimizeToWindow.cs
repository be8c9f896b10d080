/*
 * Caption button that reports the DemoWindowMinimizeToWindow control ID and, like the maximize
 * button, fixes its theme mode to Win11 instead of inheriting it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class DemoWindowMinimizeToWindow : DemoWindowButtonBase
    {
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DemoWindowMinimizeToWindow;
        }

        #region Properties
        public override StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;
        #endregion
    }
}

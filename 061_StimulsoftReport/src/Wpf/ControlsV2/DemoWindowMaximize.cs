/*
 * Caption button for maximizing a demo window; it reports its own control ID and always returns
 * Win11 as its theme mode instead of inheriting one.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class DemoWindowMaximize : DemoWindowButtonBase
    {
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DemoWindowMaximize;
        }

        #region Properties
        public override StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;
        #endregion
    }
}

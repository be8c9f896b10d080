/*
 * Ribbon window maximize button that reports its own V2 control ID and asks for the Win11 theme
 * mode.
 */
using System.Windows;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class CloudRibbonWindowButtonMaximize : CloudRibbonWindowButtonBase
    {
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.CloudRibbonWindowButtonMaximize;

        /// <summary>
        /// The base constructor passes this to the theme loader, so the button is themed in Win11
        /// mode from creation.
        /// </summary>
        public override StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Win11;
            }
        }
    }
}

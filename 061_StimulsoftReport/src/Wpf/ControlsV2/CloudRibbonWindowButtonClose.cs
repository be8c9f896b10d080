/*
 * Ribbon window close button; it supplies only its V2 control ID and keeps the base's default
 * theme mode.
 */
using System.Windows;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class CloudRibbonWindowButtonClose : CloudRibbonWindowButtonBase
    {
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.CloudRibbonWindowButtonClose;
    }
}

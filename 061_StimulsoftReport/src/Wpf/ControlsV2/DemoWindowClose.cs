/*
 * Demo window close button that reports its V2 control ID and registers a CornerRadius dependency
 * property.
 */
using Stimulsoft.Report.Wpf.Helpers;
using System.Windows;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class DemoWindowClose : DemoWindowButtonBase
    {
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.DemoWindowClose;

        /// <summary>
        /// Defaults to a CornerRadius with every corner zero; styles and templates can set or bind
        /// it.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
             DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(DemoWindowClose),
 new PropertyMetadata(new CornerRadius()));
    }
}

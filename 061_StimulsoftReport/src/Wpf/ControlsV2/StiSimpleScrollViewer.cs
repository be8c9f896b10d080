/*
 * Sealed scroll viewer that, outside the designer, loads its Win11-mode V2 theme when constructed
 * and reports StiWpfV2ControlID.StiSimpleScrollViewer. Unlike StiScrollViewer it leaves the border
 * alone.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiSimpleScrollViewer : ScrollViewer, IStiWpfV2Control
    {
        public StiSimpleScrollViewer()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiSimpleScrollViewer;
        }

        public StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Win11;
            }
        }
    }
}

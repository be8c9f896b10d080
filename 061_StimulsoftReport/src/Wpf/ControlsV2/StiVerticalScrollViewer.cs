/*
 * Scroll viewer that, outside the designer, loads its Default-mode V2 theme when constructed and
 * reports StiWpfV2ControlID.StiVerticalScrollViewer as its identity.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiVerticalScrollViewer : ScrollViewer, IStiWpfV2Control
    {
        public StiVerticalScrollViewer()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiVerticalScrollViewer;
        }
    }
}

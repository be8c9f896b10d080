using System;

#if WPF
using System.Windows;
#else
using System.Windows.Forms;
#endif

#if CLOUD
namespace Stimulsoft.Report.CloudDesign.Styles
#else
namespace Stimulsoft.Report.WpfDesign.Styles
#endif
{
    [Flags]
    internal enum StiStyleType
    {
        None = 0,
        Component = 1,
        CrossTab = 2,
        Table = 4,
        Chart = 8,
        Gauge = 16,
        Map = 32,
        Dialog = 64,
        Indicator = 128,
        Progress = 256,
        Custom = 512,
        All =
            Component | CrossTab | Table | Chart | Gauge |
            Map | Dialog | Indicator | Progress | Custom
    }
}

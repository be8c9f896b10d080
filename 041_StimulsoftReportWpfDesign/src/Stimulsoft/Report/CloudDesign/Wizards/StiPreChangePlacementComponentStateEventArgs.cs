#if WPF
using System.Windows;
#else
using System.Windows.Forms;
#endif

#if CLOUD
namespace Stimulsoft.Report.CloudDesign.Wizards
#else
namespace Stimulsoft.Report.WpfDesign.Wizards
#endif
{
    public delegate void StiPreChangePlacementComponentStateEventHandler(object sender, StiPreChangePlacementComponentStateEventArgs e);
}

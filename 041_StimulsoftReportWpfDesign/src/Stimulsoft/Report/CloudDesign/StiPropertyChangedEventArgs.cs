#if WPF
using System.Windows;
#else
using System.Windows.Forms;
#endif

#if CLOUD
namespace Stimulsoft.Report.CloudDesign
#else
namespace Stimulsoft.Report.WpfDesign
#endif
{
    public delegate void StiPropertyChangedEventHandler(object sender, StiPropertyChangedEventArgs e);
}

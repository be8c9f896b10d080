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
    /// <summary>
    /// Provides access to the method of refreshing the user interface.
    /// </summary>
    public interface IStiBindingRefresh
    {
        void RefreshBinding();
    }
}

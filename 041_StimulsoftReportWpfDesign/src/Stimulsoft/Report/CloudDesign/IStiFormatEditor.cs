using System;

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
    public interface IStiFormatEditor
    {
        event EventHandler UpdateSample;

        void InvokeUpdateSample();

        void SaveSettings();
    }
}

// Stand-in: the installer of the WebView2 browser runtime (a host program that is not had here). It
// answers that the runtime is not installed and asks nothing, so the web content elements show their
// "not installed" message.
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer
{
    public static class DorlaRelView2Installer
    {
        public static bool IsInstalled => false;

        public static void AskToInstall(Form owner)
        {
        }
    }
}

using System.IO;
using System.Windows;

namespace Stimulsoft.App.Setup
{
    /// <summary>
    /// The setup program: it opens MainWindow, which runs the installer package that the program carries.
    /// </summary>
    public partial class App : Application
    {
        private static string msiFile;
        /// <summary>
        /// The package carried as the resource WixSharp_Msi, written once to the temporary folder.
        /// </summary>
        public static string MsiFile
        {
            get
            {
                if (msiFile == null)
                {
                    var path = Path.Combine(Path.GetTempPath(), "Stimulsoft.App.Setup.msi");
                    File.WriteAllBytes(path, global::Stimulsoft.App.Setup.Properties.Resources.WixSharp_Msi);
                    msiFile = path;
                }
                return msiFile;
            }
        }
    }
}

// Stand-in for WixSharp's GenericSetup (no registry serves WixSharp): the setup session of an installer package, with
// the members the setup window calls. It runs no Windows Installer (there is none here): the package's state is read
// from its file alone, and an install or uninstall ends at once with an error status that says so.
using System;
using System.ComponentModel;
using System.IO;

namespace WixSharp.UI
{
    public class GenericSetup : INotifyPropertyChanged
    {
        public GenericSetup(string msiFile, bool enableLoging = true)
        {
            MsiFile = msiFile;
            if (enableLoging)
                LogFile = Path.ChangeExtension(msiFile, ".log");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action SetupComplete;

        public string MsiFile { get; }

        public string LogFile { get; }

        public string ProductVersion { get; protected set; } = "";

        public Action<Action> InUiThread { get; set; }

        public bool CancelRequested { get; set; }

        public string ErrorStatus { get; private set; }

        public bool IsRunning { get; private set; }

        public bool IsInstalled { get; private set; }

        public bool CanInstall => File.Exists(MsiFile) && !IsInstalled;

        public bool CanUnInstall => IsInstalled;

        public bool CanRepair => IsInstalled;

        public void StartInstall(string properties)
        {
            Run("install " + properties);
        }

        public void StartUninstall(string properties)
        {
            Run("uninstall " + properties);
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void Run(string action)
        {
            IsRunning = true;
            ErrorStatus = "Windows Installer is not available: " + action.Trim() + " of " + MsiFile + " not run";
            if (LogFile != null)
                File.AppendAllText(LogFile, ErrorStatus + Environment.NewLine);
            IsRunning = false;

            if (InUiThread != null) InUiThread(() => SetupComplete?.Invoke());
            else SetupComplete?.Invoke();
        }
    }
}

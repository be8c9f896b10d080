/*
 * Shows one app tile with name, icon and description, and on hover offers either Run, when the
 * app's executable exists at PathApp, or Install otherwise. Install either cancels a running
 * download, launches an installer already fully on disk, or downloads it through a WebClient to
 * PathAppInstall and launches it when done. A JSON file named by downloadFileName, next to the
 * installer, maps NameWithVersion to the expected byte count, so a partial installer from an
 * earlier run can be spotted and deleted. The isAppLoading flag is shared by the progress,
 * completion and hover handlers, and each change raises StateLoadChanged.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    [DesignTimeVisible(false)]
    public partial class StiGetStartedAppControlV2 : UserControl, IStiLocalize
    {
        /// <summary>
        /// Set once in the constructor; every URL, path and text below is read from it.
        /// </summary>
        internal StiGetStartedApp App { get; }

        #region Methods
        public StiGetStartedAppControlV2(StiGetStartedApp app)
        {
            this.InitializeComponent();

            // Assigned before Build, which reads the app's name, icon, description and paths.
            this.App = app;

            Localize();
            Build();
        }
        #endregion

        #region Variables
        /// <summary>
        /// A new client is created per download; the field keeps it so a later click can check
        /// IsBusy and cancel it.
        /// </summary>
        WebClient webClient;
        /// <summary>
        /// Turns true on the first progress event and false when the completion handler runs.
        /// </summary>
        bool isAppLoading;
        /// <summary>
        /// The file sits in the installer's directory and holds a JSON dictionary of name to total
        /// bytes, shared by every installer downloaded there.
        /// </summary>
        private string downloadFileName = "download.dat";
        #endregion

        #region EventArgs
        /// <summary>
        /// The setter raises StateLoadChanged only on a real change, so setting true on every
        /// progress event fires it once.
        /// </summary>
        internal bool IsAppLoading
        {
            get => isAppLoading;
            set
            {
                if (isAppLoading != value)
                {
                    isAppLoading = value;

                    InvokeStateLoadChanged();
                }
            }
        }

        /// <summary>
        /// Событие возникает при изменении статуса
        /// </summary>
        public event EventHandler StateLoadChanged;

        internal void InvokeStateLoadChanged()
        {
            // Handlers receive null for both sender and arguments, so they cannot tell which tile
            // changed.
            this.StateLoadChanged?.Invoke(null, null);
        }
        #endregion

        #region Events
        private void This_MouseLeave(object sender, MouseEventArgs e)
        {
            // The guard covers only the install button, which stays visible during a download; the
            // run button is always collapsed.
            if (!this.isAppLoading)
                this.buttonInstall.Visibility = Visibility.Collapsed;
            this.buttonRun.Visibility = Visibility.Collapsed;
        }

        private void This_MouseEnter(object sender, MouseEventArgs e)
        {
            // Exactly one button is shown: Run if the executable exists, otherwise Install.
            var isRunVisible = this.IsShowButtonRun();
            this.buttonInstall.Visibility = isRunVisible ? Visibility.Collapsed : Visibility.Visible;
            this.buttonRun.Visibility = isRunVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ButtonInstall_MouseLeave(object sender, MouseEventArgs e)
        {
            this.CheckBackgroundButtonInstall();
        }

        private void ButtonInstall_MouseMove(object sender, MouseEventArgs e)
        {
            this.CheckBackgroundButtonInstall();
        }

        private async void ButtonInstall_Click(
            object sender, 
            RoutedEventArgs e)
        {
            try
            {
                // A click during a download acts as Cancel; the completion handler then sees
                // Cancelled and deletes the partial file.
                if (this.IsAppLoading || (this.webClient != null && this.webClient.IsBusy))
                {
                    this.CancelDownloadApp();

                    return;
                }

                //Если файл установки уже загружен и статут загрузки файла = Complite
                if (this.CheckAppInstallFile())
                {
                    // When CheckAppInstallFile returns false it has already deleted any incomplete
                    // installer, so control falls through to a fresh download.
                    this.ProcessInstall();

                    return;
                }

                // The directory is created so the download can write to PathAppInstall.
                var downLoadsPath = System.IO.Path.GetDirectoryName(this.App.PathAppInstall);
                if (!Directory.Exists(downLoadsPath))
                {
                    Directory.CreateDirectory(downLoadsPath);
                }

                this.buttonInstall.Visibility = Visibility.Visible;
                // "Waiting" stays until the first progress event replaces it with a percentage.
                this.buttonInstall.Content = StiLocalization.Get("Buttons", "Waiting");
                this.buttonInstall.ToolTip = StiLocalization.Get("Buttons", "Waiting");

                this.webClient = new WebClient { Proxy = StiProxy.GetProxy() };
                // Asks for an uncompressed body, so the total reported by progress events
                // describes the same bytes that land on disk and are later compared by length.
                this.webClient.Headers["Accept-Encoding"] = "identity";
                this.webClient.DownloadFileCompleted += this.DownloadClient_DownloadFileCompleted;
                this.webClient.DownloadProgressChanged += this.WebClient_DownloadProgressChanged;
                // Both handlers are attached before the download starts, so the first progress
                // event is caught.
                await this.webClient.DownloadFileTaskAsync(new Uri(this.App.UrlExe), this.App.PathAppInstall);

            }
            catch { }

        }

        private void WebClient_DownloadProgressChanged(
                    object sender,
                    DownloadProgressChangedEventArgs e)
        {
            // The total is written only on the first event, while IsAppLoading is still false; a
            // 5,000,000-byte installer stores 5000000 under NameWithVersion.
            if (!this.IsAppLoading) // первый вход
                this.WriteTotalBytesFile(this.App.NameWithVersion, e.TotalBytesToReceive);

            this.IsAppLoading = true;

            this.buttonInstall.Visibility = Visibility.Visible;
            // At 37% the button reads "37% Cancel", with the '&' access-key marker stripped from
            // the localized text.
            this.buttonInstall.Content = $"{e.ProgressPercentage}% {StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty)}";
            this.buttonInstall.ToolTip = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            
            // The red background only appears while the pointer is over the button, signalling
            // that a click cancels.
            if (this.buttonInstall.IsMouseOver)
            {
                this.buttonInstall.Background = new SolidColorBrush(Color.FromRgb(0xd7, 0x63, 0x4a));
            }
        }

        private async void DownloadClient_DownloadFileCompleted(
            object sender, 
            System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try
            {
                //делаем небольшую паузу перед установкой, чтобы не возникало ошибки доступа из файла
                await Task.Delay(100);

                // Cleared before the result is checked, so StateLoadChanged fires on success,
                // cancel and error alike.
                this.IsAppLoading = false;

                if (e.Cancelled || e.Error != null)
                {
                    // The partial installer is deleted so the next click downloads again; the
                    // saved total stays and is overwritten by the next first progress event.
                    File.Delete(this.App.PathAppInstall);
                    return;
                }
                
                if (File.Exists(this.App.PathAppInstall))
                {
                     // A completed download launches the installer at once.
                     this.ProcessInstall();
                }
            }
            catch
            {
            }
            finally
            {
                // Runs on every outcome, including the early return, restoring the blue Install
                // state.
                this.buttonInstall.Background = new SolidColorBrush(Color.FromRgb(0x21, 0x85, 0xd0));
                this.buttonInstall.Content = StiLocalization.Get("Buttons", "Install");
                this.buttonInstall.ToolTip = StiLocalization.Get("Buttons", "Install");
            }
        }
        
        private void ProcessInstall()
        {
            try
            {
                System.Diagnostics.Process.Start(this.App.PathAppInstall);
                // Button visibility is recomputed from whether PathApp exists at that moment.
                this.CheckStateButtonInstall();
            }
            catch
            {
            }

        }
        private void ButtonRun_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A missing executable makes the click do nothing.
                if (File.Exists(this.App.PathApp))
                {
                    System.Diagnostics.Process.Start(this.App.PathApp);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region IStiLocalize
        public void Localize()
        {
            // Also resets the install label mid-download; the next progress event writes the
            // percentage again.
            this.buttonInstall.Content = StiLocalization.Get("Buttons", "Install");
            this.buttonInstall.ToolTip = StiLocalization.Get("Buttons", "Install");
            this.buttonRun.Content = StiLocalization.Get("Cloud", "ButtonRun");
            this.buttonRun.ToolTip = StiLocalization.Get("Cloud", "ButtonRun");
        }
        #endregion

        #region Methods
        private bool IsShowButtonRun()
        {
            // The app counts as installed only when its executable file exists.
            return File.Exists(App.PathApp);
        }

        /// <summary>
        /// Проверяем, что установочный файл уже загружен
        /// </summary>
        /// <returns>Если файл уже лежит и он загружен полностью, то <c>true</c>, иначе <c>false</c>.</returns>
        private bool CheckAppInstallFile()
        {
            // No installer gives false; installer without the JSON file or without this app's
            // entry counts as complete; a length equal to the stored total removes the entry and
            // gives true.
            if (File.Exists(this.App.PathAppInstall))
            {
                var downLoadsPath = System.IO.Path.GetDirectoryName(this.App.PathAppInstall);
                var totalBytesFilePath = System.IO.Path.Combine(downLoadsPath, this.downloadFileName);

                if (!File.Exists(totalBytesFilePath))
                {
                    return true;
                }

                var text = File.ReadAllText(totalBytesFilePath);
                var dic = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, long>>(text);

                if (!dic.ContainsKey(this.App.NameWithVersion))
                {
                    return true;
                }

                var total = dic[this.App.NameWithVersion];
                var currentFile = new System.IO.FileInfo(this.App.PathAppInstall);

                // Example: stored 1000 bytes but the file has 600, so the installer is deleted and
                // false starts a new download.
                if (currentFile.Length == total)
                {
                    this.RemoveTotalBytesFile();
                    return true;
                }
                else
                {
                    File.Delete(this.App.PathAppInstall);
                    return false;
                }
            }

            return false;
        }

        private void Build()
        {
            // Fills the static content, then sets which button is visible before any hover.
            this.textBlockAppName.Text = App.Name.ToUpper();
            StiControlsWpfImages.InitImage(this.App.Icon, this.image);
            this.labelDescription.Inlines.Clear();
            // The two description parts are joined into one inline.
            this.labelDescription.Inlines.Add(App.Description1 + App.Description2);

            CheckStateButtonInstall();
        }

        private void CheckBackgroundButtonInstall()
        {
            // Red while downloading and hovered (click cancels), blue in every other case.
            if (this.IsAppLoading && this.buttonInstall.IsMouseOver)
            {
                this.buttonInstall.Background = new SolidColorBrush(Color.FromRgb(0xd7, 0x63, 0x4a));
            }
            else
            {
                this.buttonInstall.Background = new SolidColorBrush(Color.FromRgb(0x21, 0x85, 0xd0));
            }
        }

        private void CheckStateButtonInstall()
        {
            var isRunVisible = this.IsShowButtonRun();
            this.buttonInstall.Visibility = isRunVisible ? Visibility.Collapsed : Visibility.Visible; 
            this.buttonRun.Visibility = isRunVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        internal void CancelDownloadApp()
        {
            // The completion handler then runs with Cancelled set.
            this.webClient.CancelAsync();
        }

        private void WriteTotalBytesFile(
            string name, 
            long total)
        {
            // Read-modify-write: entries for other apps are kept and an existing entry for the
            // same name is overwritten.
            var downLoadsPath = System.IO.Path.GetDirectoryName(this.App.PathAppInstall);
            var totalBytesFilePath = System.IO.Path.Combine(downLoadsPath, this.downloadFileName);

            if (File.Exists(totalBytesFilePath))
            {
                var text = File.ReadAllText(totalBytesFilePath);
                var dic = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, long>>(text);

                if (dic.ContainsKey(name))
                {
                    dic[name] = total;
                }
                else
                {
                    dic.Add(name, total);
                }

                text = JsonConvert.SerializeObject(dic);
                File.WriteAllText(totalBytesFilePath, text);
            }
            else
            {
                System.Collections.Generic.Dictionary<string, long> dic = new System.Collections.Generic.Dictionary<string, long>();
                dic.Add(name, total);
                
                var text = JsonConvert.SerializeObject(dic);
                File.WriteAllText(totalBytesFilePath, text);
            }
        }

        /// <summary>
        /// Removes only this app's entry, and deletes the file once no entries remain, so no empty
        /// dictionary is left behind.
        /// </summary>
        private void RemoveTotalBytesFile()
        {
            var name = this.App.NameWithVersion;
            var downLoadsPath = System.IO.Path.GetDirectoryName(this.App.PathAppInstall);
            var totalBytesFilePath = System.IO.Path.Combine(downLoadsPath, this.downloadFileName);

            if (File.Exists(totalBytesFilePath))
            {
                var text = File.ReadAllText(totalBytesFilePath);
                var dic = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, long>>(text);

                if (dic.ContainsKey(name))
                {
                    dic.Remove(name);
                }

                if (dic.Count == 0)
                {
                    File.Delete(totalBytesFilePath);
                    return;
                }

                text = JsonConvert.SerializeObject(dic);

                File.WriteAllText(totalBytesFilePath, text);
            }
        }
        #endregion
    }
}

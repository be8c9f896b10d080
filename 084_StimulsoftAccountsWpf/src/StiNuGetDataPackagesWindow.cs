/*
 * Lists the NuGet packages needed by a data connector and its family of connectors, one control
 * per package with its icon. On load the window walks the connector family and asks
 * StiNuGetV3Helper for each package's metadata at the connector's NuGet version. It resolves each
 * icon off the UI thread before adding the package control. Window position and size are restored
 * in the constructor and saved on close. The window can be shown with a Win32 owner handle or
 * through the IStiNuGetWindow interface.
 */
using System.Linq;

namespace Stimulsoft.Accounts.Wpf
{
    public partial class StiNuGetDataPackagesWindow : Stimulsoft.Accounts.Wpf.ControlsV2.StiWindow, Stimulsoft.Base.Server.IStiNuGetWindow
    {

        /// <summary>
        /// The connector passed in; its family is resolved when the window loads.
        /// </summary>
        private Stimulsoft.Base.StiDataConnector connector;

        /// <summary>
        /// Filled in This_Loaded from GetFamilyConnectors, and may be null.
        /// </summary>
        private Stimulsoft.Base.StiDataConnector[] connectors;

        public StiNuGetDataPackagesWindow(Stimulsoft.Base.StiDataConnector connector)
        {
            this.InitializeComponent();
            Stimulsoft.Accounts.Wpf.StiWindowHelper.LoadStateWindow(this);
            this.connector = connector;
            this.Localize();
        }

        public System.Nullable<bool> ShowDialog(System.IntPtr intPtr)
        {
            System.Windows.Interop.WindowInteropHelper windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(this);
            // Sets a native window handle as owner, so a host identified only by its handle can
            // own the dialog.
            windowInteropHelper.@Owner = intPtr;
            return base.ShowDialog();
        }

        public bool IsDownloaded
        {
            get;
            set;
        }

        public void Localize()
        {
            this.@Title = Stimulsoft.Base.Localization.StiLocalization.Get("NuGet", "Title");
            // Strips "&", the access-key marker, from the shared caption.
            this.buttonOk.@Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
        }

        private void CreatePackageItem(string id, Stimulsoft.Accounts.Wpf.StiNuGetPackageInfo package, System.Windows.Media.Imaging.BitmapImage bitmap)
        {
            // Each control receives this window and StiNuGetDonloderRepository.Adapters. Controls
            // are appended in the order the packages are processed.
            Stimulsoft.Accounts.Wpf.StiNuGetPackageControl packageControl = new Stimulsoft.Accounts.Wpf.StiNuGetPackageControl(this, id, package, bitmap, StiNuGetDonloderRepository.Adapters);
            this.packages.Children.Add(packageControl);
        }

        private System.Threading.Tasks.Task<System.Uri> GetIconAsync(Stimulsoft.Accounts.Wpf.StiNuGetPackageInfo package)
        {
            // Runs the icon check on the thread pool so the network request does not block the UI
            // thread.
            return System.Threading.Tasks.Task.Run<System.Uri>(() => GetIconPrivate(package));
        }

        private System.Uri GetIconPrivate(Stimulsoft.Accounts.Wpf.StiNuGetPackageInfo package)
        {
            if (package.IconUrl != null)
            {
                try
                {
                    // The bytes serve only to check that the icon can be fetched; the URL returned
                    // is loaded again by BitmapImage. A null result or any exception falls through
                    // to the bundled default icon.
                    byte[] iconBytes = Stimulsoft.Base.Drawing.StiBytesFromURL.Load(package.IconUrl.ToString());

                    if (iconBytes != null) return package.IconUrl;
                }
                catch { }
            }

            return new System.Uri("/Stimulsoft.Accounts.Wpf;component/Images/NuGet/Default.png", System.UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// async void event handler, so exceptions from the loop have to be caught inside it.
        /// </summary>
        private async void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.connectors = this.connector.GetFamilyConnectors();

            if (this.connectors != null)
            {
                try
                {
                    foreach (Stimulsoft.Base.StiDataConnector connector in this.connectors)
                    {
                        if (connector.NuGetPackages != null)
                        {
                            // Packages are fetched one after another. Each await resumes on the UI
                            // thread's context, where the package control is then added.
                            foreach (string package in connector.NuGetPackages.Where(s => !string.IsNullOrEmpty(s)))
                            {
                                Stimulsoft.Accounts.Wpf.StiNuGetPackageInfo packageInfo = await Stimulsoft.Accounts.Wpf.StiNuGetV3Helper.GetPackageInfoFromNuGet(package, connector.NuGetVersion);
                                // Packages without metadata are skipped without a message.
                                if (packageInfo != null)
                                {
                                    System.Windows.Media.Imaging.BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage(await GetIconAsync(packageInfo));
                                    this.CreatePackageItem(package, packageInfo, bitmap);
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // The first failure stops the whole loop, keeps the packages already added,
                    // and shows the error.
                    Stimulsoft.Accounts.Wpf.StiWpfExceptionProvider.Show(ex, null, false);
                }
            }

            // Reached after the loop finishes, after a caught error, and when GetFamilyConnectors
            // returns null, stopping the spinner in each case.
            this.progressControl.@IsActive = false;
        }

        private void This_OkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.@Key == System.Windows.Input.Key.@Escape)
            {
                // Marked handled so Escape does not travel further once the window is closing.
                e.@Handled = true;

                this.Close();
            }
        }

        private void This_Closed(object sender, System.EventArgs e)
        {
            // Pairs with LoadStateWindow in the constructor.
            Stimulsoft.Accounts.Wpf.StiWindowHelper.SaveStateWindow(this);
        }

        /// <summary>
        /// The interface call shows the dialog without setting a native owner.
        /// </summary>
        System.Nullable<bool> Stimulsoft.Base.Server.IStiNuGetWindow.ShowDialog()
        {
            return base.ShowDialog();
        }
        void Stimulsoft.Base.Server.IStiNuGetWindow.Close()
        {
            this.Close();
        }
    }
}

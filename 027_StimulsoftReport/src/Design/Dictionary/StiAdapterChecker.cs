/*
 * Checks whether a data connector's adapter is available and, if not, offers to get it from NuGet.
 * Run does nothing unless the connector is unavailable and has a family of connectors. With a
 * current account, it either downloads directly or opens a NuGet window, raising
 * AdapterFromNugetDownloaded when that window reports a download. Without an account, it shows a
 * not-found package provider. The constructor resolves the designer from either a designer control
 * or a ribbon designer.
 */
using System;
using System.Linq;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiAdapterChecker
    {
        /// <summary>
        /// Stays null when the constructor receives neither designer type; the window overload then
        /// shows its dialog with no owner.
        /// </summary>
        private readonly StiDesignerControl designer;
        private readonly Base.StiDataConnector connector;

        #region Events
        public event EventHandler AdapterFromNugetDownloaded;
        public void InvokeAdapterFromNugetDownloaded()
        {
            // Raised with a null sender and empty event data.
            AdapterFromNugetDownloaded?.Invoke(null, EventArgs.Empty);
        }
        #endregion

        public async System.Threading.Tasks.Task Run()
        {
            var family = this.connector.GetFamilyConnectors();

            if (!this.connector.IsAvailable && family != null)
            {
                if (Base.Server.StiAccountSettings.CurrentAccount != null)
                {
                    // The account path acts only if at least one family member lists NuGet
                    // packages.
                    var exist = family.FirstOrDefault(x => x.NuGetPackages != null);

                    if (exist != null)
                    {
                        // The BI Creator designer, or a family of exactly one connector, skips the
                        // window and downloads at once.
                        if (StiOptions.Designer.IsBICreatorDesigner || family.Length == 1)
                        {
                            await DownloadAdapter();
                        }
                        else if (DownloadAdapterFromNugetWindow())
                        {
                            InvokeAdapterFromNugetDownloaded();
                        }
                    }
                }
                else if (connector.NuGetPackages != null)
                {
                    var packageProvider = new StiNotFoundPackageProvider();
                    // Shows the first listed package, or the default value when the list is empty.
                    packageProvider.Show(connector.NuGetPackages.FirstOrDefault());
                }
            }
        }

        public async System.Threading.Tasks.Task DownloadAdapter()
        {
            Panels.StiDictionaryPanelHelper.ShowProgress(this.designer, Base.Localization.Loc.Get("NuGet", "DownloadDataAdapter"), true);
            var nuGetDownloader = Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetDownloader();
            await nuGetDownloader.RunDownloaderAsync(this.connector, this.designer.Handle);
            Panels.StiDictionaryPanelHelper.HideProgress(this.designer);
        }

        public bool DownloadAdapterFromNugetWindow()
        {
            return DownloadAdapterFromNugetWindow(this.designer, this.connector);
        }

        public static bool DownloadAdapterFromNugetWindow(StiDesignerControl designer, Base.StiDataConnector connector)
        {
            var window = Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);
            if (designer != null)
                window.ShowDialog(designer.Handle);
            else
                window.ShowDialog();
            // Read after the modal dialog closes, so it reflects what happened in the window.
            return window.IsDownloaded;
        }

        public StiAdapterChecker(object designer, Base.StiDataConnector connector)
        {
            if (designer is StiDesignerControl)
                this.designer = (StiDesignerControl)designer;
            // The ribbon's DesignerControl is cast with as, so any other type leaves the designer
            // null.
            if (designer is StiRibbonDesigner)
                this.designer = ((StiRibbonDesigner)designer).DesignerControl as StiDesignerControl;
            this.connector = connector;
        }
    }
}

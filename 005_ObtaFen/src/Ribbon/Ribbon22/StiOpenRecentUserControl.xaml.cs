/*
 * Hosts a two-tab view of recent documents and recent folders. Each tab's content control is built
 * only when that tab is first selected, and both receive the same root control. Changes to the
 * shared recent-files and recent-folders lists are passed on to whichever content control already
 * exists.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Ribbon.Ribbon22
{
    public partial class StiOpenRecentUserControl : UserControl
    {
        #region Fields
        private readonly StiRibbon22OpenUserControl rootControl;
        /// <summary>
        /// Stays null until the Documents tab is first selected; the Folders field below follows
        /// the same rule.
        /// </summary>
        private StiOpenRecentDocumentsUserControl documentsControl;
        private StiOpenRecentFoldersUserControl foldersControl;
        #endregion

        public StiOpenRecentUserControl(StiRibbon22OpenUserControl rootControl)
        {
            this.InitializeComponent();
            this.rootControl = rootControl;

            StiRecent.Current.RecentFilesChanged += this.Current_RecentFilesChanged;
            StiRecent.Current.RecentFoldersChanged += this.Current_RecentFoldersChanged;

            this.Localize();
        }

        #region Methods
        public void Localize()
        {
            this.tabItemDocuments.Text = Loc.Get("RecentFiles", "Documents");
            this.tabItemFolders.Text = Loc.Get("Permissions", "ItemFolders");

            // The null checks cover tabs that have not been opened yet, so they have no content to
            // localize.
            this.documentsControl?.Localize();
            this.foldersControl?.Localize();
        }
        #endregion

        #region Handlers
        private void TabControl_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Index 0 is Documents and 1 is Folders; any other index changes nothing.
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    // Builds the control only once, so selecting the tab again reuses it.
                    if (this.documentsControl == null)
                    {
                        this.documentsControl = new StiOpenRecentDocumentsUserControl(this.rootControl);
                        this.tabItemDocuments.Body = this.documentsControl;
                    }
                    break;

                case 1:
                    if (this.foldersControl == null)
                    {
                        this.foldersControl = new StiOpenRecentFoldersUserControl(this.rootControl);
                        this.tabItemFolders.Body = this.foldersControl;
                    }
                    break;
            }
        }

        private async void Current_RecentFilesChanged(object sender, EventArgs e)
        {
            // If the tab was never opened, there is no list to refresh.
            if (this.documentsControl == null)
                return;

            // A loaded control refills at once; otherwise the NeedToUpdate flag is set on it.
            if (this.documentsControl.IsLoaded)
                await this.documentsControl.FillDocumentsAsync();
            else
                this.documentsControl.NeedToUpdate = true;
        }

        private async void Current_RecentFoldersChanged(object sender, EventArgs e)
        {
            // Same handling as the documents handler, but for the folders control.
            if (this.foldersControl == null)
                return;

            if (this.foldersControl.IsLoaded)
                await this.foldersControl.FillFoldersAsync();
            else
                this.foldersControl.NeedToUpdate = true;
        }
        #endregion
    }
}

/*
 * Shows a two-tab panel of recent documents and recent folders, building each tab's content only
 * when that tab is first selected and handing it the root menu control. The constructor subscribes
 * to the shared StiRecent.Current change events; on a change, the matching tab refreshes at once
 * if loaded, otherwise it is flagged to update later.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
	[DesignTimeVisible(false)]
	public partial class StiOpenRecentUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Passed unchanged to each tab's content control when it is created.
        /// </summary>
        private StiMenuItem2013OpenFilesUserControl rootControl;
        /// <summary>
        /// Stays null until the Documents tab is first selected, so the handlers and Localize skip
        /// it until then.
        /// </summary>
        private StiOpenRecentDocumentsUserControl documentsControl;
        private StiOpenRecentFoldersUserControl foldersControl;
        #endregion

        #region Methods
        public void Localize()
        {
            this.tabItemDocuments.Text = Stimulsoft.Base.Localization.Loc.Get("RecentFiles", "Documents");
            this.tabItemFolders.Text = Stimulsoft.Base.Localization.Loc.Get("Permissions", "ItemFolders");

            // Tabs never opened have no content yet, so only the created ones are localized.
            this.documentsControl?.Localize();
            this.foldersControl?.Localize();
        }
        #endregion

        #region Events
        private void TabControl_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Index 0 is Documents and 1 is Folders; any other index does nothing, and the null
            // checks ensure each content control is built once and then reused.
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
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
            if (this.documentsControl == null) return;

            // When the control is not loaded, it only sets NeedToUpdate and does not refill.
            if (this.documentsControl.IsLoaded)
                await this.documentsControl.FillDocumentsAsync();
            else
                this.documentsControl.NeedToUpdate = true;
        }

        private async void Current_RecentFoldersChanged(object sender, EventArgs e)
        {
            if (this.foldersControl == null) return;

            if (this.foldersControl.IsLoaded)
                await this.foldersControl.FillFoldersAsync();
            else
                this.foldersControl.NeedToUpdate = true;
        }
        #endregion

        #region Methods.Constructor
        public StiOpenRecentUserControl(StiMenuItem2013OpenFilesUserControl rootControl)
        {
            InitializeComponent();
            this.rootControl = rootControl;
            StiRecent.Current.RecentFilesChanged += this.Current_RecentFilesChanged;
            StiRecent.Current.RecentFoldersChanged += this.Current_RecentFoldersChanged;
            // Must follow InitializeComponent, which creates the tab items; both content controls
            // are still null here, so only the captions are set.
            Localize();
        }
        #endregion
    }
}

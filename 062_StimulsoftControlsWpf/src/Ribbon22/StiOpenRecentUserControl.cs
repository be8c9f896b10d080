/*
 * Shows recent documents and recent folders as two tabs, and builds each tab's body only the first
 * time that tab is selected. Both bodies get the same root control. Change events from
 * StiRecent.Current are subscribed in the constructor, and each handler refreshes only a body that
 * already exists. Localize, DoScaling and UpdateFilesState pass the call on to whichever bodies
 * have been built.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using System.ComponentModel;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiOpenRecentUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Handed to each tab body when it is built.
        /// </summary>
        private StiRibbonOpenUserControl rootControl;
        /// <summary>
        /// Stays null until the Documents tab (index 0) is first selected.
        /// </summary>
        private StiOpenRecentDocumentsUserControl documentsControl;
        private StiOpenRecentFoldersUserControl foldersControl;
        #endregion

        #region Constructors

        public StiOpenRecentUserControl(StiRibbonOpenUserControl rootControl)
        {
            this.InitializeComponent();
            this.rootControl = rootControl;

            // Subscribing before either body exists works because both handlers do nothing while
            // their body is still null.
            StiRecent.Current.RecentFilesChanged += Current_RecentFilesChanged;
            StiRecent.Current.RecentFoldersChanged += Current_RecentFoldersChanged;

            Localize();
        }

        #endregion

        #region Methods

        public void Localize()
        {
            this.tabItemDocuments.Text = Loc.Get("RecentFiles", "Documents");
            this.tabItemFolders.Text = Loc.Get("Permissions", "ItemFolders");

            // The null-conditional calls skip any tab body that has not been built yet.
            this.documentsControl?.Localize();
            this.foldersControl?.Localize();
        }

        public void DoScaling()
        {
            this.documentsControl?.DoScaling();
            this.foldersControl?.DoScaling();
        }

        public void UpdateFilesState()
        {
            // Only the documents body is told about file state; the folders body is not touched.
            this.documentsControl?.UpdateFilesState();
        }

        #endregion

        #region Handlers
        private void TabControl_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Index 0 is Documents and index 1 is Folders; any other index does nothing. Selecting
            // a tab again reuses the body built the first time.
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
            if (this.documentsControl != null)
            {
                // A body that is not loaded is not filled now; it only gets NeedToUpdate set to
                // true.
                if (this.documentsControl.IsLoaded)
                    await this.documentsControl.FillDocumentsAsync();
                else
                    this.documentsControl.NeedToUpdate = true;
            }
        }

        private async void Current_RecentFoldersChanged(object sender, EventArgs e)
        {
            if (this.foldersControl != null)
            {
                if (this.foldersControl.IsLoaded)
                    await this.foldersControl.FillFoldersAsync();
                else
                    this.foldersControl.NeedToUpdate = true;
            }
        }
        #endregion
    }
}

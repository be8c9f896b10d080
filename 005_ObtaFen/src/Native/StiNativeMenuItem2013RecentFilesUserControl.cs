/*
 * Fills a fixed set of nine recent-file buttons in the ribbon's application menu from the
 * recent-file list of the menu passed to the constructor. Each entry is first passed through a
 * global display event, which decides its visibility, title, path and tooltip, and then gets an
 * icon picked by file extension. Slots beyond the list length are collapsed. A click closes the
 * application menu and opens the entry stored in the button's tag through the designer's main
 * menu.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO;

using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using StiCloudActions.Native;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf.ControlsV2;

#endregion

namespace ObtaFen.Native
{
    internal partial class StiNativeMenuItem2013RecentFilesUserControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Source of the recent-file list, the designer control and the application button used by
        /// both the refresh and the click handler.
        /// </summary>
        private StiWpfNativeRibbonMenu nativateRibbonMenu;

        #endregion

        #region Constructors

        /// <summary>
        /// The menu must be assigned before the refresh call, because the refresh reads its
        /// recent-file list.
        /// </summary>
        public StiNativeMenuItem2013RecentFilesUserControl(StiWpfNativeRibbonMenu nativateRibbonMenu)
        {
            InitializeComponent();

            this.nativateRibbonMenu = nativateRibbonMenu;

            Localize();

            RefreshRibbonRecentFiles();
        }
        #endregion

        #region Methods
        public void Localize()
        {
            groupCreateNewReport.Header = StiLocalization.Get("MainMenu", "menuFileRecentDocuments");
        }

        /// <summary>
        /// Maps list positions 0 to 8 onto the nine named button, title, path and image controls.
        /// </summary>
        private void RefreshRibbonRecentFiles()
        {
            var maxCount = this.nativateRibbonMenu.RecentFiles.Count;
            // Lists longer than nine entries are cut off, because there are only nine button
            // slots; a list of 12 fills slots 0 to 8 and ignores the rest.
            if (maxCount > 9) maxCount = 9;
            for (int index = 0; index < maxCount; index++)
            {
                RibbonButton recentMenuButton = null;
                TextBlock textBlockTitle = null;
                TextBlock textBlockPath = null;
                Grid gridImage = null;

                if (index == 0)
                {
                    recentMenuButton = biRecentFile01;
                    textBlockTitle = biRecentFile01TitleLabel;
                    textBlockPath = biRecentFile01Label;
                    gridImage = gridRecentFiles01Image;
                }
                else if (index == 1)
                {
                    recentMenuButton = biRecentFile02;
                    textBlockTitle = biRecentFile02TitleLabel;
                    textBlockPath = biRecentFile02Label;
                    gridImage = gridRecentFiles02Image;
                }
                else if (index == 2)
                {
                    recentMenuButton = biRecentFile03;
                    textBlockTitle = biRecentFile03TitleLabel;
                    textBlockPath = biRecentFile03Label;
                    gridImage = gridRecentFiles03Image;
                }
                else if (index == 3)
                {
                    recentMenuButton = biRecentFile04;
                    textBlockTitle = biRecentFile04TitleLabel;
                    textBlockPath = biRecentFile04Label;
                    gridImage = gridRecentFiles04Image;
                }
                else if (index == 4)
                {
                    recentMenuButton = biRecentFile05;
                    textBlockTitle = biRecentFile05TitleLabel;
                    textBlockPath = biRecentFile05Label;
                    gridImage = gridRecentFiles05Image;
                }
                else if (index == 5)
                {
                    recentMenuButton = biRecentFile06;
                    textBlockTitle = biRecentFile06TitleLabel;
                    textBlockPath = biRecentFile06Label;
                    gridImage = gridRecentFiles06Image;
                }
                else if (index == 6)
                {
                    recentMenuButton = biRecentFile07;
                    textBlockTitle = biRecentFile07TitleLabel;
                    textBlockPath = biRecentFile07Label;
                    gridImage = gridRecentFiles07Image;
                }
                else if (index == 7)
                {
                    recentMenuButton = biRecentFile08;
                    textBlockTitle = biRecentFile08TitleLabel;
                    textBlockPath = biRecentFile08Label;
                    gridImage = gridRecentFiles08Image;
                }
                else if (index == 8)
                {
                    recentMenuButton = biRecentFile09;
                    textBlockTitle = biRecentFile09TitleLabel;
                    textBlockPath = biRecentFile09Label;
                    gridImage = gridRecentFiles09Image;
                }

                // Each entry goes through the global display event, so handlers can hide it or
                // change the name and path shown for it.
                var args = StiOptions.Engine.GlobalEvents.InvokeDisplayRecentFileInDesigner(this.nativateRibbonMenu.designerControl, this.nativateRibbonMenu.RecentFiles[index]);
                recentMenuButton.Visibility = args.Visible ? Visibility.Visible : Visibility.Collapsed;
                recentMenuButton.ToolTip = args.FileName;
                // The tag keeps the original recent-file object rather than the display name, and
                // the click handler reads it back to open the file.
                recentMenuButton.Tag = this.nativateRibbonMenu.RecentFiles[index];

                textBlockTitle.Text = args.DisplayName;
                // The path line shows only the folder part of the file name, since the title line
                // already carries the display name.
                textBlockPath.Text = Path.GetDirectoryName(args.FileName);

                string url = null;
                // The comparison is made on the lowercased name, so "Report.MRZ" gets the mrz
                // icon; any other ending, including mrt, falls through to the mrt icon.
                if (args.FileName.ToLower().EndsWith("mrx"))
                    url = "pack://application:,,,/ObtaFen;component/Images/Native/ReportFileMrx.png";
                else if (args.FileName.ToLower().EndsWith("mrz"))
                    url = "pack://application:,,,/ObtaFen;component/Images/Native/ReportFileMrz.png";
                else
                    url = "pack://application:,,,/ObtaFen;component/Images/Native/ReportFileMrt.png";

                var image = new Image()
                {
                    Stretch = Stretch.None,
                    Source = new BitmapImage(new Uri(url, UriKind.RelativeOrAbsolute))
                };
                // The grid is cleared first so that a repeated refresh replaces the icon rather
                // than stacking a second one.
                gridImage.Children.Clear();
                gridImage.Children.Add(image);
            }

            // Collapses the unused slots, so with four recent files, slots 5 to 9 are hidden; with
            // an empty list, all nine are hidden.
            for (int index = maxCount; index < 9; index++)
            {
                RibbonButton recentMenuButton = null;
                if (index == 0) recentMenuButton = biRecentFile01;
                if (index == 1) recentMenuButton = biRecentFile02;
                if (index == 2) recentMenuButton = biRecentFile03;
                if (index == 3) recentMenuButton = biRecentFile04;
                if (index == 4) recentMenuButton = biRecentFile05;
                if (index == 5) recentMenuButton = biRecentFile06;
                if (index == 6) recentMenuButton = biRecentFile07;
                if (index == 7) recentMenuButton = biRecentFile08;
                if (index == 8) recentMenuButton = biRecentFile09;

                recentMenuButton.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region Handlers
        private void biRecentFile_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking the application button closes the open menu before the file is loaded.
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            var button = sender as RibbonButton;
            // The tag holds the recent-file object set during the refresh; the click handler
            // passes it on to open that file in the designer.
            var file = button.Tag as StiRecentFile;

            MainMenu.InvokeRecentFile(this.nativateRibbonMenu.designerControl, file);
        }
        #endregion 
    }
}

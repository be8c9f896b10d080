/*
 * Fills a ribbon menu panel with up to nine recent report files taken from the designer's
 * recent-files list and opens the chosen one when its button is clicked. The designer-taking
 * constructor localizes the header and calls RefreshRibbonRecentFiles, which maps list positions
 * to nine fixed button rows. Each button's Tag stores its recent-file entry, which the click
 * handler reads back and passes to the main-menu action.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Resources;
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using RibbonButton = Stimulsoft.Report.Wpf.ControlsV2.RibbonButton;
using Stimulsoft.Base.RecentFiles;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiMenuItem2013RecentFilesUserControl.xaml
    /// </summary>
    #region RecentFilesUserControl
    [DesignTimeVisible(false)]
    public partial class StiMenuItem2013RecentFilesUserControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Supplies the RecentFiles list and is passed to the global display event, the
        /// enabled-state query and the open action. Only the designer-taking constructor assigns
        /// it.
        /// </summary>
        private StiWpfDesignerControl designer;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the XAML only: no localization, no designer and no refresh, so the buttons keep
        /// their markup state.
        /// </summary>
        public StiMenuItem2013RecentFilesUserControl()
        {
            InitializeComponent();
        }

        public StiMenuItem2013RecentFilesUserControl(StiWpfDesignerControl designer)
        {
            this.InitializeComponent();

            // Returns before touching options or the designer when the control is hosted in a
            // visual designer surface.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Localize();
            this.designer = designer;

            // The refresh reads designer.RecentFiles, so it runs only when a designer was given.
            if (designer != null)
            {
                this.RefreshRibbonRecentFiles();
            }

            // The option hides the whole recent-files panel, but the buttons have already been
            // filled above.
            if (!StiOptions.Designer.MainMenu.ShowFileRecentFiles)
            {
                this.recentPanel2010.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region Methods.Themes
        /// <summary>
        /// Fills row i from RecentFiles[i] for the first entries, collapses the unused rows, then
        /// sets one shared enabled state. It can be called again, because every shown row's text,
        /// Tag and icon are overwritten.
        /// </summary>
        public virtual void RefreshRibbonRecentFiles()
        {
            int totalVisible = designer.RecentFiles.Count;
            // Only nine button rows exist, so a list of 12 files shows entries 0 to 8 only.
            if (totalVisible > 9) totalVisible = 9;
            if (totalVisible > 15) totalVisible = 15;

            for (int index = 0; index < totalVisible; index++)
            {
                #region Get Controls
                RibbonButton button = null;
                TextBlock titleLabel = null;
                TextBlock fileLabel = null;
                Grid imageGrid = null;

                // Each branch selects the button, title, path label and icon grid of one row, so
                // index 0 fills row 01.
                if (index == 0)
                {
                    button = this.biRecentFile01;
                    titleLabel = this.biRecentFile01TitleLabel;
                    fileLabel = this.biRecentFile01Label;
                    imageGrid = this.gridRecentFiles01Image;
                }
                else if (index == 1)
                {
                    button = this.biRecentFile02;
                    titleLabel = this.biRecentFile02TitleLabel;
                    fileLabel = this.biRecentFile02Label;
                    imageGrid = this.gridRecentFiles02Image;
                }
                else if (index == 2)
                {
                    button = this.biRecentFile03;
                    titleLabel = this.biRecentFile03TitleLabel;
                    fileLabel = this.biRecentFile03Label;
                    imageGrid = this.gridRecentFiles03Image;
                }
                else if (index == 3)
                {
                    button = this.biRecentFile04;
                    titleLabel = this.biRecentFile04TitleLabel;
                    fileLabel = this.biRecentFile04Label;
                    imageGrid = this.gridRecentFiles04Image;
                }
                else if (index == 4)
                {
                    button = this.biRecentFile05;
                    titleLabel = this.biRecentFile05TitleLabel;
                    fileLabel = this.biRecentFile05Label;
                    imageGrid = this.gridRecentFiles05Image;
                }
                else if (index == 5)
                {
                    button = this.biRecentFile06;
                    titleLabel = this.biRecentFile06TitleLabel;
                    fileLabel = this.biRecentFile06Label;
                    imageGrid = this.gridRecentFiles06Image;
                }
                else if (index == 6)
                {
                    button = this.biRecentFile07;
                    titleLabel = this.biRecentFile07TitleLabel;
                    fileLabel = this.biRecentFile07Label;
                    imageGrid = this.gridRecentFiles07Image;
                }
                else if (index == 7)
                {
                    button = this.biRecentFile08;
                    titleLabel = this.biRecentFile08TitleLabel;
                    fileLabel = this.biRecentFile08Label;
                    imageGrid = this.gridRecentFiles08Image;
                }
                else if (index == 8)
                {
                    button = this.biRecentFile09;
                    titleLabel = this.biRecentFile09TitleLabel;
                    fileLabel = this.biRecentFile09Label;
                    imageGrid = this.gridRecentFiles09Image;
                }
                #endregion

                // The global event can change the shown name, file name and visibility of each
                // entry. The display therefore uses the returned args, while the Tag keeps the
                // list entry itself.
                var args = StiOptions.Engine.GlobalEvents.InvokeDisplayRecentFileInDesigner(designer, designer.RecentFiles[index]);
                button.Visibility = args.Visible ? Visibility.Visible : Visibility.Collapsed;
                button.ToolTip = args.FileName;
                // The click handler reads this Tag to know which file to open.
                button.Tag = designer.RecentFiles[index];

                titleLabel.Text = args.DisplayName;
                // The second line shows only the folder, so "C:\Reports\Sales.mrt" shows
                // "C:\Reports".
                fileLabel.Text = System.IO.Path.GetDirectoryName(args.FileName);

                #region Image
                string image = null;

                // The suffix is matched in lower case and without the dot. Any name not ending in
                // mrx or mrz gets the Mrt icon.
                if (args.FileName.ToLower().EndsWith("mrx"))
                {
                    image = "pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/ReportFileMrx.png";
                }
                else if (args.FileName.ToLower().EndsWith("mrz"))
                {
                    image = "pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/ReportFileMrz.png";
                }
                else
                {
                    image = "pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/ReportFileMrt.png";
                }

                System.Windows.Controls.Image img = new System.Windows.Controls.Image
                {
                    Stretch = System.Windows.Media.Stretch.None,
                    Source = new BitmapImage(new Uri(image, UriKind.RelativeOrAbsolute))
                };
                // Clearing first makes a repeated refresh replace the icon instead of adding a
                // second one.
                imageGrid.Children.Clear();
                imageGrid.Children.Add(img);
                #endregion
            }

            // Collapses the rows beyond the list length. With 4 files, rows 05 to 09 are hidden,
            // so rows left over from an earlier, longer list disappear.
            for (int index = totalVisible; index < 9; index++)
            {
                RibbonButton button = null;
                if (index == 0) button = this.biRecentFile01;
                if (index == 1) button = this.biRecentFile02;
                if (index == 2) button = this.biRecentFile03;
                if (index == 3) button = this.biRecentFile04;
                if (index == 4) button = this.biRecentFile05;
                if (index == 5) button = this.biRecentFile06;
                if (index == 6) button = this.biRecentFile07;
                if (index == 7) button = this.biRecentFile08;
                if (index == 8) button = this.biRecentFile09;

                button.Visibility = Visibility.Collapsed;
            }

            // All nine buttons share the single state from GetRecentFilesEnabled. Rows 08 and 09
            // get it first and the rest copy it from row 08.
            this.biRecentFile08.IsEnabled = this.biRecentFile09.IsEnabled = StiActions.MainMenu.States.GetRecentFilesEnabled(designer);
            this.biRecentFile07.IsEnabled = 
            this.biRecentFile06.IsEnabled = 
            this.biRecentFile05.IsEnabled = 
            this.biRecentFile04.IsEnabled = 
            this.biRecentFile03.IsEnabled = 
            this.biRecentFile02.IsEnabled = 
            this.biRecentFile01.IsEnabled = this.biRecentFile08.IsEnabled;
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.groupCreateNewReport.Header = StiLocalization.Get("MainMenu", "menuFileRecentDocuments");
        }
        #endregion


        #region Handlers
        /// <summary>
        /// Maps the clicked button back to the recent-file entry stored in its Tag by the refresh
        /// and hands it to the main-menu open action.
        /// </summary>
        private void biRecentFile_Click(object sender, RoutedEventArgs e)
        {
            // Clears the checked state of the designer's application button before the file is
            // opened.
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            RibbonButton button = sender as RibbonButton;
            StiRecentFile recentFile = button.Tag as StiRecentFile;
            StiActions.MainMenu.InvokeRecentFile(this.designer, recentFile);
        }
        #endregion
    }
    #endregion
}

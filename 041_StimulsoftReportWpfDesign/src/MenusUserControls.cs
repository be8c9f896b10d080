/*
 * Builds two pieces of the 2010-style ribbon application menu for the WPF report designer: an info
 * pane and a recent-files pane. Both controls keep the designer they were created with and pass it
 * to the StiActions.MainMenu handlers on every click. The info pane shows localized captions, the
 * assembly version and the runtime version, and enables Options only when a report is loaded. The
 * recent-files pane copies up to nine entries from the designer's list into fixed button slots. A
 * global display event can hide or rename an entry, and any slot left unused is collapsed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using System.IO;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Events;
using RibbonButton = Stimulsoft.Report.Wpf.ControlsV2.RibbonButton;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiMenuItem2010DesignerUserControl
    [ToolboxItem(false)]
    public partial class StiMenuItem2010DesignerUserControl : UserControl
    {
        #region Methods
        /// <summary>
        /// Strips "&amp;" accelerator markers and "..." from the main-menu captions so they read as
        /// plain titles, while the description labels come unchanged from the HelpDesigner group.
        /// </summary>
        private void Localize()
        {
            this.textBlockTitle.Text = StiLocalization.Get("MainMenu", "menuTools").Replace("&", "").Replace("...", "");
            this.biOptionsTitleLabel.Text = StiLocalization.Get("FormOptions", "title").Replace("&", "").Replace("...", "");
            this.biOptionsLabel.Text = StiLocalization.Get("HelpDesigner", "menuDesignerOptions");
            this.biFAQPageTitleLabel.Text = StiLocalization.Get("MainMenu", "menuHelpFAQPage").Replace("&", "").Replace("...", "");
            this.biFAQPageLabel.Text = StiLocalization.Get("HelpDesigner", "menuFAQPage");
            this.biSupportTitleLabel.Text = StiLocalization.Get("MainMenu", "menuHelpSupport").Replace("&", "").Replace("...", "");
            this.biSupportLabel.Text = StiLocalization.Get("HelpDesigner", "menuSupport");
            this.biProductHomePageTitleLabel.Text = StiLocalization.Get("MainMenu", "menuHelpProductHomePage").Replace("&", "").Replace("...", "");
            this.biProductHomePageLabel.Text = StiLocalization.Get("HelpDesigner", "menuHomePage");
        }
        #endregion

        /// <summary>
        /// Opens a fixed web address through the operating system's default handler via
        /// Process.Start.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.reportvendor.example");
        }

        /// <summary>
        /// This handler and the three below it hand the stored designer to a StiActions.MainMenu
        /// action; with the parameterless constructor that designer is null.
        /// </summary>
        private void biOptions_Click(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokeOptions(designer);
        }

        private void biFAQPage_Click(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokeFAQPage(designer);
        }

        private void biSupport_Click(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokeSupportPage(designer);
        }

        private void biProductHomePage_Click(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokeProductHomePage(designer);
        }

        /// <summary>
        /// Chains to the main constructor with no designer, which leaves the Options button
        /// disabled.
        /// </summary>
        public StiMenuItem2010DesignerUserControl()
            : this(null)
        {
        }

        StiWpfDesignerControl designer = null;

        public StiMenuItem2010DesignerUserControl(StiWpfDesignerControl designer)
        {
            InitializeComponent();
            Localize();
            this.designer = designer;
            // The assembly is found from the runtime type of this instance, so a subclass defined
            // in another assembly would show that assembly's version.
            System.Reflection.Assembly thisExe = System.Reflection.Assembly.GetAssembly(this.GetType());
            Version version = thisExe.GetName().Version;
            this.lbVersion.Text = string.Format("Version: {0}.{1}.{2} from {3:D}", new object[]
            {
                version.Major.ToString(),
                version.Minor.ToString(),
                version.Build.ToString(),
                "3 December 2012"
            });

            // GetSystemVersion returns the version string of the common language runtime the
            // process is running on.
            this.lbNet.Text = ".Net Framework " + System.Runtime.InteropServices.RuntimeEnvironment.GetSystemVersion();

            // Options needs both a designer and a loaded report; if either is null the button
            // stays disabled.
            this.biOptions.IsEnabled = (designer != null && designer.Report != null);
        }
    }
    #endregion

    #region StiMenuItem2010RecentFilesUserControl
    /// <summary>
    /// Interaction logic for StiMenuItem2010RecentFilesUserControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiMenuItem2010RecentFilesUserControl : UserControl
    {
        /// <summary>
        /// Requires a non-null designer, since it reads designer.RecentFiles directly. Only the
        /// first nine list entries are shown. Each entry is passed through the global display
        /// event, and the event's results fill the slot's tooltip, title, folder label and icon.
        /// Slots beyond the list are then collapsed, and all nine share one enabled state. It can
        /// be called again to resync the pane after the list changes.
        /// </summary>
        public virtual void RefreshRibbonRecentFiles()
        {
            #region Code for recent files
            //need to limit to 9
            int count = designer.RecentFiles.Count;
            // Entries past the ninth are not shown; with 12 recent files, only indexes 0 to 8 are
            // processed.
            if (count > 9) count = 9;

            int index = 0;
            for (; index < count; index++)
            {
                RibbonButton biRecentFile = null;
                TextBlock biRecentFileTitleLabel = null;
                TextBlock biRecentFileLabel = null;
                Grid gridRecentFilesImage = null;
                // The slots are separate named controls rather than an array, so this chain maps
                // the index to them. Adding a slot means extending this chain, the collapse loop,
                // the enable assignment and both limits of 9.
                if (index == 0)
                {
                    biRecentFile = this.biRecentFile01;
                    biRecentFileTitleLabel = this.biRecentFile01TitleLabel;
                    biRecentFileLabel = this.biRecentFile01Label;
                    gridRecentFilesImage = this.gridRecentFiles01Image;
                }
                else if (index == 1)
                {
                    biRecentFile = this.biRecentFile02;
                    biRecentFileTitleLabel = this.biRecentFile02TitleLabel;
                    biRecentFileLabel = this.biRecentFile02Label;
                    gridRecentFilesImage = this.gridRecentFiles02Image;
                }
                else if (index == 2)
                {
                    biRecentFile = this.biRecentFile03;
                    biRecentFileTitleLabel = this.biRecentFile03TitleLabel;
                    biRecentFileLabel = this.biRecentFile03Label;
                    gridRecentFilesImage = this.gridRecentFiles03Image;
                }
                else if (index == 3)
                {
                    biRecentFile = this.biRecentFile04;
                    biRecentFileTitleLabel = this.biRecentFile04TitleLabel;
                    biRecentFileLabel = this.biRecentFile04Label;
                    gridRecentFilesImage = this.gridRecentFiles04Image;
                }
                else if (index == 4)
                {
                    biRecentFile = this.biRecentFile05;
                    biRecentFileTitleLabel = this.biRecentFile05TitleLabel;
                    biRecentFileLabel = this.biRecentFile05Label;
                    gridRecentFilesImage = this.gridRecentFiles05Image;
                }
                else if (index == 5)
                {
                    biRecentFile = this.biRecentFile06;
                    biRecentFileTitleLabel = this.biRecentFile06TitleLabel;
                    biRecentFileLabel = this.biRecentFile06Label;
                    gridRecentFilesImage = this.gridRecentFiles06Image;
                }
                else if (index == 6)
                {
                    biRecentFile = this.biRecentFile07;
                    biRecentFileTitleLabel = this.biRecentFile07TitleLabel;
                    biRecentFileLabel = this.biRecentFile07Label;
                    gridRecentFilesImage = this.gridRecentFiles07Image;
                }
                else if (index == 7)
                {
                    biRecentFile = this.biRecentFile08;
                    biRecentFileTitleLabel = this.biRecentFile08TitleLabel;
                    biRecentFileLabel = this.biRecentFile08Label;
                    gridRecentFilesImage = this.gridRecentFiles08Image;
                }
                else if (index == 8)
                {
                    biRecentFile = this.biRecentFile09;
                    biRecentFileTitleLabel = this.biRecentFile09TitleLabel;
                    biRecentFileLabel = this.biRecentFile09Label;
                    gridRecentFilesImage = this.gridRecentFiles09Image;
                }

                // The event lets the host hide an entry or change its file name and display name,
                // so the slot uses the values from the event args rather than the raw record.
                StiDisplayRecentFileObjectEventArgs e = Stimulsoft.Report.StiOptions.Engine.GlobalEvents.InvokeDisplayRecentFileInDesigner(designer, designer.RecentFiles[index]);

                biRecentFile.Visibility = e.Visible ? Visibility.Visible : Visibility.Collapsed;
                biRecentFile.ToolTip = e.FileName;
                // The Tag keeps the original StiRecentFile, not the event args, and
                // biRecentFile_Click reads it back to open the file.
                biRecentFile.Tag = designer.RecentFiles[index];
                biRecentFileTitleLabel.Text = e.DisplayName;
                // Only the folder is shown under the title; for example, C:\Reports\a.mrt is shown
                // as C:\Reports.
                biRecentFileLabel.Text = System.IO.Path.GetDirectoryName(e.FileName);

                #region Images
                string uriStr = null;
                // The icon is chosen by the file name's ending, compared in lower case. Any ending
                // other than mrx or mrz, including mrt, gets the third image.
                if (e.FileName.ToLower().EndsWith("mrx"))
                    uriStr = "pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/ReportFileMrx.png";
                else if (e.FileName.ToLower().EndsWith("mrz"))
                    uriStr = "pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/ReportFileMrz.png";
                else
                    uriStr = "pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/ReportFileMrt.png";

                var image = new Image();
                image.Stretch = Stretch.None;
                image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(uriStr, UriKind.RelativeOrAbsolute));
                // The grid is cleared before adding, so repeated refreshes replace the icon
                // instead of stacking images.
                gridRecentFilesImage.Children.Clear();
                gridRecentFilesImage.Children.Add(image);
                #endregion
            }
            #endregion

            // Collapses every slot past the list; for example, with 3 files slots 4 to 9 are
            // hidden, and with an empty list all nine are hidden.
            index = count;
            for (; index < 9; index++)
            {
                RibbonButton recentFileItem = null;
                if (index == 0) recentFileItem = this.biRecentFile01;
                if (index == 1) recentFileItem = this.biRecentFile02;
                if (index == 2) recentFileItem = this.biRecentFile03;
                if (index == 3) recentFileItem = this.biRecentFile04;
                if (index == 4) recentFileItem = this.biRecentFile05;
                if (index == 5) recentFileItem = this.biRecentFile06;
                if (index == 6) recentFileItem = this.biRecentFile07;
                if (index == 7) recentFileItem = this.biRecentFile08;
                if (index == 8) recentFileItem = this.biRecentFile09;

                recentFileItem.Visibility = Visibility.Collapsed;
            }

            // A chained assignment gives all nine buttons the single enabled state returned by
            // States.GetRecentFilesEnabled.
            this.biRecentFile09.IsEnabled =
            this.biRecentFile08.IsEnabled =
            this.biRecentFile07.IsEnabled =
            this.biRecentFile06.IsEnabled =
            this.biRecentFile05.IsEnabled =
            this.biRecentFile04.IsEnabled =
            this.biRecentFile03.IsEnabled =
            this.biRecentFile02.IsEnabled =
            this.biRecentFile01.IsEnabled = StiActions.MainMenu.States.GetRecentFilesEnabled(designer);
        }


        private void Localize()
        {
            this.textBlockTitle.Text = StiLocalization.Get("MainMenu", "menuFileRecentDocuments");
        }

        /// <summary>
        /// Expects the sender to be a slot button whose Tag was set by RefreshRibbonRecentFiles.
        /// The application ribbon button is unchecked before the file action runs.
        /// </summary>
        private void biRecentFile_Click(object sender, RoutedEventArgs e)
        {
            designer.ribbonApplicationButton2010.IsChecked = false;
            RibbonButton button = sender as RibbonButton;
            StiRecentFile file = button.Tag as StiRecentFile;
            StiActions.MainMenu.InvokeRecentFile(designer, file);
        }

        public StiMenuItem2010RecentFilesUserControl()
            : this(null)
        {
        }

        StiWpfDesignerControl designer = null;

        /// <summary>
        /// The refresh runs only when a designer is given, because it dereferences it. The whole
        /// panel is then collapsed if the global option turns recent files off, even though the
        /// slots were filled.
        /// </summary>
        public StiMenuItem2010RecentFilesUserControl(StiWpfDesignerControl designer)
        {
            InitializeComponent();
            Localize();
            this.designer = designer;
            if (designer != null) RefreshRibbonRecentFiles();

            if (!Stimulsoft.Report.StiOptions.Designer.MainMenu.ShowFileRecentFiles) this.recentPanel2010.Visibility = Visibility.Collapsed;
        }
    }
    #endregion
}

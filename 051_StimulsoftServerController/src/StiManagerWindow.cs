/*
 * Main tray-style window that shows server alarm state and lets the user choose which server
 * configuration file is active. Named configurations appear as checkable menu items in
 * panelConfiguration, next to a separate local-configuration item. Adding, picking or switching to
 * local follows the same steps: set StiControllerSettings.CurrentConfig, save the settings, reset
 * the loader, then load "<name>.config", or null for the local configuration. The constructor
 * loads the current configuration first, places the window at the bottom-right of the primary
 * screen and builds one menu item per stored name.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Server.Check;
using System;
using Stimulsoft.Server.Controller.Images;
using Stimulsoft.Base;
using System.IO;

namespace Stimulsoft.Server.Controller
{
    /// <summary>
    /// Логика взаимодействия для StiManagerWindow.xaml
    /// </summary>
    public partial class StiManagerWindow : StiWindow
    {
        #region Methods
        public void ShowAlarmRed()
        {
            // Only sets the alarm icon and flag on serverControl.
            serverControl.imageTabStatus.Source = StiControllerImages.Items.ServerStatusAlarm(StiImageSize.Size128);
            serverControl.IsAlarmed = true;
        }
        #endregion

        #region event handlers
        private void ButtonSettings_Click(object sender, RoutedEventArgs e)
        {
            this.popupWindow.PlacementTarget = buttonSettings;
            // The popup is anchored to the settings button and toggled, so a second click closes
            // it.
            this.popupWindow.IsOpen = !this.popupWindow.IsOpen;
        }

        private void ButtonAddConfiguration_Click(object sender, RoutedEventArgs e)
        {
            var addConfigurationWindow = new StiAddConfigurationWindow()
            {
                Owner = this,
            };

            // ShowDialog returns bool?, so only an explicit true counts as confirmation; closing
            // or cancelling the dialog changes nothing.
            if (addConfigurationWindow.ShowDialog() == true)
            {
                // Every existing item is unchecked so that only the new one ends up checked.
                foreach (MenuItem item in this.panelConfiguration.Children)
                {
                    item.IsChecked = false;
                }
                StiControllerSettings.CurrentConfig = addConfigurationWindow.tbConfigName.Text;
                StiControllerSettings.Configurations.Add(StiControllerSettings.CurrentConfig);
                StiControllerSettings.Configurations.Sort();
                StiControllerSettings.Save();

                // The name's position is looked up after sorting so the menu matches the sorted
                // list.
                var index = StiControllerSettings.Configurations.IndexOf(StiControllerSettings.CurrentConfig);

                var menuItemConfiguration = new StiMenuItem
                {
                    IsCheckable = true,
                    Header = StiControllerSettings.CurrentConfig
                };
                menuItemConfiguration.Click += Item_Click;
                // The +1 skips one child that comes before the configuration items in the panel.
                // For example, with sorted names [alpha, beta, gamma], a new "beta" at list index
                // 1 is inserted at panel position 2.
                this.panelConfiguration.Children.Insert(index + 1, menuItemConfiguration);
                menuItemConfiguration.IsChecked = true;
                // Reset comes before every reload here and in the other handlers, so each load
                // starts from a cleared loader.
                StiServerConfigFromFileLoader.Reset();
                StiServerConfigFromFileLoader.LoadAndSaveIfRequired(StiControllerSettings.CurrentConfig + ".config");
            }
        }

        private void ButtonLocalConfig_Click(object sender, RoutedEventArgs e)
        {
            // A null CurrentConfig means the local configuration, and the constructor checks the
            // same null to tick miLocalConfig.
            StiControllerSettings.CurrentConfig = null;
            StiControllerSettings.Save();
            StiServerConfigFromFileLoader.Reset();
            StiServerConfigFromFileLoader.LoadAndSaveIfRequired(null);
        }


        private void Item_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = ((MenuItem)sender);
            // Header holds the configuration name given when the item was created, and the file
            // loaded is that name plus ".config".
            StiControllerSettings.CurrentConfig = menuItem.Header as string;
            StiControllerSettings.Save();
            StiServerConfigFromFileLoader.Reset();
            StiServerConfigFromFileLoader.LoadAndSaveIfRequired(menuItem.Header + ".config");
        }
        #endregion

        #region constructor
        static StiManagerWindow()
        {
            // Set in the static constructor, so both paths under local application data are in
            // place before any window is created.
            StiOptions.Configuration.DefaultReportSettingsPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Stimulsoft\Stimulsoft.Client.Report.settings");
            StiOptions.Configuration.DefaultReportConfigPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Stimulsoft\Stimulsoft.Client.Report.config");
        }
        public StiManagerWindow()
        {
            // Loading runs before InitializeComponent and the design-mode check, so it also runs
            // in the designer.
            if (StiControllerSettings.CurrentConfig == null)
            {
                StiServerConfigFromFileLoader.LoadAndSaveIfRequired(null);
            }
            else
            {
                StiServerConfigFromFileLoader.LoadAndSaveIfRequired(StiControllerSettings.CurrentConfig + ".config");
            }

            this.InitializeComponent();
            
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.serverControl.ManagerWindow = this;

            this.serverControl.separatorFrequency.Visibility = Visibility.Collapsed;

            // The working-area edge is divided by StiScale before the window size is subtracted.
            // For example, Right 1920 / 1.25 = 1536, minus Width 400, plus 5 gives Left 1141, so
            // the window overhangs the corner by 5.
            var windowPosition = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            this.Left = windowPosition.Right / StiScale.X - this.Width + 5;
            this.Top = windowPosition.Bottom / StiScale.Y - this.Height + 5;

            foreach (var item in StiControllerSettings.Configurations)
            {
                StiMenuItem menuItemConfiguration;
                this.panelConfiguration.Children.Add(menuItemConfiguration = (new StiMenuItem()
                {
                    IsCheckable = true,
                    Header = item
                }));
                menuItemConfiguration.Click += Item_Click;
                // Items keep their stored order, and an item is checked only when its name equals
                // CurrentConfig.
                menuItemConfiguration.IsChecked = StiControllerSettings.CurrentConfig == item;
            }
            if (StiControllerSettings.CurrentConfig == null)
                this.miLocalConfig.IsChecked = true;
        }
        #endregion
    }
}

/*
 * Shows a modal dialog that lists report files kept from a previous work session and lets the user
 * pick one to restore. When the window loads, it asks StiUnsaveReportRepository for the stored
 * paths and builds one toggle button per path, showing the file name and last-write time. The
 * first button starts checked. The click handler makes the buttons behave as a single-choice
 * group. Pressing OK or double-clicking a button closes the dialog with true, after which the
 * caller reads SelectedReportPath to learn which file was chosen.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Exceptions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using System.IO;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Accounts.Wpf.Exceptions
{
    /// <summary>
    /// Interaction logic for StiUnsaveReportWindow.xaml
    /// </summary>
    public partial class StiUnsaveReportWindow : StiWindow, IStiUnsaveReportWindow
    {
        #region Properties
        /// <summary>
        /// Returns the Tag, which holds the full path, of the first checked button. Returns an
        /// empty string when nothing is checked, for example when the repository returned no paths.
        /// Every child of stackPanelReports must be a StiToggleButton2, or the foreach cast throws.
        /// </summary>
        public string SelectedReportPath
        {
            get
            {
                foreach (StiToggleButton2 button in this.stackPanelReports.Children)
                {
                    if (button.IsChecked == true)
                        return button.Tag.ToString();
                }

                return string.Empty;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("Cloud", "WindowTitleRecover");
            // The heading reuses the window-title text with an exclamation mark appended.
            this.textBlockTitle.Text = StiLocalization.Get("Cloud", "WindowTitleRecover") + "!";
            this.textBlockMessage.Text = StiLocalization.Get("ExceptionProvider", "YourPreviousWorkSession");
            this.textBlockMessage1.Text = StiLocalization.Get("ExceptionProvider", "YouCanRestore");
            this.textBlockDescription.Text = StiLocalization.Get("ExceptionProvider", "ClickIgnore");

            this.buttonOk.Content = StiLocalization.Get("Cloud", "ButtonRecover");
            this.buttonCancel.Content = StiLocalization.Get("PropertyEnum", "DialogResultIgnore");
        }

        /// <summary>
        /// Only loads the recovery image into imageMessage; it runs once from the constructor.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(Accounts.Wpf.Images.StiAccountImages.NotificationsBig.Recovery(), this.imageMessage);
        }

        /// <summary>
        /// The button's Tag carries the full path so SelectedReportPath can return it later. The
        /// label shows only the file name, and the tooltip shows the whole path.
        /// </summary>
        private StiToggleButton2 GetButton(string reportPath)
        {
            var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Files.ReportFile());
            image.Margin = new Thickness(12, 0, 12, 0);

            var label = new StiLabelDefault { Text = Path.GetFileName(reportPath) };
            var labelDate = new StiLabelDefault { Text = File.GetLastWriteTime(reportPath).ToString() };

            var block = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
            block.Children.Add(label);
            block.Children.Add(labelDate);

            var stack = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Left };
            stack.Children.Add(image);
            stack.Children.Add(block);
                      
            var button = new StiToggleButton2 { Height = 60, Tag = reportPath, Content = stack, ToolTip = reportPath, HorizontalContentAlignment = HorizontalAlignment.Left };
            // Both handlers are attached to each button, so a double-click first passes through
            // Button_Click and selects that button before the dialog closes.
            button.MouseDoubleClick += Button_MouseDoubleClick;
            button.Click += Button_Click;
            return button;
        }
        #endregion

        #region IStiWindow
        /// <summary>
        /// Sets the native window handle as owner before showing modally, so the dialog stays above
        /// that window.
        /// </summary>
        public bool? ShowDialog(IntPtr intPtr)
        {
            StiWindowHelper.SetOwner(this, intPtr);
            return base.ShowDialog();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Setting DialogResult on a modal window closes it and makes ShowDialog return true.
        /// </summary>
        private void This_OKClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting DialogResult, so ShowDialog returns false, which is
            // treated the same as Ignore.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            var reportPaths = StiUnsaveReportRepository.GetReportPaths();
            // With no paths the panel stays empty and SelectedReportPath yields an empty string.
            if (reportPaths == null || reportPaths.Length == 0)
                return;

            // The flag preselects only the first path. With three paths, only the first button
            // starts checked.
            bool isChecked = false;
            foreach (var path in reportPaths)
            {
                var button = GetButton(path);
                if (!isChecked)
                {
                    button.IsChecked = true;
                    isChecked = true;
                }

                this.stackPanelReports.Children.Add(button);
            }

        }

        private void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// A toggle button flips its own state on click, so clicking the already-checked one would
        /// uncheck it. Clearing all buttons and then rechecking the sender keeps exactly one
        /// checked.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            foreach (StiToggleButton2 button in this.stackPanelReports.Children)
            {
                button.IsChecked = false;
            }

            var senderButton = sender as StiToggleButton2;
            senderButton.IsChecked = true;
        }
        #endregion

        #region IStiUnsaveReportWindow
        /// <summary>
        /// The explicit interface version shows the dialog with no owner set.
        /// </summary>
        bool? IStiUnsaveReportWindow.ShowDialog()
        {
            return base.ShowDialog();
        }
        #endregion

        #region Constructors
        public StiUnsaveReportWindow()
        {
            this.InitializeComponent();

            // Skips the runtime setup inside the XAML designer. Hiding the caption buttons waits
            // for SourceInitialized because it needs the native window handle.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
                DoScaling();
                Localize();
            }
        }
        #endregion
    }
}

/*
 * Wraps a Google Drive user control in a modal dialog that selects a file, uploads it and then
 * exposes the file's content, name, extension and size. The child control is built only on Loaded,
 * using this window's native handle, the resource types given to the constructor and WriteProgress
 * as its progress callback. Its SelectedFile and UnSelectedFile events toggle the Upload button,
 * and the Upload and Cancel buttons start and cancel the transfer. UploadCompleted closes the
 * dialog with a true result, which ShowDialog returns to the caller.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    public partial class StiUploadGoogleDriveWindow : StiWindow, Base.Server.IStiUploadGoogleDriveWindow
    {
        #region Fields
        /// <summary>
        /// Created in This_Loaded, so it stays null until the window has loaded.
        /// </summary>
        private StiOpenGoogleDriveV2UserControl googleDriveV2UserControl;

        private IntPtr intPtr;

        private List<StiResourceType> resourceTypes;
        #endregion

        #region Methods
        /// <summary>
        /// In the designer only the XAML is built; localization, storing the resource types and the
        /// button hiding are all skipped.
        /// </summary>
        public StiUploadGoogleDriveWindow(List<StiResourceType> resourceTypes)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Localize();
            this.resourceTypes = resourceTypes;

            // SourceInitialized is the point at which the window first has its native handle.
            this.SourceInitialized += (sender, e) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        } 

        /// <summary>
        /// Stores the owner handle and applies it before showing; a null dialog result becomes
        /// false.
        /// </summary>
        public bool ShowDialog(IntPtr owner)
        {
            this.intPtr = owner;

            StiWindowHelper.SetOwner(this, owner);
            
            return this.ShowDialog().GetValueOrDefault();
        }
        #endregion

        #region Properties

        /// <summary>
        /// These read straight from the child control and throw NullReferenceException if used
        /// before Loaded has created it.
        /// </summary>
        public byte[] FileContent => this.googleDriveV2UserControl.FileContent;

        public string FileName => this.googleDriveV2UserControl.FileName;

        public string FileExtension => this.googleDriveV2UserControl.FileExtension;

        public long FileSize => this.googleDriveV2UserControl.FileSize;
        #endregion

        #region IStiLocalize
        public void Localize()
        {
            // Replacing & with _ turns the access-key marker in the localized text into WPF's
            // form, so "&Upload" becomes "_Upload".
            this.buttonUpload.Content = StiLocalization.Get("Buttons", "Upload").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// The child control reports progress through this callback. BeginInvoke queues the update
        /// on the UI thread, so callers on any thread can report without waiting for it to run.
        /// </summary>
        private void WriteProgress(int progress, bool completed)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Completion hides the percentage and stops the spinner, ignoring progress;
                // otherwise a progress of 45 shows as "45%".
                if (completed)
                {
                    this.progressLoad.IsActive = false;
                    this.labelProgress.Visibility = Visibility.Collapsed;
                    return;
                }

                this.labelProgress.Text = $"{progress}%";
                this.labelProgress.Visibility = Visibility.Visible;
                this.progressLoad.IsActive = true;
            }));
        }

        private void GoogleDriveV2UserControl_UnSelectedFile(object sender, EventArgs e)
        {
            this.buttonUpload.IsEnabled = false;
        }

        private void GoogleDriveV2UserControl_SelectedFile(object sender, EventArgs e)
        {
            this.buttonUpload.IsEnabled = true;
        }

        private void GoogleDriveV2UserControl_UploadCompleted(object sender, EventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Nothing here restores the controls after the await. UploadCompleted closes the window on
        /// success, and Cancel re-enables them.
        /// </summary>
        private async void ButtonUpload_Click(object sender, RoutedEventArgs e)
        {
            this.progressLoad.IsActive = true;
            this.buttonUpload.IsEnabled = false;
            this.googleDriveV2UserControl.IsEnabled = false;

            await this.googleDriveV2UserControl.UploadAsync();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancels first, then makes the button and the file control usable again for another
            // attempt.
            this.googleDriveV2UserControl.UploadCancel();

            this.buttonUpload.IsEnabled = true;
            this.googleDriveV2UserControl.IsEnabled = true;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The native handle exists by Loaded, which is why the child control is built here
            // rather than in the constructor.
            var hwnd = new WindowInteropHelper(this).Handle;
            this.googleDriveV2UserControl = new StiOpenGoogleDriveV2UserControl(hwnd, this.resourceTypes, this.WriteProgress);
            this.googleDriveV2UserControl.SelectedFile += this.GoogleDriveV2UserControl_SelectedFile;
            this.googleDriveV2UserControl.UnSelectedFile += this.GoogleDriveV2UserControl_UnSelectedFile;
            this.googleDriveV2UserControl.UploadCompleted += this.GoogleDriveV2UserControl_UploadCompleted;

            // Added to the grid only after its three events are wired to this window.
            this.mainGrid.Children.Add(this.googleDriveV2UserControl);
        }
        #endregion
    }
}

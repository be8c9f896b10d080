/*
 * Lets the user choose a JPEG or PNG file, passes its bytes to `StiEditAvatarWindow`, and shows
 * the edited result as the picture; the delete button clears it. Every change goes through the
 * `ImageSource` setter, which updates the delete button and the drop-area hint and raises
 * `ChangeImageSource`, so a host can read the new picture from that event.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace Stimulsoft.Accounts.Wpf.Profile
{
    #region StiEditUserPictureControl
    [DesignTimeVisible(false)]
    public partial class StiEditUserPictureControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Setting this keeps the UI consistent with the picture. Delete is enabled only while an
        /// image exists, and the drop-area text shows only while it is empty. Each assignment,
        /// including null, raises `ChangeImageSource` with `imagePicture` as the sender.
        /// </summary>
        public BitmapImage ImageSource
        {
            get
            {
                return imagePicture.Source as BitmapImage;
            }
            set
            {
                imagePicture.Source = value;
                buttonDeleteImage.IsEnabled = value != null;
                dropArea.ShowText = value == null ? Visibility.Visible : Visibility.Collapsed;
                this.ChangeImageSource?.Invoke(imagePicture, null);
            }
        }

        /// <summary>
        /// Window handle passed to `SetOwner` of the edit window, so that dialog is opened with
        /// this owner.
        /// </summary>
        public IntPtr IntPtrOwner { get; set; }

        public event RoutedEventHandler ChangeImageSource;
        #endregion

        public StiEditUserPictureControl()
        {
            this.InitializeComponent();
            this.DoScaling();
        }

        #region Methods
        private void DoScaling()
        {
            this.buttonGetImage.Content = StiControlsWpfImages.Actions.OpenFile().ToInteractiveImage();
            this.buttonDeleteImage.Content = StiControlsWpfImages.Actions.Remove().ToInteractiveImage();
        }
        #endregion

        #region Handlers
        private void ButtonGetImage_Click(object sender, RoutedEventArgs e)
        {
            // The filter has three entries: both formats together, then JPEG alone, then PNG
            // alone.
            var openFileDialog = new OpenFileDialog
            {
                Title = StiLocalization.Get("Cloud", "Open"),
                Filter = "All supported graphics|*.jpg;*.jpeg;*.png|" +
                    "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|" +
                    "Portable Network Graphic (*.png)|*.png"
            };
            if (openFileDialog.ShowDialog() == true)
            {
                // The whole file is read before editing. If either dialog is cancelled, the
                // current picture stays unchanged.
                var bytes = File.ReadAllBytes(openFileDialog.FileName);
                var editAvatar = new StiEditAvatarWindow(bytes);
                editAvatar.SetOwner(this.IntPtrOwner);
                if (editAvatar.ShowDialog() == true)
                {
                    // The edited bytes from `ResultBuffer` are wrapped in a memory stream and
                    // decoded. Assigning the result through the property updates the buttons and
                    // raises the change event.
                    var bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = new MemoryStream(editAvatar.ResultBuffer);
                    bitmapImage.EndInit();
                    this.ImageSource = bitmapImage;

                    this.ChangeImageSource?.Invoke(sender, null);
                }
            }
        }

        private void ButtonDeleteImage_Click(object sender, RoutedEventArgs e)
        {
            // Going through the setter with null disables delete, shows the drop text and raises
            // `ChangeImageSource`, so listeners see the removal.
            this.ImageSource = null;
        }
        #endregion
    }
    #endregion
}

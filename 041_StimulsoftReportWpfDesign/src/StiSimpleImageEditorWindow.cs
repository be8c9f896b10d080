/*
 * Shows a System.Drawing image in a WPF dialog and lets the user replace it from a file or clear
 * it, then confirm with OK. The constructor takes the starting image, sets the button icons and
 * localized texts, and restores the saved window state. Open and Remove update the image field and
 * its preview together. Callers read the result through Image after ShowDialog. Closing saves the
 * window state again.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Helpers;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiSimpleImageEditorWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Changes made by Open or Remove stay here even when the window closes without OK, so
        /// callers should check the dialog result before reading Image.
        /// </summary>
        private Image image = null;
        #endregion

        #region Properties
        public Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "Image");
            this.labelOpen.Text = StiLocalization.Get("Buttons", "Open");
            this.labelRemove.Text = StiLocalization.Get("Buttons", "Remove");
        }

        private void InitImage()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.OpenFile(), this.imageOpen, StiScaleImageMode.IgnoreRatio, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Remove(), this.imageRemove, StiScaleImageMode.IgnoreRatio, false);
        }
        #endregion

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true closes the modal window and makes ShowDialog return
            // true.
            e.Handled = true;
            this.DialogResult = true;
        }

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var openFolder = new System.Windows.Forms.OpenFileDialog())
                {
                    openFolder.Filter = "Image Files(*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF)|*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
                    openFolder.RestoreDirectory = true;

                    // Cancelling the file dialog leaves both the current image and the preview
                    // unchanged.
                    if (openFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // If FromFile throws, the catch shows the error and the field keeps its
                        // previous image.
                        this.image = StiImageHelper.FromFile(openFolder.FileName, 100, 100);
                        this.pbImage.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetImageSource(this.image);
                    }
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the field and the preview together keeps them in step, so OK then leaves
            // Image null.
            this.image = null;
            this.pbImage.Source = null;
        }

        public StiSimpleImageEditorWindow(Image image)
        {
            this.Name = StiWindowHelper.GetName(this);

            // This call must run before InitImage and the preview assignment, because those use
            // the named controls it creates.
            this.InitializeComponent();

            this.InitImage();

            this.image = image;
            this.pbImage.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetImageSource(image);

            Localize();

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(464, 464), true);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting DialogResult, so ShowDialog returns false.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // This passes the same 464 by 464 size that the constructor passes when it loads the
            // state.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(464, 464));
        }
    }
}

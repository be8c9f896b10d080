/*
 * Lets the user set an image value for a report variable by loading a file, by clearing it, or by
 * choosing a predefined image from a drop-down. The image field holds the current System.Drawing
 * image. The constructor seeds it from the report's value for the variable name, the load, remove
 * and drop-down handlers replace it, and Value returns it unless the not-assigned box is checked.
 * Each time the field changes, pictureBox is refreshed through StiImageHelper so that the preview
 * matches what Value returns. When AllowUserValues is false, the open, remove and not-assigned
 * controls are hidden.
 */
#region Using directives

using System.Drawing;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;

using Image = System.Drawing.Image;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
	/// <summary>
	/// Interaction logic for StiValueImageItemControl.xaml
	/// </summary>
	[ToolboxItem(false)]
	public partial class StiValueImageItemControl : UserControl, IStiValueItemControl
	{
		#region IStiValueItemControl
		/// <summary>
		/// Returns value from control.
		/// </summary>
		public object Value
		{
			get
			{
                // A checked box overrides the image; the image stays in the field and comes back
                // if the box is unchecked.
                if (checkBoxNotAssigned.IsChecked == true) return null;
                return image;
			}
		}
		#endregion

        /// <summary>
        /// Shared by the constructor, every handler and Value; null means no image.
        /// </summary>
        private Image image = null;

        private void checkBoxNotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // While the value is not assigned, an image can be neither loaded nor removed.
            btOpen.IsEnabled = !(bool)checkBoxNotAssigned.IsChecked;
            btRemove.IsEnabled = !(bool)checkBoxNotAssigned.IsChecked;            
        }

        private void btRemoveImageVariable_Click(object sender, RoutedEventArgs e)
        {
            // Clears both the value and its preview; after this, Value returns null even when
            // not-assigned is unchecked.
            image = null;
            pictureBox.Source = null;
        }

        private void btLoadImageVariable_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new System.Windows.Forms.OpenFileDialog();
            // The first filter entry lists common image formats and the second allows any file,
            // whose read errors the catch below handles.
            openDialog.Filter = "Image Files(*.TIFF;*.PNG;*.BMP;*.JPG;*.GIF)|*.TIFF;*.PNG;*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
            openDialog.RestoreDirectory = true;

            if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Image.FromFile throws on a file it cannot read as an image; the error is shown
                // and the previous image stays.
                try
                {
                    image = Image.FromFile(openDialog.FileName);

                    pictureBox.Source = StiImageHelper.GetBitmapImageFromImage(image);                
                }
                catch (System.Exception ex)
                {
                    Stimulsoft.Base.StiExceptionProvider.Show(ex);
                }
            }
        }

        private void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // Here the event carries the whole dialog item, and the image is read from its Key.
            var info = e.NewValue as StiDialogInfoValue;
            if (info != null)
            {
                image = info.Key as Image;
                // An item without an image clears the preview but leaves the not-assigned state
                // unchanged.
                if (image == null)
                {
                    pictureBox.Source = null;
                }
                else
                {
                    // Choosing a real image unchecks not-assigned, so Value returns that image.
                    checkBoxNotAssigned.IsChecked = false;
                    pictureBox.Source = StiImageHelper.GetBitmapImageFromImage(image);
                }
            }
            else if (checkBoxNotAssigned.Visibility == Visibility.Visible)
            {
                // A null item marks the value as not assigned, but only when the box is shown.
                checkBoxNotAssigned.IsChecked = true;
            }
        }

        #region Constructor
        public StiValueImageItemControl(StiVariable variable, StiReport report)
		{
            this.InitializeComponent();

            bool allowUserValues = variable.DialogInfo.AllowUserValues;
            // The indexer result is kept only if it is already an Image; any other value leaves
            // the field null.
            image = report[variable.Name] as Image;
            checkBoxNotAssigned.ToolTip = StiLocalization.Get("Report", "NotAssigned");

            var list = variable.DialogInfo.GetDialogInfoItems(typeof(Image));
            var listValues = new System.Collections.Generic.List<StiDialogInfoValue>();

            foreach (StiImageDialogInfoItem info in list)
            {
                var valueInfo = new StiDialogInfoValue(info.Key, info.Value);
                valueInfo.allowUserValues = allowUserValues;
                listValues.Add(valueInfo);
            }
            // The drop-down is told that its items are images before the list is passed in.
            dropDownButton.IsImageValue = true;
            this.dropDownButton.SetListValues(listValues);

            if (listValues.Count == 0)
            {
                this.dropDownButton.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (!allowUserValues)
            {
                btOpen.Visibility = System.Windows.Visibility.Collapsed;
                btRemove.Visibility = System.Windows.Visibility.Collapsed;
                checkBoxNotAssigned.Visibility = System.Windows.Visibility.Collapsed;
            }

			if (image != null)
            {
                pictureBox.Source = StiImageHelper.GetBitmapImageFromImage(image);            
            }
            else
            {
                // With no starting image, a visible box starts checked, so Value returns null.
                if (this.checkBoxNotAssigned.Visibility == System.Windows.Visibility.Visible)
                    checkBoxNotAssigned.IsChecked = true;
            }
		}
        #endregion
	}
}

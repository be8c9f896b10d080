/*
 * An Avalonia control that lets the user choose an image for a report variable, either from a
 * drop-down built from the variable's dialog-info image items or from a file picked on disk. The
 * constructor fills the drop-down, hides the open, remove and "not assigned" controls when user
 * values are not allowed, and sets the starting state from the variable's selection mode. The
 * private image field holds the current picture, and the drop-down, file-open and remove handlers
 * keep it and the preview box in step. Value returns that image unless the "not assigned" check
 * box is checked. FilterValues rebuilds the drop-down so it holds only items whose binding values
 * equal a given object.
 */
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Interactivity;
using Avalonia.Media.Imaging;
using Avalonia.Platform.Storage;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System.Drawing.Imaging;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Exceptions;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Value
{
    public partial class StiValueImageItemControl : UserControl, IStiValueItemControl
    {
        #region Fields
        /// <summary>
        /// Starts as the report's current value for the variable, then changes on drop-down
        /// selection or file open, and is cleared by Remove.
        /// </summary>
        private System.Drawing.Image image = null;
        #endregion

        #region Properties
        /// <summary>
        /// A checked box yields null whatever the field holds; otherwise the field is returned and
        /// may itself be null.
        /// </summary>
        public object Value => checkBoxNotAssigned.IsChecked == true ? null : image;

        public StiVariable Variable { get; private set; }
        #endregion

        #region Events
        public event EventHandler SelectedValue;

        /// <summary>
        /// The chosen item, not this control, is passed as the event sender.
        /// </summary>
        private void InvokeSelectedValue(object sender)
        {
            SelectedValue?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the current value from the drop-down creator kept in dropDownButton.Tag and raises
        /// SelectedValue only when that value is non-null.
        /// </summary>
        public void InvokeSelectedValue()
        {
            var itemInfo = (dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).GetActualValue();
            if (itemInfo != null)
            {
                InvokeSelectedValue(itemInfo);
            }
        }
        #endregion

        #region Methods
        public void FilterValues(object selectedObject)
        {
            // Unlike the constructor, this asks for items of the variable's own Type, and each
            // item is then cast to StiImageDialogInfoItem in the loop.
            var imageItems = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null) as List<StiDialogInfoItem>;

            // Deduplication is by image instance, so an item whose binding list is [1, 1] matched
            // against 1 is listed once, not twice.
            HashSet<System.Drawing.Image> uniqueImages = new HashSet<System.Drawing.Image>();
            List<StiDialogInfoValue> imageValues = new List<StiDialogInfoValue>();
            foreach (StiImageDialogInfoItem imageItem in imageItems)
            {
                foreach (object bindingValue in imageItem.ValueBinding as List<object>)
                {
                    // Each binding value is converted by ChangeTypeValueBinding before the
                    // comparison, so the match is on the converted value.
                    if (StiHelpValueBinding.ChangeTypeValueBinding(bindingValue).Equals(selectedObject) && !uniqueImages.Contains(imageItem.Key))
                    {
                        uniqueImages.Add(imageItem.Key);
                        imageValues.Add(new StiDialogInfoValue(imageItem.Key, imageItem.Value, bindingValue, Variable.DialogInfo.AllowUserValues));
                    }
                }
            }
            (dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).SetListValues(imageValues);

            // With no match the list is left empty and nothing is selected.
            if (imageValues.Count > 0)
            {
                (dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).ListBox.SelectedIndex = 0;
            }
        }

        private void CheckBoxNotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // The buttons are disabled while "not assigned" is checked, because Value ignores the
            // image in that state.
            buttonOpen.IsEnabled = checkBoxNotAssigned.IsChecked != true;
            buttonRemove.IsEnabled = checkBoxNotAssigned.IsChecked != true;
        }

        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            image = null;
            pictureBox.Source = null;
        }

        /// <summary>
        /// As an async void handler it cannot pass exceptions to its caller, so every failure goes
        /// to the exception provider instead.
        /// </summary>
        private async void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The file picker is reachable only through a classic desktop lifetime that has a
                // main window; in any other case the click does nothing.
                if (global::Avalonia.Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop &&
                    desktop.MainWindow != null)
                {
                    FilePickerOpenOptions options = new FilePickerOpenOptions
                    {
                        Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open")),
                        FileTypeFilter = new List<FilePickerFileType>
                        {
                            new FilePickerFileType(StiLocalization.Get("FileFilters", "AllImageFiles"))
                            {
                                Patterns = new[] { "*.gif", "*.png", "*.jpeg", "*.jpg", "*.bmp", "*.tiff", "*.ico", "*.emf", "*.wmf", "*.svg" },
                                MimeTypes = new[] { "image/*" }
                            }
                        }
                    };

                    var selectedFiles = await desktop.MainWindow.StorageProvider.OpenFilePickerAsync(options);
                    var file = selectedFiles.FirstOrDefault();
                    if (file != null)
                    {
                        // The same stream is read twice: first by System.Drawing, then rewound so
                        // the Avalonia Bitmap decodes from the start rather than from the end.
                        var stream = await file.OpenReadAsync();
                        image = System.Drawing.Image.FromStream(stream);
                        stream.Position = 0;
                        // This path updates the image but does not raise SelectedValue, unlike a
                        // drop-down selection.
                        pictureBox.Source = new Bitmap(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                await StiAvaloniaExceptionProvider.RunAsync(ex);
            }
        }

        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (e.NewValue is StiDialogInfoValue itemInfo)
            {
                // If the item's Key is not a System.Drawing.Image, the preview is cleared and no
                // SelectedValue event is raised.
                image = itemInfo.Key as System.Drawing.Image;
                if (image == null)
                {
                    pictureBox.Source = null;
                    return;
                }

                // The Avalonia Bitmap is built from a stream, so the System.Drawing image is first
                // written to memory as PNG and the stream is rewound.
                using var stream = new MemoryStream();
                image.ConvertAndSave(stream, ImageFormat.Png);
                stream.Position = 0;
                pictureBox.Source = new Bitmap(stream);

                InvokeSelectedValue(image);
            }
            else
            {
                // A value that is not a dialog-info item marks the variable as not assigned, but
                // only while the check box is visible, that is, when user values are allowed.
                if (checkBoxNotAssigned.IsVisible)
                {
                    checkBoxNotAssigned.IsChecked = true;
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Delegates to the main constructor with a new empty variable and report.
        /// </summary>
        public StiValueImageItemControl()
            : this(new StiVariable(), new StiReport())
        {
        }

        public StiValueImageItemControl(StiVariable variable, StiReport report)
            : base()
        {
            InitializeComponent();

            // The creator has to be set up here, before the code below reads it back from
            // dropDownButton.Tag.
            StiRequestFromUserDropDownButtonCreator.Init(dropDownButton).ItemChanged += DropDownButton_ItemChanged;

            Variable = variable;
            bool allowUserValues = variable.DialogInfo.AllowUserValues;
            // The `as` cast gives null when the report's value for this name is not an image.
            image = report[variable.Name] as System.Drawing.Image;

            ToolTip.SetTip(checkBoxNotAssigned, StiLocalization.Get("Report", "NotAssigned"));

            buttonRemove.Content = StiReportViewerImages.Actions.Remove(StiImageSize.Normal).ToImage();
            buttonOpen.Content = StiReportViewerImages.Viewer.Open().ToImage();

            var items = variable.DialogInfo.GetDialogInfoItems(typeof(System.Drawing.Image), null) as List<StiDialogInfoItem>;

            var values = new List<StiDialogInfoValue>();
            foreach (StiImageDialogInfoItem item in items)
            {
                StiDialogInfoValue itemInfo = new StiDialogInfoValue(item.Key, item.Value)
                {
                    AllowUserValues = allowUserValues,
                };

                values.Add(itemInfo);
            }
            (dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).IsImageValue = true;
            (dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).SetListValues(values);

            // A drop-down with no entries is hidden.
            if (values.Count == 0)
            {
                dropDownButton.IsVisible = false;
            }

            // Without user values, the drop-down is the only way to change the image.
            if (!allowUserValues)
            {
                buttonOpen.IsVisible = false;
                buttonRemove.IsVisible = false;
                checkBoxNotAssigned.IsVisible = false;
            }

            // Selection modes not listed here leave the control as it was after the setup above.
            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    if (image != null)
                    {
                        if (image != null)
                        {
                            using var stream = new MemoryStream();
                            image.ConvertAndSave(stream, ImageFormat.Png);
                            stream.Position = 0;
                            pictureBox.Source = new Bitmap(stream);
                        }
                    }
                    else
                    {
                        // When user values are off, the box stays unchecked, so Value returns the
                        // image field even when it is null.
                        if (checkBoxNotAssigned.IsVisible)
                        {
                            checkBoxNotAssigned.IsChecked = true;
                        }
                    }
                    break;

                case StiSelectionMode.First:
                    // Setting SelectedIndex to 0 picks the first listed image; an empty list
                    // leaves nothing selected.
                    if (values.Count > 0)
                    {
                        (dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).ListBox.SelectedIndex = 0;
                    }
                    break;

                case StiSelectionMode.Nothing:
                    if (checkBoxNotAssigned.IsVisible)
                    {
                        checkBoxNotAssigned.IsChecked = true;
                    }
                    break;
            }
        }
        #endregion
    }
}

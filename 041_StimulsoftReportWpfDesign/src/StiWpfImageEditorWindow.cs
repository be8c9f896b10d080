/*
 * Edits where a report image component gets its picture, through six tabs: an embedded image, a
 * data column, an expression, a hyperlink, a file path and a font icon. The constructor copies the
 * component's current values into the controls, restores the window's size and position, and
 * chooses which tab to open. ButtonOk_Click clears all image sources on the component and then
 * writes back only the value of the selected tab. It then refreshes the designer and the property
 * grid. The hyperlink preview loads on a thread-pool thread and sends its UI updates back through
 * the Dispatcher. The isClosed flag, set in Window_Closing, stops those updates once the window is
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.Images;

namespace Stimulsoft.Report.WpfDesign
{
	public partial class StiWpfImageEditorWindow : StiWindow
	{
		#region Fields

		/// <summary>
		/// Component being edited. It is set in the constructor and changed only in ButtonOk_Click,
		/// so cancelling leaves it untouched.
		/// </summary>
		private StiImage imageComp;

        /// <summary>
        /// Created on the first opening of the icon drop-down and null until then, which
        /// ColorBoxPositiveColor_SelectedBrushChanged checks before using it.
        /// </summary>
        private Components.ImageEditor.StiFontIconSelectionControl fontIconSelectionControl;

        /// <summary>
        /// Icon chosen in the dialog, where null means no icon. It is copied to the component on OK
        /// only when the icon tab is selected.
        /// </summary>
        private StiFontIcons? imageIcon;

        /// <summary>
        /// Icon color kept as a WPF color for the controls and converted back to a GDI color in
        /// ButtonOk_Click.
        /// </summary>
        private System.Windows.Media.Color imageIconColor;

        /// <summary>
        /// Set in Window_Closing. The background hyperlink loader and SetProgressVisible check it
        /// so they skip UI work for a window that is going away.
        /// </summary>
        private bool isClosed;

        /// <summary>
        /// Bytes fetched from the hyperlink, used only for the preview and never written to the
        /// component. It is null when fetching or decoding failed.
        /// </summary>
        private byte[] imageHyperlink;

        /// <summary>
        /// Embedded image shown on the image tab. Write it through ImageGdi so the preview and
        /// buttons stay in sync; ButtonSaveFile_Click and ButtonOk_Click read this field directly.
        /// </summary>
        private System.Drawing.Image imageGdi;

        #endregion

		#region Properties

		/// <summary>
		/// The setter keeps the preview and the Remove and Save buttons matched to whether an image
		/// exists. A null value empties the preview and disables both buttons, since there is then
		/// nothing to remove or save.
		/// </summary>
		private System.Drawing.Image ImageGdi
		{
			get
			{
				return this.imageGdi;
			}
			set
			{
				this.imageGdi = value;
				if (value != null)
				{
					this.pictureBoxImage.Source = StiWpfControlsImageHelper.GetImageSource(value) as ImageSource;
					this.buttonRemove.IsEnabled = true;
					this.buttonSaveFile.IsEnabled = true;

				}
				else
				{
					this.pictureBoxImage.Source = null;
					this.buttonRemove.IsEnabled = false;
					this.buttonSaveFile.IsEnabled = false;
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets window, label and tooltip texts from localization. Replace("&amp;", "_") turns the
		/// WinForms access-key marker into the underscore marker that WPF uses.
		/// </summary>
		private void Localize()
		{
            this.Title = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Image"));
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

			this.labelExpression.Text = Loc.GetCleaned("Report", "LabelExpression");
			this.labelHyperlink.Text = Loc.GetCleaned("PropertyMain", "Hyperlink");
			// Watermarks show the expected input form: a braced expression for the expression tab
			// and a plain path for the hyperlink tab.
			this.textBoxExpression.Watermark = "{Image.FromFile(\"c:\\folder\\image.png\")}"; 
			this.textBoxHyperlink.Watermark = "c:\\folder\\image.png";

			this.buttonOpen.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Open").Replace("&", "_"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonRemove.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Remove").Replace("&", "_"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonSaveFile.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Save"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        /// <summary>
        /// Puts action icons on the buttons and builds each of the six tab headers from a
        /// normal-size icon and a localized caption.
        /// </summary>
        private void DoScaling()
        {
			this.buttonOpen.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.OpenFile());
            this.buttonRemove.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Remove());
            this.buttonSaveFile.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.SaveFile());
            this.buttonRemoveIcon.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Remove());
            this.buttonExpression.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());
            this.buttonHyperlink.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());

			var scaleImage = StiDesignerWpfImages.Tasks.ImageImage(StiImageSize.Normal);
			this.pageImage.Header = CreateTabContent(scaleImage, StiLocalization.Get("PropertyMain", "Image"));

			scaleImage = StiDesignerWpfImages.Tasks.ImageDataColumn(StiImageSize.Normal);
			this.pageDataColumn.Header = CreateTabContent(scaleImage, StiLocalization.Get("PropertyMain", "DataColumn"));

			scaleImage = StiDesignerWpfImages.Tasks.ImageExpression(StiImageSize.Normal);
			this.pageExpression.Header = CreateTabContent(scaleImage, StiLocalization.Get("PropertyMain", "Expression"));

			scaleImage = StiDesignerWpfImages.Tasks.ImageHyperlink(StiImageSize.Normal);
			this.pageHyperlink.Header = CreateTabContent(scaleImage, StiLocalization.Get("PropertyMain", "Hyperlink"));

			scaleImage = StiDesignerWpfImages.Tasks.ImageFile(StiImageSize.Normal);
			this.pageFile.Header = CreateTabContent(scaleImage, StiLocalization.Get("PropertyMain", "File"));

			scaleImage = StiDesignerWpfImages.Tasks.ImageIcon(StiImageSize.Normal);
			this.pageIcon.Header = CreateTabContent(scaleImage, StiLocalization.Get("PropertyMain", "Icon"));
		}

		/// <summary>
		/// Builds a tab header as a horizontal icon-plus-text panel, with a 4-unit gap before the
		/// text.
		/// </summary>
		private StackPanel CreateTabContent(StiScaleImage scaleImage, string text)
		{
			var textBlock = new TextBlock();
			textBlock.Margin = new Thickness(4, 0, 0, 0);
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Text = text;

			var panel = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
			// Hit testing is off so clicks on the header content fall through to the tab item
			// itself.
			panel.IsHitTestVisible = false;
			panel.Children.Add(StiControlsWpfImages.ToImage(scaleImage));
			panel.Children.Add(textBlock);

			return panel;
		}

        /// <summary>
        /// Runs the blocking fetch on a thread-pool thread so the UI stays responsive. The task's
        /// result is that of TryLoadImageFromHyperlink.
        /// </summary>
        private Task<bool> TryLoadImageFromHyperlinkAsync(string path)
        {
            return Task.Run(() => TryLoadImageFromHyperlink(path));
        }

        /// <summary>
        /// Runs off the UI thread, so every UI change goes through the Dispatcher. It returns false
        /// for a blank or whitespace path, leaving the preview as it was, and false if the window
        /// closed during the fetch. Otherwise it returns true, including after a failed fetch,
        /// which clears the preview.
        /// </summary>
        private bool TryLoadImageFromHyperlink(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;

            try
            {
                // The progress indicator is shown before the fetch; the finally block hides it on
                // every exit path.
                SetProgressVisible(Visibility.Visible);

                this.imageHyperlink = StiHyperlinkProcessor.GetBytes(this.imageComp.Report, path, false, false);
                // The window may have closed while the fetch was running, so there is no preview
                // to update.
                if (this.isClosed)
                    return false;

                // Invoke is synchronous, so the worker waits here until the preview has been built
                // on the UI thread.
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new RoutedEventHandler((a, b) =>
                {
                    ShowHyperlinkImage();
                }), this, new RoutedEventArgs());
            }
            catch
            {
                // A failed fetch clears the stored bytes and refreshes the preview so no stale
                // picture stays visible.
                this.imageHyperlink = null;
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new RoutedEventHandler((a, b) =>
                {
                    ShowHyperlinkImage();
                }), this, new RoutedEventArgs());
            }
            finally
            {
                SetProgressVisible(Visibility.Collapsed);
            }

            return true;
        }

        /// <summary>
        /// Must run on the UI thread. It decodes imageHyperlink into a BitmapImage for the preview;
        /// null bytes clear the preview.
        /// </summary>
        private void ShowHyperlinkImage()
        {
            if (this.imageHyperlink == null)
            {
                this.imageHyperlinkPreview.Source = null;
                return;
            }

            try
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(this.imageHyperlink);
                image.EndInit();

                this.imageHyperlinkPreview.Source = image;
            }
            catch
            {
                // Bytes that can't be decoded as an image are dropped, so later code sees the same
                // null state as a failed fetch.
                this.imageHyperlink = null;
                this.imageHyperlinkPreview.Source = null;
            }
        }

        /// <summary>
        /// Marshals a visibility change of the progress indicator to its dispatcher. It does
        /// nothing once the window is closing, and it swallows any exception so showing or hiding
        /// progress never interrupts loading.
        /// </summary>
        private void SetProgressVisible(Visibility visible)
        {
            try
            {
                if (this.isClosed)
                    return;

                this.progressHyperlinkPreview.Dispatcher.Invoke(DispatcherPriority.Normal, new RoutedEventHandler((a, b) =>
                {
                    this.progressHyperlinkPreview.Visibility = visible;
                }), this, new RoutedEventArgs());
            }
            catch { }
        }

        #endregion

        #region Handlers if Events

        /// <summary>
        /// On first display, previews the hyperlink that the constructor copied from the component.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            var text = this.textBoxHyperlink.Text;
            await TryLoadImageFromHyperlinkAsync(text);
        }

        /// <summary>
        /// Escape closes the dialog as a cancel, and Handled stops further processing of the key.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// Marks the window closed before anything else so pending background loads stop touching
        /// it. It saves the window state with the same 650×400 default that the constructor uses
        /// when loading it.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.isClosed = true;
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }

        /// <summary>
        /// Clears through the property so the preview empties and the buttons disable. The
        /// component itself changes only on OK.
        /// </summary>
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ImageGdi = null;
        }

        /// <summary>
        /// Writes the current image to a file. The image is first serialized to bytes; SVG bytes
        /// are written unchanged whatever extension was chosen. Other bytes are decoded again and
        /// saved in a format picked from the extension.
        /// </summary>
        private void ButtonSaveFile_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.FileName = Loc.Get("Components", "StiImage");
			dialog.Filter = StiFileDialogHelper.GetImageFilter();
			dialog.RestoreDirectory = true;

            if (dialog.ShowDialog() == true)
            {
                try
                {
                    byte[] bytes = null;
                    using (var stream = new MemoryStream())
                    {
                        // ConvertAndSave is asked for PNG, but the resulting bytes are tested for
                        // SVG below, so they need not be PNG.
                        this.imageGdi.ConvertAndSave(stream, ImageFormat.Png);
                        bytes = stream.ToArray();
                    }

                    if (StiSvgHelper.IsSvg(bytes))
                    {
                        File.WriteAllBytes(dialog.FileName, bytes);
                    }
                    else
                    {
                        var format = ImageFormat.Png;
                        // Lower-casing makes the match case-insensitive: "photo.JPG" gives ".jpg"
                        // and Jpeg. An unlisted extension such as ".webp", or none at all, keeps
                        // the PNG default.
                        string fileExtension = System.IO.Path.GetExtension(dialog.FileName)?.ToLowerInvariant();
                        switch (fileExtension)
                        {
                            case ".bmp": format = ImageFormat.Bmp; break;
                            case ".gif": format = ImageFormat.Gif; break;
                            case ".jpeg":
                            case ".jpg": format = ImageFormat.Jpeg; break;
                            case ".tiff": format = ImageFormat.Tiff; break;
                        }

                        using (var image = StiImageConverter.BytesToImage(bytes, 200, 200, true, false))
                        {
                            // If the decode returns null, nothing is written and no error is
                            // shown.
                            image?.Save(dialog.FileName, format);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure in encoding, decoding or writing is reported to the user instead
                    // of propagating.
                    StiExceptionProvider.Show(ex);
                }
            }
        }

		/// <summary>
		/// Loads an image file into the dialog through the ImageGdi setter so the preview and
		/// buttons update. A cancelled dialog keeps the current image, and load errors are shown to
		/// the user.
		/// </summary>
		private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            try
            {
                using (var dialog = new System.Windows.Forms.OpenFileDialog())
                {
                    dialog.Filter = StiFileDialogHelper.GetImageFilter();
					dialog.RestoreDirectory = true;

                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        ImageGdi = StiImageHelper.FromFile(dialog.FileName, 100, 100);
                    }
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Commits the selected tab to the component. The reset comes first so that only the
        /// selected tab's source can remain set afterwards.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.imageComp.ResetAllImageProperties();

            #region Image
            if (this.TabControl.SelectedItem == this.pageImage)
            {
                // An empty image tab clears the stored image. Otherwise the image is stored as the
                // bytes that ConvertAndSave produces for PNG.
                if (this.imageGdi == null)
                {
                    this.imageComp.ResetImage();
                }
                else
                {
                    using (var stream = new MemoryStream())
                    {
                        this.imageGdi.ConvertAndSave(stream, ImageFormat.Png);
                        this.imageComp.PutImage(stream.ToArray());
                    }
                }
            }
            #endregion

            #region DataColumn
            else if (this.TabControl.SelectedItem == this.pageDataColumn)
            {
                // With nothing selected in the tree, DataColumn keeps the value left by the reset
                // above.
                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    // The tree's "no column" entry is the localized word "No" in brackets;
                    // choosing it stores an empty column.
                    if (Report.Wpf.StiTreeViewHelper.GetTextFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem) == "[" + StiLocalization.Get("Report", "No") + "]")
                    {
                        this.imageComp.DataColumn = string.Empty;
                    }

                    // Only nodes tagged with a data column give a path; any other selected node
                    // leaves DataColumn as reset.
                    if ((this.treeViewDataColumn.SelectedItem as StiTreeViewItem).Tag is Report.Dictionary.StiDataColumn)
                    {
                        this.imageComp.DataColumn = StiWpfDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem, true);
                    }
                }
            }
            #endregion

            #region Expression
            else if (this.TabControl.SelectedItem == this.pageExpression)
            {
                // Unpacking with true reverses the PackExpression(..., true) applied in the
                // constructor, turning the displayed text back into the stored form.
                this.imageComp.ImageData.Value = Stimulsoft.Report.Design.StiExpressionPacker.UnPackExpression(this.textBoxExpression.Text, this.imageComp.Report.Designer, true);
            }
            #endregion

            #region Hyperlink
            else if (this.TabControl.SelectedItem == this.pageHyperlink)
            {
                this.imageComp.ImageURL.Value = Stimulsoft.Report.Design.StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, this.imageComp.Report.Designer, true);
            }
            #endregion

            #region File
            else if (this.TabControl.SelectedItem == this.pageFile)
            {
                // The path is stored as typed, with no check that the file exists.
                this.imageComp.File = this.textBoxFile.Text;
            }
            #endregion

            #region Icon
            else if (this.TabControl.SelectedItem == this.pageIcon)
            {
                // A null icon is written as is, so an icon removed in the dialog is cleared on the
                // component.
                this.imageComp.Icon = this.imageIcon;
                this.imageComp.IconColor = this.imageIconColor.ToGdiColor();
            }
            #endregion

            // Refreshes the designer surface and the property grid so they show the component's
            // new image source.
            var serviceUpdateDesigners = (StiWpfDesignerControl)this.imageComp.Report.Designer.DesignerControl;
            StiWpfDesignerUpdate.Update(serviceUpdateDesigners, this.imageComp);
            StiWpfPropertiesPanelService.GetService(serviceUpdateDesigners).PropertyGrid.RefreshPropertyGrid();

            // Setting DialogResult closes the window.
            DialogResult = true;
        }

		/// <summary>
		/// Fills the file tab's path box from a file dialog. A cancelled dialog or an empty file
		/// name leaves the box unchanged.
		/// </summary>
		private void ButtonEditFilePathRun_Click(object sender, RoutedEventArgs e)
		{
			using (var dialog = new System.Windows.Forms.OpenFileDialog())
			{
				dialog.Filter = StiFileDialogHelper.GetImageFilter();
				dialog.RestoreDirectory = true;

				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(dialog.FileName))
				{
					this.textBoxFile.Text = dialog.FileName;
				}
			}
		}


		/// <summary>
		/// Double-clicking a tree node commits the dialog like OK. The null event args are harmless
		/// because ButtonOk_Click never reads them.
		/// </summary>
		private void TreeViewDataColumn_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ButtonOk_Click(sender, null);
		}

        /// <summary>
        /// Opens the expression editor on the packed text and, if the edit is accepted, unpacks the
        /// result back into the box. The box is focused with the caret at the start whether or not
        /// the edit was accepted.
        /// </summary>
        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var str = this.textBoxExpression.Text;
            str = str.PackExpression(this.imageComp.Report.Designer, false);
            if (StiWpfTextEditor.EditText(this.imageComp.Report, ref str, StiCodeEditorMode.EditorExpression))
            {
                this.textBoxExpression.Text = Stimulsoft.Report.Design.StiExpressionPacker.UnPackExpression(str, this.imageComp.Report.Designer, false);
            }
            this.textBoxExpression.Focus();
            this.textBoxExpression.Select(0, 0);
        }

        /// <summary>
        /// Like ButtonExpression_Click, and an accepted edit also reloads the hyperlink preview.
        /// Because of the await, focus returns to the box only after loading finishes.
        /// </summary>
        private async void ButtonHyperlink_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var str = this.textBoxHyperlink.Text;
            str = str.PackExpression(this.imageComp.Report.Designer, false);
            if (StiWpfTextEditor.EditText(this.imageComp.Report, ref str, StiCodeEditorMode.EditorExpression))
            {
                this.textBoxHyperlink.Text = Stimulsoft.Report.Design.StiExpressionPacker.UnPackExpression(str, this.imageComp.Report.Designer, false);
                await TryLoadImageFromHyperlinkAsync(this.textBoxHyperlink.Text);
            }
            this.textBoxHyperlink.Focus();
            this.textBoxHyperlink.Select(0, 0);
        }

        /// <summary>
        /// Copies the component's icon and color into the dialog state and the controls. The remove
        /// button is shown only when an icon is set.
        /// </summary>
        private void BuildIconControls()
        {
            this.imageIcon = this.imageComp.Icon;
            this.imageIconColor = this.imageComp.IconColor.ToWpfColor();

            this.buttonRemoveIcon.Visibility = this.imageIcon.HasValue ? Visibility.Visible : Visibility.Collapsed;

            this.colorBoxPositiveColor.SelectedColor = this.imageIconColor;
            this.labelIconSample.Foreground = new SolidColorBrush(this.imageIconColor);
            this.labelIconSample.Text = this.imageIcon.GetContent();

            this.buttonIconSample.Text = this.imageIcon.GetContent();
            this.buttonIconSample.Foreground = new SolidColorBrush(this.imageIconColor);
        }

        /// <summary>
        /// Builds the icon picker on the first opening only; later openings find DropDownContent
        /// already set and reuse the same picker. MaxHeight caps its height at 300.
        /// </summary>
        private void buttonIcon_Opened(object sender, RoutedEventArgs e)
        {
            if (this.buttonIcon.DropDownContent != null)
                return;

            this.fontIconSelectionControl = new Components.ImageEditor.StiFontIconSelectionControl(this.buttonIcon, null, this.imageIcon, this.imageIconColor, false, false);
            this.fontIconSelectionControl.MaxHeight = 300;
            this.buttonIcon.DropDownContent = fontIconSelectionControl;

            this.fontIconSelectionControl.ValueChanged += this.FontIconSelectionControl_ValueChanged;
        }

        /// <summary>
        /// Keeps the stored color, the picker (if it has been created) and both samples in step
        /// with the color box.
        /// </summary>
        private void ColorBoxPositiveColor_SelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            this.imageIconColor = this.colorBoxPositiveColor.SelectedColor;

            if (this.fontIconSelectionControl != null)
                this.fontIconSelectionControl.UpdateIconColor(this.imageIconColor);

            this.labelIconSample.Foreground = new SolidColorBrush(this.imageIconColor);
            this.buttonIconSample.Foreground = new SolidColorBrush(this.imageIconColor);
        }

        /// <summary>
        /// Takes the icon chosen in the picker, shows its glyph in the drop-down header and both
        /// samples, and makes it removable.
        /// </summary>
        private void FontIconSelectionControl_ValueChanged(object sender, System.EventArgs e)
        {
            this.imageIcon = this.fontIconSelectionControl.SelectedIcon;
            this.buttonIcon.Header = new Stimulsoft.Controls.Wpf.ControlsV3.StiGlyphTextBlock { Text = this.imageIcon.GetContent() };
            this.labelIconSample.Text = this.imageIcon.GetContent();
            this.buttonIconSample.Text = this.imageIcon.GetContent();
            this.buttonRemoveIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clears the icon in the dialog only; the component changes on OK when the icon tab is
        /// selected.
        /// </summary>
        private void ButtonRemoveIcon_Click(object sender, RoutedEventArgs e)
        {
            this.imageIcon = null;

            this.labelIconSample.Text = string.Empty;
            this.buttonIconSample.Text = string.Empty;
            this.buttonRemoveIcon.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Uses StartTab.None, so the opening tab is chosen from what the component already holds.
        /// </summary>
        public StiWpfImageEditorWindow(StiImage image)
            : this(image, StartTab.None)
		{
		}


        /// <summary>
        /// Tab to open first. ImageData maps to the expression tab and ImageURL to the hyperlink
        /// tab; None lets the constructor decide.
        /// </summary>
        public enum StartTab
        {
            None,
            Image,
            ImageData,
            ImageURL,
            DataColumn,
            File,
            Icon
        }



		/// <summary>
		/// Builds the data column tree, used once in the constructor.
		/// </summary>
		StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();

		/// <summary>
		/// Fills the controls from the component, builds the data tree, restores the window state,
		/// selects the opening tab and hides tabs turned off in the options.
		/// </summary>
		public StiWpfImageEditorWindow(StiImage image, StartTab startTab)
		{
			InitializeComponent();

			// In a visual designer, construction stops after InitializeComponent, before the
			// component or any services are touched.
			if (DesignerProperties.GetIsInDesignMode(this)) return;

            Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewDataColumn);

			HelpUrl = StiHelpProvider.Report.ImageComponent;
            Name = StiWindowHelper.GetName(this);

            DoScaling();

			this.imageComp = image;
            // Goes through the setter, so a component with no image starts with Remove and Save
            // disabled.
            this.ImageGdi = image.TakeGdiImage();
            // Expressions are shown packed and unpacked again in ButtonOk_Click.
            this.textBoxExpression.Text = image.ImageData.Value.PackExpression(image.Report.Designer, true);
			this.textBoxHyperlink.Text = image.ImageURL.Value.PackExpression(image.Report.Designer, true);
			this.textBoxFile.Text = image.File;
			
            BuildIconControls();

			Localize();

			// The tree builder is given the component's current DataColumn along with the report.
			this.dataBuilder.BuildTreeView(image.Report, this.treeViewDataColumn, image.DataColumn);

			#region Восстановим положение окна
            // Uses the same 650×400 default size that Window_Closing saves with.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 400), true);
			#endregion

			#region Поставим нужную закладку на первый план
			// Automatic choice checks, in order: embedded image, data column, expression,
			// hyperlink, file, icon; the first one set wins. Text made only of whitespace counts
			// as empty because of Trim. For example, a component with both a data column and a
			// file opens on the data column tab.
			if (startTab == StartTab.None)
			{
				if (image.ExistImage())
					this.TabControl.SelectedItem = this.pageImage;

				else if (image.DataColumn!= null && image.DataColumn.Trim().Length > 0)
				{
					this.TabControl.SelectedItem = this.pageDataColumn;
					this.treeViewDataColumn.Focus();
				}

				else if (image.ImageData != null && image.ImageData.Value.Trim().Length > 0)
				{
					this.TabControl.SelectedItem = this.pageExpression;
					this.textBoxExpression.Focus();
				}

				else if (image.ImageURL != null && image.ImageURL.Value.Trim().Length > 0)
				{
					this.TabControl.SelectedItem = this.pageHyperlink;
					this.textBoxHyperlink.Focus();
				}
                else if (image.File != null && image.File.Trim().Length > 0)
				{
					this.TabControl.SelectedItem = this.pageFile;
					this.textBoxFile.Focus();
                }
                else if (this.imageComp.Icon.HasValue)
                {
                    this.TabControl.SelectedItem = this.pageIcon;
                }
                else
				{
					// With no source set, the first tab item is selected.
					this.TabControl.SelectedIndex = 0;
				}
			}
			else
			{
				// An explicit start tab overrides the automatic choice; the text-based tabs also
				// get keyboard focus.
				if (startTab == StartTab.Image) this.TabControl.SelectedItem = pageImage;
				else if (startTab == StartTab.ImageURL)
				{
					this.TabControl.SelectedItem = pageHyperlink;
					this.textBoxHyperlink.Focus();
				}
				else if (startTab == StartTab.ImageData)
				{
					this.TabControl.SelectedItem = pageExpression;
					this.textBoxExpression.Focus();
				}
				else if (startTab == StartTab.DataColumn)
				{
					this.TabControl.SelectedItem = pageDataColumn;
					this.treeViewDataColumn.Focus();
				}
				else if (startTab == StartTab.File)
				{
					this.TabControl.SelectedItem = pageFile;
					this.textBoxFile.Focus();
				}
                else if (startTab == StartTab.Icon)
                {
                    this.TabControl.SelectedItem = pageIcon;
                }
            }
			#endregion

			#region Visibility TabPages
			// Each of these five tabs can be hidden through StiOptions. This runs after the tab
			// selection and does not change which tab is selected.
			this.pageImage.Visibility = StiOptions.Designer.Editors.ImageEditor.ShowImageTabPage ? Visibility.Visible : Visibility.Collapsed;
			this.pageDataColumn.Visibility = StiOptions.Designer.Editors.ImageEditor.ShowDataColumnTabPage ? Visibility.Visible : Visibility.Collapsed;
			this.pageExpression.Visibility = StiOptions.Designer.Editors.ImageEditor.ShowImageDataTabPage ? Visibility.Visible : Visibility.Collapsed;
			this.pageHyperlink.Visibility = StiOptions.Designer.Editors.ImageEditor.ShowImageURLTabPage ? Visibility.Visible : Visibility.Collapsed;
			this.pageFile.Visibility = StiOptions.Designer.Editors.ImageEditor.ShowFileTabPage ? Visibility.Visible : Visibility.Collapsed;
			#endregion
		}

        #endregion
    }
}

/*
 * Edits where a report image component gets its picture: embedded bytes, a data column, an
 * expression, a hyperlink, a file path or a font icon, each on its own tab. The constructor copies
 * the component's current values into the tab controls, locks designer panels and chooses the
 * starting tab. On OK the component's image properties are reset and only the selected tab's value
 * is written back. Then the designer is redrawn and setting ResDialogResult closes the window. The
 * hyperlink preview is downloaded on a background task and marshalled back through the Dispatcher,
 * with the isClosed flag set in Window_Closing guarding against updates after close.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using ObtaFen.Components.ImageEditor;
using ObtaFen.Dictionary;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Controls.Wpf;
using StiImageHelper = Stimulsoft.Report.Helpers.StiImageHelper;
using WinForms = System.Windows.Forms;

namespace ObtaFen.Components
{
    public partial class StiCloudImageEditorWindow : StiWindow
    {
        #region Enums

        /// <summary>
        /// Lets the caller force the first tab; None makes the constructor pick a tab from
        /// whichever source the component already uses. ImageData opens the expression tab and
        /// ImageURL the hyperlink tab.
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

        #endregion

        #region Fields
        /// <summary>
        /// Designer whose panels stay locked while the window is open; it is also redrawn and has
        /// its property grid refreshed on OK.
        /// </summary>
        private StiDesignerControl designerControl;

        private StiCloudDataBuilderEx dataBuilder = new StiCloudDataBuilderEx();

        /// <summary>
        /// Component being edited; read in the constructor and written only in ButtonOk_Click.
        /// </summary>
        private StiImage imageComp;
        private StiFontIconSelectionControl fontIconSelectionControl;

        /// <summary>
        /// Icon chosen in the dialog, with null meaning no icon; it reaches the component only when
        /// OK is pressed on the icon tab.
        /// </summary>
        private StiFontIcons? imageIcon;
        private Color imageIconColor;

        /// <summary>
        /// Set first thing in Window_Closing so the background hyperlink load stops touching the
        /// window once it is closing.
        /// </summary>
        private bool isClosed = false;
        /// <summary>
        /// Bytes fetched for the hyperlink preview only; nothing here copies them into the
        /// component.
        /// </summary>
        private byte[] imageHyperlink;

        /// <summary>
        /// Token returned by Lock in the constructor and handed back to Unlock when the window
        /// closes.
        /// </summary>
        private StiPanelsState windowState;

        private byte[] imageBytes;
        /// <summary>
        /// The setter keeps the preview and the Remove and Save buttons in step with the bytes, so
        /// assign through this property rather than the field or the UI goes stale.
        /// </summary>
        private byte[] ImageBytes
        {
            get
            {
                return imageBytes;
            }
            set
            {
                imageBytes = value;
                if (value != null)
                {
                    pictureBoxImage.Source = StiWpfImageHelper.GetImageSource(value);
                    buttonRemove.IsEnabled = true;
                    buttonSaveFile.IsEnabled = true;
                }
                else
                {
                    pictureBoxImage.Source = null;
                    buttonRemove.IsEnabled = false;
                    buttonSaveFile.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Setting this also closes the window, so ButtonOk_Click ends the dialog by assigning
        /// true. Cancel and Escape close without setting it, leaving false.
        /// </summary>
        public bool ResDialogResult
        {
            get
            {
                return this.resDialogResult;
            }
            set
            {
                this.resDialogResult = value;
                this.Close();
            }
        }
        private bool resDialogResult = false;

        #endregion

        #region Methods
        /// <summary>
        /// Replace("&amp;", "_") turns the ampersand access-key marker into the underscore that WPF
        /// content uses, and colons are stripped from label texts.
        /// </summary>
        private void Localize()
        {
            this.Title = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Image"));
            this.textBoxFile.Watermark = "c:\\folder\\image.png";
            this.labelFilePath.Text = StiLocalization.Get("Cloud", "labelFileName").Replace(":", "");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.labelExpression.Text = Loc.GetCleaned("Report", "LabelExpression").Replace(":", "");
            this.labelHyperlink.Text = Loc.GetCleaned("PropertyMain", "Hyperlink").Replace(":", "");
            this.textBoxExpression.Watermark = "{Image.FromFile(\"c:\\folder\\image.png\")}";
            this.textBoxHyperlink.Watermark = "c:\\folder\\image.png";

            this.buttonOpen.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Open").Replace("&", "_"), PlacementMode.Bottom);
            this.buttonRemove.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Remove").Replace("&", "_"), PlacementMode.Bottom);
            this.buttonSaveFile.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Save"), PlacementMode.Bottom);
        }

        /// <summary>
        /// Assigns button icons and builds each tab header from an icon plus a localized caption.
        /// On Windows 11 the preview border rectangles get the scaled stroke thickness.
        /// </summary>
        private void DoScale()
        {
            this.colorBoxPositiveColor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Editor.Fill());
            this.buttonOpen.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Open());
            this.buttonRemove.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
            this.buttonSaveFile.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Save());
            this.buttonEditFilePathRun.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Open());
            this.buttonRemoveIcon.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
            this.buttonExpression.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Edit());
            this.buttonHyperlink.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Edit());

            this.pageImage.Header = this.CreateTabContent(StiDesignerWpfImages.Tasks.ImageImage(), StiLocalization.Get("PropertyMain", "Image"));
            this.pageDataColumn.Header = this.CreateTabContent(StiDesignerWpfImages.Tasks.ImageDataColumn(), StiLocalization.Get("PropertyMain", "DataColumn"));
            this.pageExpression.Header = this.CreateTabContent(StiDesignerWpfImages.Tasks.ImageExpression(), StiLocalization.Get("PropertyMain", "Expression"));
            this.pageHyperlink.Header = this.CreateTabContent(StiDesignerWpfImages.Tasks.ImageHyperlink(), StiLocalization.Get("PropertyMain", "Hyperlink"));
            this.pageFile.Header = this.CreateTabContent(StiDesignerWpfImages.Tasks.ImageFile(), StiLocalization.Get("PropertyMain", "File"));
            this.pageIcon.Header = this.CreateTabContent(StiDesignerWpfImages.Tasks.ImageIcon(), StiLocalization.Get("PropertyMain", "Icon"));

            if (StiOSVersion.IsWindows11())
            {
                this.rectImage.StrokeThickness = StiScale.ScaleThickness;
                this.rectHyperlinkPreview.StrokeThickness = StiScale.ScaleThickness;
                this.rectFileExample.StrokeThickness = StiScale.ScaleThickness;
                this.rectIconSample.StrokeThickness = StiScale.ScaleThickness;
            }
        }

        /// <summary>
        /// Stacks the icon above a centered, wrapping caption. Hit testing is off so clicks fall
        /// through to the tab item itself.
        /// </summary>
        private StackPanel CreateTabContent(StiScaleImage scaleImage, string text)
        {
            var image = StiDesignerWpfImages.ToDesignerImage(scaleImage);
            image.Margin = new Thickness(0, 4, 0, 4);
            var label = new TextBlock()
            {
                TextWrapping = TextWrapping.WrapWithOverflow,
                Margin = new Thickness(2, 0, 2, 2),
                TextAlignment = TextAlignment.Center,
                Text = text
            };
            var stackPanel = new StackPanel()
            {
                IsHitTestVisible = false
            };
            stackPanel.Children.Add(image);
            stackPanel.Children.Add(label);

            return stackPanel;
        }

        /// <summary>
        /// Shows the file named in the text box. File.ReadAllBytes reads the whole file into
        /// memory, so the bitmap is decoded from a memory stream rather than from an open file. An
        /// empty path, a missing file or any read or decode error ends at the line that clears the
        /// preview.
        /// </summary>
        private void UpdateFileExample()
        {
            try
            {
                if (this.textBoxFile.Text.Length > 0 && File.Exists(this.textBoxFile.Text))
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(File.ReadAllBytes(this.textBoxFile.Text));
                    image.EndInit();

                    this.imageFileExample.Source = image;
                    return;
                }
            }
            catch
            {
            }

            this.imageFileExample.Source = null;
        }

        /// <summary>
        /// Runs the blocking download on the thread pool so the UI thread stays responsive; callers
        /// await it from async void handlers.
        /// </summary>
        private Task TryLoadImageFromHyperlinkAsync(string path)
        {
            return Task.Run(() => this.TryLoadImageFromHyperlink(path));
        }

        /// <summary>
        /// Runs off the UI thread, so every UI change goes through Dispatcher.Invoke. It returns
        /// false for a blank path or when the window closed during the download, and true
        /// otherwise, even when the download failed. A failure clears the bytes and the preview,
        /// and finally always hides the progress indicator.
        /// </summary>
        private bool TryLoadImageFromHyperlink(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return false;

            try
            {
                this.SetProgressVisible(Visibility.Visible);

                // Blocking fetch of the hyperlink's bytes, resolved against the component's
                // report.
                this.imageHyperlink = StiHyperlinkProcessor.GetBytes(this.imageComp.Report, path, false, false);

                // The window may have closed while the download ran; returning here skips the
                // Invoke onto a closed window.
                if (this.isClosed) return false;

                this.Dispatcher.Invoke(DispatcherPriority.Normal, new RoutedEventHandler((a, b) =>
                {
                    this.ShowHyperlinkImage();
                }), this, new RoutedEventArgs());
            }
            catch
            {
                this.imageHyperlink = null;
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new RoutedEventHandler((a, b) =>
                {
                    this.ShowHyperlinkImage();
                }), this, new RoutedEventArgs());
            }
            finally
            {
                this.SetProgressVisible(Visibility.Collapsed);
            }
            return true;
        }

        /// <summary>
        /// Runs on the UI thread. A null array clears the preview, and a decode failure clears both
        /// the bytes and the preview so that undecodable data is not kept.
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
                this.imageHyperlink = null;
                this.imageHyperlinkPreview.Source = null;
            }
        }

        /// <summary>
        /// Callable from any thread: the change is marshalled through the indicator's Dispatcher,
        /// skipped once the window is closed, and any exception is swallowed.
        /// </summary>
        private void SetProgressVisible(Visibility visible)
        {
            try
            {
                if (this.isClosed) return;

                this.progressHyperlinkPreview.Dispatcher.Invoke(DispatcherPriority.Normal, new RoutedEventHandler((a, b) =>
                {
                    this.progressHyperlinkPreview.Visibility = visible;
                }), this, new RoutedEventArgs());
            }
            catch
            {
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Unsubscribes itself so it runs only on the first load, then starts the preview for the
        /// hyperlink text set in the constructor.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            await this.TryLoadImageFromHyperlinkAsync(this.textBoxHyperlink.Text);
        }

        /// <summary>
        /// Escape closes without setting ResDialogResult, which counts as Cancel.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// isClosed is set before anything else so background work sees it. Unlock releases the
        /// panels locked in the constructor, and the window state is saved with 650 by 400 as the
        /// default size.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            this.isClosed = true;

            this.designerControl.Unlock(this.windowState);

            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }

        /// <summary>
        /// Clearing through the property empties the preview and disables Remove and Save.
        /// </summary>
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.ImageBytes = null;
        }

        /// <summary>
        /// Saves the embedded bytes under a name the user picks. Errors during the write are shown
        /// rather than thrown.
        /// </summary>
        private void ButtonSaveFile_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var saveDialog = new Microsoft.Win32.SaveFileDialog();
            saveDialog.FileName = Loc.Get("Components", "StiImage");
            saveDialog.Filter = StiFileDialogHelper.GetImageFilter();
            saveDialog.RestoreDirectory = true;

            if (saveDialog.ShowDialog() == true)
            {
                try
                {
                    // SVG bytes are written unchanged, so the extension-based conversion below
                    // applies only to raster images.
                    if (StiSvgHelper.IsSvg(this.ImageBytes))
                    {
                        File.WriteAllBytes(saveDialog.FileName, this.ImageBytes);
                        return;
                    }

                    // PNG is the default. For example "photo.JPG" lowercases to ".jpg" and saves
                    // as Jpeg, while ".png" or an unlisted extension such as ".webp" stays Png.
                    var imageFormat = ImageFormat.Png;
                    var ext = Path.GetExtension(saveDialog.FileName)?.ToLowerInvariant();
                    switch (ext)
                    {
                        case ".bmp": imageFormat = ImageFormat.Bmp; break;
                        case ".gif": imageFormat = ImageFormat.Gif; break;
                        case ".jpeg":
                        case ".jpg": imageFormat = ImageFormat.Jpeg; break;
                        case ".tiff": imageFormat = ImageFormat.Tiff; break;
                    }

                    // If the conversion returns null, nothing is written.
                    using (var image = StiImageConverter.BytesToImage(this.ImageBytes, 200, 200, true, false))
                        image?.Save(saveDialog.FileName, imageFormat);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }
        }

        /// <summary>
        /// Loads the chosen file's bytes through the ImageBytes setter, which refreshes the preview
        /// and buttons; errors are shown to the user.
        /// </summary>
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            try
            {
                using (var openDialog = new WinForms.OpenFileDialog())
                {
                    openDialog.Filter = StiFileDialogHelper.GetImageFilter();
                    openDialog.RestoreDirectory = true;

                    if (openDialog.ShowDialog() == WinForms.DialogResult.OK)
                        this.ImageBytes = StiImageHelper.BytesFromFile(openDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Resets the component's image properties first, then writes only the selected tab's
        /// value, so values typed on other tabs are discarded. After the write, the designer is
        /// redrawn and the property grid refreshed, and setting ResDialogResult closes the window.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.imageComp.ResetAllImageProperties();

            if (this.pageImage.IsSelected)
            {
                this.imageComp.PutImage(this.ImageBytes);
            }
            else if (this.pageDataColumn.IsSelected)
            {
                // With no selection, or a node that is neither the "[No]" entry nor a column, the
                // data column is left as the reset put it.
                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    if (this.treeViewDataColumn.SelectedItem is StiTreeViewItem node)
                    {
                        // The "[No]" entry is recognised by comparing its text with the localized
                        // label in brackets, and it maps to an empty column.
                        if (StiTreeViewHelper.GetTextFromNode(node) == ("[" + StiLocalization.Get("Report", "No") + "]")) this.imageComp.DataColumn = string.Empty;
                    }

                    var tag = this.treeViewDataColumn.SelectedItem is StiTreeViewItem tagNode ? tagNode.Tag : null;
                    // Only nodes tagged with a StiDataColumn yield a column path; other nodes such
                    // as data sources add nothing.
                    if (tag is StiDataColumn) this.imageComp.DataColumn =
                        StiCloudDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem, true);
                }
            }
            else if (this.pageExpression.IsSelected)
            {
                // The text box holds the packed form built in the constructor; unpacking converts
                // it back before it is stored.
                this.imageComp.ImageData.Value = StiExpressionPacker.UnPackExpression(this.textBoxExpression.Text, this.imageComp.Report.Designer, true);
            }
            else if (this.pageHyperlink.IsSelected)
            {
                this.imageComp.ImageURL.Value = StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, this.imageComp.Report.Designer, true);
            }
            else if (this.pageFile.IsSelected)
            {
                this.imageComp.File = this.textBoxFile.Text;
            }
            else if (this.pageIcon.IsSelected)
            {
                this.imageComp.Icon = this.imageIcon;
                // The WPF color picked in the dialog is converted to a GDI color for the
                // component.
                this.imageComp.IconColor = this.imageIconColor.ToGdiColor();
            }

            this.designerControl.SimpleRedraw();
            this.designerControl.PropertiesPanelService.propertyGridShell.RefreshPropertyGrid();

            this.ResDialogResult = true;
        }

        /// <summary>
        /// Puts the chosen path in the text box and refreshes the preview at once, since LostFocus
        /// would not fire for this change.
        /// </summary>
        private void ButtonEditFilePathRun_Click(object sender, RoutedEventArgs e)
        {
            using (var openDialog = new WinForms.OpenFileDialog())
            {
                openDialog.Filter = StiFileDialogHelper.GetImageFilter();
                openDialog.RestoreDirectory = true;

                if (openDialog.ShowDialog() == WinForms.DialogResult.OK &&
                    !string.IsNullOrEmpty(openDialog.FileName))
                {
                    this.textBoxFile.Text = openDialog.FileName;
                    this.UpdateFileExample();
                }
            }
        }

        /// <summary>
        /// Typing alone does not refresh the file preview; it updates when the box loses focus.
        /// </summary>
        private void TextBoxFile_LostFocus(object sender, RoutedEventArgs e)
        {
            this.UpdateFileExample();
        }

        /// <summary>
        /// A double-click on a tree node accepts the dialog exactly as OK does, applying whichever
        /// tab is selected.
        /// </summary>
        private void TreeViewDataColumn_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.ButtonOk_Click(sender, e);
        }

        /// <summary>
        /// The external editor returns asynchronously, so its result is applied in
        /// OnEditorExpressionClosed rather than here.
        /// </summary>
        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.designerControl.Report, this.textBoxExpression.Text,
                StiCodeEditorMode.EditorExpression, null, this.OnEditorExpressionClosed, null, null);
        }

        /// <summary>
        /// Copies the edited text back only when the editor was accepted, puts the caret at the
        /// start and re-activates this window in either case.
        /// </summary>
        private void OnEditorExpressionClosed(object sender, EventArgs e)
        {
            var editor = (StiCloudTextEditorWindow)sender;
            if (editor.ResDialogResult)
            {                
                this.textBoxExpression.Text = editor.TextValue;
                this.textBoxExpression.Focus();
                this.textBoxExpression.Select(0, 0);
            }
            this.Activate();
        }

        private void ButtonHyperlink_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.designerControl.Report, this.textBoxHyperlink.Text,
                StiCodeEditorMode.EditorExpression, null, this.OnEditorHyperlinkClosed, null, null);
        }

        /// <summary>
        /// Same as OnEditorExpressionClosed, and it also reloads the preview for the new hyperlink
        /// text.
        /// </summary>
        private async void OnEditorHyperlinkClosed(object sender, EventArgs e)
        {
            var editor = (StiCloudTextEditorWindow)sender;
            if (editor.ResDialogResult)
            {
                this.textBoxHyperlink.Text = editor.TextValue;
                this.textBoxHyperlink.Focus();
                this.textBoxHyperlink.Select(0, 0);

                await this.TryLoadImageFromHyperlinkAsync(this.textBoxHyperlink.Text);
            }
            this.Activate();
        }
        
        /// <summary>
        /// Copies the component's icon and color into the working fields and the sample controls;
        /// the Remove button is shown only when an icon is set.
        /// </summary>
        private void BuildIconControls()
        {
            this.imageIcon = this.imageComp.Icon;
            this.imageIconColor = this.imageComp.IconColor.ToWpfColor();

            this.buttonRemoveIcon.Visibility = this.imageIcon.HasValue.ToVisibility();

            this.colorBoxPositiveColor.SelectedColor = this.imageIconColor;

            this.labelIconSample.Foreground = new SolidColorBrush(this.imageIconColor);
            this.labelIconSample.Text = StiFontIconsHelper.GetContent(this.imageIcon);
            this.buttonIconSample.Text = StiFontIconsHelper.GetContent(this.imageIcon);
            this.buttonIconSample.Foreground = new SolidColorBrush(this.imageIconColor);
        }

        /// <summary>
        /// Builds the icon picker lazily on the first popup open. The DropDownContent check stops
        /// later opens from creating another control and adding another ValueChanged subscription.
        /// </summary>
        private void ButtonIcon_PopupOpened(object sender, EventArgs e)
        {
            if (this.buttonIcon.DropDownContent != null)
                return;

            this.fontIconSelectionControl = new StiFontIconSelectionControl(this.buttonIcon.GetPopup(), this.imageIcon, this.imageIconColor, false, false)
            {
                MaxHeight = 350
            };
            this.buttonIcon.DropDownContent = this.fontIconSelectionControl;
            this.fontIconSelectionControl.ValueChanged += this.FontIconSelectionControl_ValueChanged;
        }

        /// <summary>
        /// The picker may not exist yet if the popup was never opened, hence the null-conditional
        /// call.
        /// </summary>
        private void ColorBoxPositiveColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            this.imageIconColor = this.colorBoxPositiveColor.SelectedColor;

            this.fontIconSelectionControl?.UpdateIconColor(this.imageIconColor);

            this.labelIconSample.Foreground = new SolidColorBrush(this.imageIconColor);
            this.buttonIconSample.Foreground = new SolidColorBrush(this.imageIconColor);
        }

        /// <summary>
        /// Any selection makes an icon present, so the Remove button is shown.
        /// </summary>
        private void FontIconSelectionControl_ValueChanged(object sender, EventArgs e)
        {
            this.imageIcon = this.fontIconSelectionControl.SelectedIcon;
            this.labelIconSample.Text = StiFontIconsHelper.GetContent(this.imageIcon);
            this.buttonIconSample.Text = StiFontIconsHelper.GetContent(this.imageIcon);

            this.buttonRemoveIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clears the working icon only; the component loses its icon only if OK is then pressed on
        /// the icon tab.
        /// </summary>
        private void ButtonRemoveIcon_Click(object sender, RoutedEventArgs e)
        {
            this.imageIcon = null;

            this.labelIconSample.Text = string.Empty;
            this.buttonIconSample.Text = string.Empty;

            this.buttonRemoveIcon.Visibility = Visibility.Collapsed;
        }
        #endregion               

        /// <summary>
        /// Design-time instances stop after InitializeComponent. Otherwise the scaled visuals are
        /// built before the component's values are loaded into the tabs.
        /// </summary>
        public StiCloudImageEditorWindow(StiDesignerControl designerControl, StiImage image, StartTab startTab = StartTab.None)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewDataColumn);

            this.HelpUrl = "user-manual/report_internals_graphic_information_output_resources_of_images.htm";
            this.Name = StiWindowHelper.GetName(this);

            this.DoScale();

            this.designerControl = designerControl;
            this.imageComp = image;
            // Assigned through the property so that the preview and the Remove and Save buttons
            // match the component's embedded image.
            this.ImageBytes = image.ImageBytes;

            // Expressions are shown in packed form and unpacked again in ButtonOk_Click.
            this.textBoxExpression.Text = StiExpressionPacker.PackExpression(image.ImageData.Value, image.Report.Designer, true);
            this.textBoxHyperlink.Text = StiExpressionPacker.PackExpression(image.ImageURL.Value, image.Report.Designer, true);
            this.textBoxFile.Text = image.File;

            // Locks the designer panels while the dialog is open; the matching Unlock is in
            // Window_Closing.
            this.windowState = this.designerControl.Lock(false, false, StiLockPanelsState.Dictionary, StiLockSelectedPanel.None);
            this.UpdateFileExample();
            this.BuildIconControls();

            this.Localize();
            this.dataBuilder.BuildTreeView(image.Report, this.treeViewDataColumn, image.DataColumn);
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 400), true);

            
            // With no forced tab, the first source found wins, in this order: embedded image, data
            // column, expression, hyperlink, file, icon, else the first tab. For example, a
            // component with both a data column and a file opens on the data column tab.
            if (startTab == StartTab.None)
            {
                if (image.ExistImage())
                {
                    this.TabControl.SelectedItem = this.pageImage;
                }
                else if (image.DataColumn != null && image.DataColumn.Trim().Length > 0)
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
                    this.TabControl.SelectedIndex = 0;
                }
            }
            else if (startTab == StartTab.Image)
            {
                this.TabControl.SelectedItem = this.pageImage;
            }
            else if (startTab == StartTab.ImageURL)
            {
                this.TabControl.SelectedItem = this.pageHyperlink;
                this.textBoxHyperlink.Focus();
            }
            else if (startTab == StartTab.ImageData)
            {
                this.TabControl.SelectedItem = this.pageExpression;
                this.textBoxExpression.Focus();
            }
            else if (startTab == StartTab.DataColumn)
            {
                this.TabControl.SelectedItem = this.pageDataColumn;
                this.treeViewDataColumn.Focus();
            }
            else if (startTab == StartTab.File)
            {
                this.TabControl.SelectedItem = this.pageFile;
                this.textBoxFile.Focus();
            }
            else if (startTab == StartTab.Icon)
            {
                this.TabControl.SelectedItem = this.pageIcon;
            }

            // Tab visibility options are applied after the selection above. The icon tab has no
            // option here and is always left visible.
            this.pageImage.Visibility = StiOptions.Designer.Editors.ImageEditor.ShowImageTabPage ? Visibility.Visible : Visibility.Collapsed;
            this.pageDataColumn.Visibility = StiOptions.Designer.Editors.ImageEditor.ShowDataColumnTabPage ? Visibility.Visible : Visibility.Collapsed;
            this.pageExpression.Visibility = StiOptions.Designer.Editors.ImageEditor.ShowImageDataTabPage ? Visibility.Visible : Visibility.Collapsed;
            this.pageHyperlink.Visibility = StiOptions.Designer.Editors.ImageEditor.ShowImageURLTabPage ? Visibility.Visible : Visibility.Collapsed;
            this.pageFile.Visibility = StiOptions.Designer.Editors.ImageEditor.ShowFileTabPage ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}

/*
 * Lets the user pick, preview, edit, export and name a single report resource in a modal window.
 * The bytes sit in ResourceBuffer beside ResourceType. SetContent and ClearContent replace them,
 * drop the cached decoded text and can call RefreshInfo, which sets which buttons are enabled and
 * which preview panels are visible. The constructor stores the incoming content without
 * refreshing; RefreshInfo first runs from the Loaded handler, once the panel ActualWidth and
 * ActualHeight used by the previews have values. The window closes with a true DialogResult from
 * OK, after the name checks, or from Save Copy, which also sets CopyModeActivated.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using ObtaFen.Editors;
using ObtaFen.Images;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Images;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Drawing = System.Drawing;
using Image = System.Windows.Controls.Image;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace ObtaFen.Dictionary
{
    [System.Security.SecuritySafeCritical]
    public partial class StiCloudResourceEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Supplies the root window that owns the text and rich-text editor dialogs.
        /// </summary>
        private StiDesignerControl designerControl;

        /// <summary>
        /// True when an existing resource is edited: Save and Save Copy are shown, and the
        /// duplicate-name check is skipped while the name is unchanged.
        /// </summary>
        private bool isEditMode;
        /// <summary>
        /// Name last written to both the name and alias boxes by SetBaseName; UpdateNameAndAlias
        /// overwrites the boxes only while both still hold this value.
        /// </summary>
        private string baseName;
        /// <summary>
        /// Name box text captured when the window loaded, compared in buttonOk_Click.
        /// </summary>
        private string originalName;

        /// <summary>
        /// Report that owns the resource; used for name checks, name creation and as context for
        /// the editors.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Name box text captured on focus, so the LostFocus handler can tell whether the alias was
        /// still equal to the name.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Decoded text of ResourceBuffer, filled lazily by GetContentText and reset by every
        /// content change.
        /// </summary>
        private string cachedContentText;
        #endregion

        #region Properties
        private bool IsImageType
        {
            get
            {
                return ResourceType == StiResourceType.Image;
            }
        }

        private bool IsMapType
        {
            get
            {
                return ResourceType == StiResourceType.Map;
            }
        }

        /// <summary>
        /// Types edited as plain text. Json, Csv and Xml are also data types, so they can be both
        /// edited and viewed.
        /// </summary>
        private bool IsTextType
        {
            get
            {
                return
                    ResourceType == StiResourceType.Txt ||
                    ResourceType == StiResourceType.Json ||
                    ResourceType == StiResourceType.Csv ||
                    ResourceType == StiResourceType.Xml ||
                    ResourceType == StiResourceType.Xsd;
            }
        }

        private bool IsRtfType
        {
            get
            {
                return ResourceType == StiResourceType.Rtf;
            }
        }

        /// <summary>
        /// Types handed to StiResourceArrayToDataSet for the View button; Dbf and Excel are data
        /// but not text, so they can be viewed but not edited.
        /// </summary>
        private bool IsDataType
        {
            get
            {
                return
                    ResourceType == StiResourceType.Json ||
                    ResourceType == StiResourceType.Csv ||
                    ResourceType == StiResourceType.Xml ||
                    ResourceType == StiResourceType.Dbf ||
                    ResourceType == StiResourceType.Excel;
            }
        }

        /// <summary>
        /// Font types, previewed by ShowFont.
        /// </summary>
        private bool IsFontType
        {
            get
            {
                return
                    ResourceType == StiResourceType.FontWoff ||
                    ResourceType == StiResourceType.FontTtf ||
                    ResourceType == StiResourceType.FontOtf;
            }
        }

        /// <summary>
        /// Snapshots are loaded with LoadDocument and templates with Load wherever this is used.
        /// </summary>
        private bool IsReportType
        {
            get
            {
                return
                    ResourceType == StiResourceType.Report ||
                    ResourceType == StiResourceType.ReportSnapshot;
            }
        }

        /// <summary>
        /// Set only by buttonSaveCopy_Click before it closes with a true result, so a caller can
        /// tell Save Copy apart from OK.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        public StiResourceType ResourceType { get; private set; }

        private byte[] resourceBuffer = null;
        /// <summary>
        /// The setter also enables Save only when content exists; assigning null disables it.
        /// </summary>
        public byte[] ResourceBuffer
        {
            get
            {
                return this.resourceBuffer;
            }
            private set
            {
                this.resourceBuffer = value;
                this.buttonSave.IsEnabled = (value != null);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Strips the colon from the label strings and the '&amp;' marker from the button captions
        /// before showing them.
        /// </summary>
        public void Localize()
        {
            this.labelName.Text = StiLocalization.Get("Report", "LabelName")
                .Replace(":", "");

            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias")
                .Replace(":", "");

            this.textBlockDropFileHere.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropFileHere");
            this.checkBoxAvailableInTheViewer.Content = StiLocalization.Get("PropertyMain", "AvailableInTheViewer");
            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

            this.buttonOpen.ToolTip = StiLocalization.Get("Buttons", "Open");
            this.buttonSave.ToolTip = StiLocalization.Get("Buttons", "Save");
            this.buttonRemove.ToolTip = StiLocalization.Get("Buttons", "Remove");
            this.buttonView.ToolTip = StiLocalization.Get("Cloud", "ButtonView");
            this.buttonEdit.ToolTip = StiLocalization.Get("QueryBuilder", "Edit");
        }

        /// <summary>
        /// Puts the toolbar icons on the Open, Save, Remove, View and Edit buttons.
        /// </summary>
        private void DoScale()
        {
            this.buttonOpen.Content = StiDesignerWpfImages.Actions.Open().ToDesignerImage();
            this.buttonSave.Content = StiDesignerWpfImages.Actions.Save().ToDesignerImage();
            this.buttonRemove.Content = StiReportWpfImages.Editor.Delete().ToReportWpfImage();
            this.buttonView.Content = StiDesignerWpfImages.Actions.View().ToDesignerImage();
            this.buttonEdit.Content = StiDesignerWpfImages.Actions.Edit().ToDesignerImage();
        }

        /// <summary>
        /// Shows the text editor modally. The text is overwritten with the editor's TextValue even
        /// when the dialog is cancelled, so callers must check the returned bool, as
        /// buttonEdit_Click does.
        /// </summary>
        private bool EditText(ref string text)
        {
            var dlg = new StiCloudTextEditorWindow(this.designerControl, this.report, text, StiCodeEditorMode.EditorText)
            {
                Owner = this.designerControl.Parameters.GetRootWindow()
            };

            var result = dlg.ShowDialog().GetValueOrDefault();

            text = dlg.TextValue;

            return result;
        }

        /// <summary>
        /// Same contract as EditText, using the rich-text editor for RTF content.
        /// </summary>
        private bool EditRichText(ref string text)
        {
            var dlg = new StiWpfRichTextEditorWindow(this.report, text, false)
            {
                Owner = this.designerControl.Parameters.GetRootWindow()
            };

            var result = dlg.ShowDialog().GetValueOrDefault();

            text = dlg.TextValue;

            return result;
        }

        /// <summary>
        /// Draws the font's family name in 32 pt into a bitmap sized to panelFont, 8 px shorter,
        /// and shows it in imageFont. The bytes are copied into unmanaged memory because
        /// PrivateFontCollection.AddMemoryFont takes a pointer. Any exception, such as unreadable
        /// font data, is swallowed and leaves imageFont as it was.
        /// </summary>
        public void ShowFont()
        {
            if (!IsFontType ||
                this.ResourceBuffer == null) return;

            using (var privateFontCollection = new Drawing.Text.PrivateFontCollection())
            {
                try
                {
                    var ptrFont = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(this.ResourceBuffer.Length);
                    System.Runtime.InteropServices.Marshal.Copy(this.ResourceBuffer, 0, ptrFont, this.ResourceBuffer.Length);
                    privateFontCollection.AddMemoryFont(ptrFont, this.ResourceBuffer.Length);

                    // The first family loaded from the buffer is the one previewed and named.
                    using (var drawFont = new Drawing.Font(privateFontCollection.Families[0], 32, Drawing.FontStyle.Regular))
                    using (var bitmap = new Drawing.Bitmap((int)this.panelFont.ActualWidth, (int)this.panelFont.ActualHeight - 8))
                    using (var graphics = Drawing.Graphics.FromImage(bitmap))
                    {
                        graphics.DrawString(
                            privateFontCollection.Families[0].Name,
                            drawFont,
                            Drawing.Brushes.DimGray,
                            new Drawing.Rectangle(0, 0, (int)this.panelFont.ActualWidth, (int)this.panelFont.ActualHeight - 8));

                        // GDI bitmaps are handed to WPF through an HBITMAP handle turned into a
                        // BitmapSource.
                        var hBitmap = bitmap.GetHbitmap();
                        var sizeOptions = System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions();

                        this.imageFont.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                            hBitmap,
                            IntPtr.Zero,
                            Int32Rect.Empty,
                            sizeOptions);

                        this.imageFont.InvalidateMeasure();
                        this.imageFont.InvalidateVisual();
                    }

                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(ptrFont);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Loads a separate report from the buffer and shows a thumbnail of its first page. A
        /// snapshot uses its first rendered page; a template uses its first designed page. Any
        /// failure, including a report with no pages, is swallowed and leaves the preview
        /// unchanged.
        /// </summary>
        private void ShowThumbnailReport()
        {
            if (this.ResourceBuffer == null) return;

            try
            {
                StiReport report = new StiReport();
                StiPage page;

                if (this.ResourceType == StiResourceType.ReportSnapshot)
                {
                    report.LoadDocument(this.ResourceBuffer);
                    page = report.RenderedPages[0];
                }
                else
                {
                    report.Load(this.ResourceBuffer);
                    page = report.Pages[0];
                }

                // Thumbnail height matches the panel less the same 8 px margin used by the other
                // previews.
                using (var bmp = page.GetThumbnail((int)this.panelReport.ActualWidth, (int)this.panelReport.ActualHeight - 8))
                {
                    this.imageReport.Source = bmp.GetImageSource();
                    this.imageReport.Height = this.panelReport.ActualHeight - 8;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tries the bytes as an ordinary image first. If that throws, they are retried as a
        /// Windows icon, and if that also fails the preview is left unchanged.
        /// </summary>
        private void ShowImage()
        {
            if (this.ResourceBuffer == null) return;

            var converted = false;
            try
            {
                this.imageImage.Source = GetContentImage().GetImageSource();
                this.imageImage.Height = this.panelImage.ActualHeight - 8;
            }
            catch
            {
                converted = true;
            }

            // In the icon fallback the image height follows the icon's own height instead of the
            // panel's.
            if (converted)
            {
                try
                {
                    using (var stream = new MemoryStream(this.ResourceBuffer))
                    {
                        var icon = new Drawing.Icon(stream);
                        this.imageImage.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                            icon.Handle,
                            new Int32Rect(0, 0, icon.Width, icon.Height),
                            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

                        this.imageImage.Height = icon.Height;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns null when there is no content, the type is not a data type or parsing throws;
        /// buttonView_Click passes the result straight to the data viewer.
        /// </summary>
        public DataSet GetContentDataSet()
        {
            if (this.ResourceBuffer == null || !IsDataType) return null;

            try
            {
                return StiResourceArrayToDataSet.Get(this.ResourceType, this.ResourceBuffer);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// The stream is left open because a GDI+ image read with Image.FromStream needs its stream
        /// for its whole lifetime.
        /// </summary>
        public Drawing.Image GetContentImage()
        {
            if (this.ResourceBuffer == null || this.ResourceType != StiResourceType.Image) return null;

            try
            {
                var stream = new MemoryStream(this.ResourceBuffer);
                return Drawing.Image.FromStream(stream);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Decodes the buffer once and caches it; later calls return the cached string until
        /// SetContent or ClearContent resets it. Returns null for types outside text, RTF and map.
        /// </summary>
        public string GetContentText()
        {
            if (this.ResourceBuffer == null || (!IsTextType && !IsRtfType && !IsMapType)) return null;

            try
            {
                if (this.cachedContentText == null)
                    this.cachedContentText = this.ResourceBuffer.ConvertByteArrayToString();

                return this.cachedContentText;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Works only when content already exists and the type is textual. It re-encodes the string
        /// and goes through SetContent with the same type, so the cache resets and RefreshInfo
        /// updates the size label and RTF preview.
        /// </summary>
        public void SetContentText(string value)
        {
            if (this.ResourceBuffer == null || (!IsTextType && !IsRtfType && !IsMapType)) return;

            try
            {
                SetContent(this.ResourceType, value.ConvertStringToByteArray());
            }
            catch
            {
            }
        }

        /// <summary>
        /// The chained assignment writes the same name into baseName and both boxes.
        /// </summary>
        internal void SetBaseName(string name)
        {
            this.baseName = this.textBoxName.Text = this.textBoxAlias.Text = name;
        }

        /// <summary>
        /// Replaces the names only while the user has not changed either box. Example: baseName
        /// "Image1", user renames it to "Logo"; opening another file then leaves "Logo" and the
        /// alias untouched.
        /// </summary>
        private void UpdateNameAndAlias(string name)
        {
            var condition = this.baseName == this.textBoxName.Text && this.baseName == this.textBoxAlias.Text;

            if (!condition) return;

            SetBaseName(name);
        }

        /// <summary>
        /// The constructor passes false because RefreshInfo has to wait for layout.
        /// </summary>
        private void SetContent(StiResourceType type, byte[] content, bool refreshInfo = true)
        {
            ResourceType = type;
            ResourceBuffer = content;
            this.cachedContentText = null;

            if (refreshInfo)
                RefreshInfo();
        }

        private void ClearContent()
        {
            ResourceBuffer = null;
            this.cachedContentText = null;
            RefreshInfo();
        }

        /// <summary>
        /// Recomputes every button state and preview from the current type and buffer. It is called
        /// after each content change and on Loaded. Font, RTF, report and image types get their own
        /// previews; types without an image, font or report preview also get the generic info
        /// panel.
        /// </summary>
        private void RefreshInfo()
        {
            var isResourceBufferNotNull = (this.ResourceBuffer != null);

            this.buttonRemove.IsEnabled = isResourceBufferNotNull;
            this.buttonView.IsEnabled = isResourceBufferNotNull && (IsDataType || IsReportType);
            // Map editing needs a current account because buttonEdit_Click obtains the map editor
            // from it.
            this.buttonEdit.IsEnabled = isResourceBufferNotNull && (IsTextType || IsRtfType || (IsMapType && StiAccountSettings.CurrentAccount != null));

            // Available in the viewer can be set only for the document, image and report types
            // listed.
            this.checkBoxAvailableInTheViewer.IsEnabled =
                isResourceBufferNotNull && (
                ResourceType == StiResourceType.Pdf ||
                ResourceType == StiResourceType.Rtf ||
                ResourceType == StiResourceType.Word ||
                ResourceType == StiResourceType.Excel ||
                ResourceType == StiResourceType.Txt ||
                ResourceType == StiResourceType.Image ||
                ResourceType == StiResourceType.Report ||
                ResourceType == StiResourceType.ReportSnapshot);

            this.textBlockDropFileHere.Visibility = isResourceBufferNotNull ? Visibility.Collapsed : Visibility.Visible;

            if (IsFontType && isResourceBufferNotNull)
            {
                this.panelFont.Visibility = Visibility.Visible;
                ShowFont();
            }
            else
            {
                this.panelFont.Visibility = Visibility.Hidden;
            }

            if (IsRtfType && isResourceBufferNotNull)
            {
                this.richTextBox.Visibility = Visibility.Visible;

                // The RTF text is turned back into bytes with the system default encoding and
                // loaded into the rich text box selection as RTF.
                var stream = new MemoryStream(System.Text.Encoding.Default.GetBytes(GetContentText()));
                this.richTextBox.Selection.Load(stream, DataFormats.Rtf);
            }
            else
            {
                this.richTextBox.Visibility = Visibility.Collapsed;
            }

            if (IsReportType && isResourceBufferNotNull)
            {
                this.panelReport.Visibility = Visibility.Visible;
                ShowThumbnailReport();
            }
            else
            {
                this.panelReport.Visibility = Visibility.Hidden;
            }

            if (isResourceBufferNotNull && IsImageType)
            {
                this.panelImage.Visibility = Visibility.Visible;
                ShowImage();
            }
            else
            {
                this.panelImage.Visibility = Visibility.Hidden;
            }

            // Generic panel with type, size and icon. Rtf qualifies, so an RTF resource shows both
            // this panel and the rich text box.
            if (isResourceBufferNotNull && !IsImageType && !IsFontType && !IsReportType)
            {
                this.panelContent.Visibility = Visibility.Visible;
                this.buttonContent.Visibility = Visibility.Visible;
                this.buttonContent.Text = GetFileInfo();
                this.buttonContent.Icon = GetResourceIcon(ResourceType);
            }
            else
            {
                this.panelContent.Visibility = Visibility.Collapsed;
                this.buttonContent.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Looks up a 32 px icon named "Resource" plus the enum name, e.g. "ResourceCsv" for
        /// StiResourceType.Csv.
        /// </summary>
        private Image GetResourceIcon(StiResourceType resource)
        {
            var image = StiDesignerWpfImages.Resource32.GetByName("Resource" + resource.ToString()).ToDesignerImage();
            image.Margin = new Thickness(2);

            return image;
        }

        /// <summary>
        /// Type name followed by the size formatted by StiHumanReadableHelper, separated by a
        /// comma.
        /// </summary>
        private string GetFileInfo()
        {
            if (this.ResourceBuffer == null) return string.Empty;
            return string.Format("{0}, {1}", this.ResourceType, StiHumanReadableHelper.GetSize(this.ResourceBuffer.Length));
        }

        /// <summary>
        /// Exports a buffer through a save dialog, with name as the suggested file name. It does
        /// nothing without content or when the type has no file filter. Write errors are shown
        /// through StiExceptionProvider and not rethrown.
        /// </summary>
        public static void SaveResource(StiResourceType resourceType, byte[] buffer, string name)
        {
            if (buffer == null) return;

            var filter = StiResourceTypeHelper.GetFilter(resourceType);
            if (filter == null) return;

            using (var saveDialog = new SaveFileDialog())
            {
                saveDialog.FileName = name;
                saveDialog.Filter = filter;
                saveDialog.RestoreDirectory = true;
                if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        System.IO.File.WriteAllBytes(saveDialog.FileName, buffer);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex);
                    }
                }
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Escape closes without setting DialogResult, so the caller sees the dialog as cancelled.
        /// </summary>
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                base.Close();
            }
        }

        /// <summary>
        /// Rejects an empty name first, then a name already used by another resource, showing the
        /// message in error1 and refocusing the name box. On success setting DialogResult to true
        /// closes the window.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (this.textBoxName.Text.Length == 0)
            {
                this.error1.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                this.error1.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // In edit mode the resource's own name already exists in the report, so the duplicate
            // check runs only when the name differs from the one the window opened with.
            if ((!this.isEditMode || this.textBoxName.Text != this.originalName) && StiNameCreation.IsResourceNameExists(this.report, this.textBoxName.Text))
            {
                this.error1.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), StiLocalization.Get("PropertyMain", "Name"));
                this.error1.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            this.error1.Visibility = Visibility.Collapsed;
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Closes with a true result like OK, but runs none of OK's name checks first.
        /// </summary>
        private void buttonSaveCopy_Click(object sender, EventArgs e)
        {
            CopyModeActivated = true;
            this.DialogResult = true;
        }

        /// <summary>
        /// A double-click on the image preview behaves like the Open button.
        /// </summary>
        private void panelImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
                buttonOpen_Click(sender, null);
        }

        /// <summary>
        /// Loads a resource from a file picked in a dialog. The proposed name comes from the file
        /// name through StiNameCreation.CreateResourceName. Files larger than the configured
        /// maximum size load only after the user answers Yes. Errors from reading are shown, not
        /// thrown.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = StiFileDialogHelper.GetAllResourceFilter();
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        UpdateNameAndAlias(StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(openFileDialog.FileName).Normalize()));

                        // The type comes only from the lowercased extension; null means
                        // unsupported and the method returns without loading.
                        var type = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(openFileDialog.FileName).ToLowerInvariant());
                        if (type == null) return;

                        var isOpen = true;
                        if (new FileInfo(openFileDialog.FileName).Length > StiOptions.Engine.ReportResources.MaximumSize)
                        {
                            var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
                                StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                            if (result == MessageBoxResult.No)
                                isOpen = false;
                        }

                        if (isOpen)
                            SetContent(type.Value, File.ReadAllBytes(openFileDialog.FileName));
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Exports the current content, suggesting the name box text as the file name.
        /// </summary>
        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            SaveResource(ResourceType, ResourceBuffer, this.textBoxName.Text);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            ClearContent();
        }

        /// <summary>
        /// Sends text types to the text editor, maps to the editor window from the current account,
        /// and anything else to the rich-text editor; only RTF reaches that branch, because
        /// RefreshInfo enables Edit just for those types. Changes are written back only when the
        /// editor reports success.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                string text = GetContentText();
                bool result = false;

                if (IsTextType)
                {
                    result = EditText(ref text);
                }
                else if (IsMapType)
                {
                    // CurrentAccount is non-null here because RefreshInfo enables Edit for maps
                    // only then.
                    IStiCustomMapEditorWindow window = StiAccountSettings.CurrentAccount.AccountCreater.GetCustomMapEditorWindow(text);
                    IntPtr hWnd = StiWindowHelper.FindWindowHandler(this);
                    result = window.ShowDialog(hWnd).GetValueOrDefault();
                    if (result)
                    {
                        // StiCustomMapFinder.Clear is called before the edited map JSON is taken.
                        StiCustomMapFinder.Clear();
                        text = window.ResultJson;
                    }
                }
                else
                {
                    result = EditRichText(ref text);
                }

                if (result)
                {
                    SetContentText(text);
                }
            }
            catch (Exception exception)
            {
                StiExceptionProvider.Show(exception);
            }
        }

        /// <summary>
        /// Opens reports in the WPF viewer from a freshly loaded StiReport, and data types in the
        /// data set window. That window may receive null if parsing failed. Other types do nothing.
        /// </summary>
        private void buttonView_Click(object sender, EventArgs e)
        {
            if (IsReportType)
            {
                try
                {
                    StiReport report = new StiReport();

                    if (this.ResourceType == StiResourceType.ReportSnapshot)
                    {
                        report.LoadDocument(this.ResourceBuffer);
                    }
                    else
                    {
                        report.Load(this.ResourceBuffer);
                    }

                    report.ShowWithWpf();
                }
                catch (Exception exception)
                {
                    StiExceptionProvider.Show(exception);
                }
            }

            else if (IsDataType)
            {
                var dlg = new StiCloudViewDataSetWindow(GetContentDataSet())
                {
                    Owner = this
                };

                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Same Escape handling as ThisKeyDown, for Windows Forms key events.
        /// </summary>
        private void StiResourceEditForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                e.Handled = true;
                base.Close();
            }
        }

        private void StiWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The caller fills the name box before showing the window.
            this.originalName = this.textBoxName.Text;
            RefreshInfo();
        }

        /// <summary>
        /// Records the name before editing so LostFocus can decide whether the alias should follow.
        /// </summary>
        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.oldValue = this.textBoxName.Text;
        }

        /// <summary>
        /// The alias follows the name only when it equalled the name at focus time. Example: both
        /// "Data1", user types "Sales", and the alias becomes "Sales"; an alias of "Sales data"
        /// would be left alone.
        /// </summary>
        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.oldValue == this.textBoxAlias.Text)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        /// <summary>
        /// Loads the first dropped file whose extension maps to a resource type and skips
        /// unsupported files. Declining the oversize prompt stops the loop without trying later
        /// files. The name is taken from the file name without CreateResourceName.
        /// </summary>
        private void groupBoxFilesPreviewDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;

            if (e.Data == null)
                return;

            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];

            if (files != null && files.Length > 0)
            {
                foreach (var file in files.Where(f => f != null))
                {
                    string extension = Path.GetExtension(file).ToLowerInvariant();

                    var type = StiResourceTypeHelper.GetTypeFromExtension(extension);

                    if (type != null)
                    {
                        UpdateNameAndAlias(Path.GetFileNameWithoutExtension(file).Normalize());

                        var isOpen = true;
                        if (new FileInfo(file).Length > StiOptions.Engine.ReportResources.MaximumSize)
                        {
                            var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
                                StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                            if (result == MessageBoxResult.No)
                                isOpen = false;
                        }

                        if (!isOpen)
                            break;

                        SetContent(type.Value, File.ReadAllBytes(file));
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the copy cursor for any non-empty file list without checking extensions; the Drop
        /// handler does the filtering.
        /// </summary>
        private void groupBoxFilesPreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;

            if (e.Data == null)
                return;

            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && files.Length > 0)
            { 
                e.Effects = DragDropEffects.Copy;
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Stores the context, shows Save and Save Copy only in edit mode and keeps the initial
        /// content without refreshing. Button states and previews are set later by the Loaded
        /// handler.
        /// </summary>
        public StiCloudResourceEditWindow(StiDesignerControl designerControl, StiReport report, bool isEditMode, StiResourceType resourceType, byte[] content)
        {
            InitializeComponent();

            this.designerControl = designerControl;
            ResourceType = StiResourceType.Image;
            this.report = report;
            this.isEditMode = isEditMode;
            DoScale();
            Localize();

            this.buttonSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
            this.buttonSave.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;

            SetContent(resourceType, content, false);
        }
        #endregion
    }
}

/*
 * Backs a WPF dialog for creating or editing one report resource, held as a byte buffer with a
 * type tag. The user can load the resource from a file dialog or a dropped file, preview it, edit
 * its text, view it as data or as a report, save it to disk, or remove it. Every content change
 * goes through SetContent or ClearContent, which drop the cached text and call RefreshInfo.
 * RefreshInfo re-derives the enabled buttons and the visible preview panel from ResourceType and
 * whether a buffer exists. The constructor stores the initial content without refreshing, so the
 * first refresh runs in the Loaded handler, once the panel sizes used by the previews are known.
 * OK checks the name against the report's resources before closing with a true result; Save Copy
 * closes the same way and sets CopyModeActivated for the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.WpfDesign.Images;

namespace Stimulsoft.Report.WpfDesign.Dictionary
{
    [System.Security.SecuritySafeCritical]
	public partial class StiResourceEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// True when the window edits an existing resource. It makes the Save Copy and Save buttons
        /// visible and changes how OK checks for duplicate names.
        /// </summary>
        private bool isEditMode;
        /// <summary>
        /// Last name proposed automatically. While both the name box and the alias box still equal
        /// it, loading new content may replace them with a fresh proposal.
        /// </summary>
        private string baseName;
        private string originalName;
        private StiReport report;
        /// <summary>
        /// Name text at the moment the name box gained focus, used on losing focus to tell whether
        /// the alias was still following the name.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Decoded text of ResourceBuffer, filled lazily by GetContentText and reset to null
        /// whenever the buffer changes, so text from earlier bytes is never returned.
        /// </summary>
        private string cachedContentText;
        /// <summary>
        /// Raw resource bytes; null means the window holds no content.
        /// </summary>
        private byte[] resourceBuffer;
        #endregion

        #region Properties
        private bool IsImageType => (ResourceType == StiResourceType.Image);

        private bool IsMapType => ResourceType == StiResourceType.CustomMap;

        /// <summary>
        /// Types that open in the plain text editor. Csv, Xml and Json are also data types, so they
        /// can be both edited as text and viewed as tables.
        /// </summary>
        private bool IsTextType =>
            (ResourceType == StiResourceType.Csv) ||
            (ResourceType == StiResourceType.Xml) ||
            (ResourceType == StiResourceType.Txt) ||
            (ResourceType == StiResourceType.Json) ||
            (ResourceType == StiResourceType.Html);

        private bool IsRtfType => (ResourceType == StiResourceType.Rtf);

        /// <summary>
        /// Types that StiResourceArrayToDataSet turns into a DataSet for the View button.
        /// </summary>
        private bool IsDataType =>
            (ResourceType == StiResourceType.Csv) ||
            (ResourceType == StiResourceType.Xml) ||
            (ResourceType == StiResourceType.Json) ||
            (ResourceType == StiResourceType.DataSet) ||
            (ResourceType == StiResourceType.Resx);

        private bool IsFontType =>
            (ResourceType == StiResourceType.FontTtf) ||
            (ResourceType == StiResourceType.FontOtf) ||
            (ResourceType == StiResourceType.FontWoff);

        /// <summary>
        /// Report definitions and rendered snapshots both get a page thumbnail and open in the
        /// viewer; they differ only in how the bytes are loaded.
        /// </summary>
        private bool IsReportType =>
            (ResourceType == StiResourceType.Report) ||
            (ResourceType == StiResourceType.ReportSnapshot);

        /// <summary>
        /// Set only by Save Copy, so the caller can tell a copy request apart from a plain OK after
        /// the dialog returns true.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// The constructor first sets Image here, and SetContent then overwrites it with the
        /// caller's type.
        /// </summary>
        public StiResourceType ResourceType { get; private set; }

        public byte[] ResourceBuffer
        {
            get
            {
                return this.resourceBuffer;
            }
            private set
            {
                this.resourceBuffer = value;
                // The Save button is enabled only when there are bytes to write, so every path
                // that sets or clears content keeps that button in step.
                this.buttonSave.IsEnabled = value != null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills captions and tooltips from the localization tables, removing any ampersand from
        /// the OK and Cancel captions.
        /// </summary>
        private void Localize()
        {
            labelName.Text = StiLocalization.Get("Report", "LabelName");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            textBlockDropFileHere.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropFileHere");
            checkBoxAvailableInTheViewer.Content = StiLocalization.Get("PropertyMain", "AvailableInTheViewer");
            buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            buttonOpen.ToolTip = StiLocalization.Get("Buttons", "Open");
            buttonSave.ToolTip = StiLocalization.Get("Buttons", "Save");
            buttonRemove.ToolTip = StiLocalization.Get("Buttons", "Remove");
            buttonView.ToolTip = StiLocalization.Get("Cloud", "ButtonView");
            buttonEdit.ToolTip = StiLocalization.Get("QueryBuilder", "Edit");
        }

        /// <summary>
        /// Assigns the icons of the toolbar buttons.
        /// </summary>
        private void DoScaling()
        {
            buttonOpen.Content = StiControlsWpfImages.Actions.OpenFile().ToImage();
            buttonSave.Content = StiDesignerWpfImages.Actions.SaveFile().ToImage();
            buttonRemove.Content = StiControlsWpfImages.Actions.Remove().ToImage();
            buttonView.Content = StiControlsWpfImages.Actions.View().ToImage();
            buttonEdit.Content = StiControlsWpfImages.Actions.Edit().ToImage();
        }

        /// <summary>
        /// Draws the font's family name, in that font at size 32, into a bitmap sized to the font
        /// panel less 8 pixels of height, and shows it in imageFont. PrivateFontCollection takes
        /// fonts from unmanaged memory, so the buffer is first copied into a CoTaskMem block. Any
        /// failure, such as bytes that are not a font or a panel without a usable size yet, is
        /// swallowed and leaves the previous preview.
        /// </summary>
        public void ShowFont()
        {
            if (!IsFontType || ResourceBuffer == null) return;

            using (var pfc = new PrivateFontCollection())
            {
                try
                {
                    // This block is freed only after the font and bitmap are disposed, since the
                    // added font reads from this memory while drawing.
                    var pbFonts = Marshal.AllocCoTaskMem(ResourceBuffer.Length);
                    Marshal.Copy(ResourceBuffer, 0, pbFonts, ResourceBuffer.Length);
                    pfc.AddMemoryFont(pbFonts, ResourceBuffer.Length);

                    using (var font = new Font(pfc.Families[0], 32))
                    {
                        using (var bmp = new Bitmap((int)this.panelFont.ActualWidth, (int)this.panelFont.ActualHeight - 8))
                        {
                            using (var graph = Graphics.FromImage(bmp))
                            {
                                graph.DrawString(pfc.Families[0].Name, font, Brushes.DimGray, new Rectangle(0, 0, (int)this.panelFont.ActualWidth,
                                (int)this.panelFont.ActualHeight - 8));

                                imageFont.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);

                                imageFont.InvalidateMeasure();
                                imageFont.InvalidateVisual();
                            }
                        }
                    }

                    Marshal.FreeCoTaskMem(pbFonts);
                }
                catch { }
            }
        }

        /// <summary>
        /// Loads the buffer into a new report, separate from the one being designed. A snapshot is
        /// loaded as a rendered document and its first rendered page is used; otherwise the
        /// template is loaded and its first design page is used. The thumbnail is sized to the
        /// report panel less 8 pixels of height, and any load or render error is swallowed, leaving
        /// the preview unchanged.
        /// </summary>
        private void ShowThumbnailReport()
        {
            if (ResourceBuffer == null) return;

            try
            {
                StiPage page;

                var report = new StiReport();
                if (ResourceType == StiResourceType.ReportSnapshot)
                {
                    report.LoadDocument(ResourceBuffer);
                    page = report.RenderedPages[0];
                }
                else
                {
                    report.Load(ResourceBuffer);
                    page = report.Pages[0];
                }

                using (var bmp = page.GetThumbnail((int)this.panelReport.ActualWidth, (int)this.panelReport.ActualHeight - 8))
                {
                    imageReport.Source = StiWpfControlsImageHelper.GetImageSource(bmp);
                    imageReport.Height = this.panelReport.ActualHeight - 8;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// First tries the bytes as an ordinary image through GetContentImage. If that step throws,
        /// it retries the same bytes as an icon and converts the icon handle into a WPF bitmap at
        /// the icon's own size. Errors in this fallback are swallowed, leaving whatever source was
        /// shown before.
        /// </summary>
        private void ShowImage()
        {
            if (ResourceBuffer == null) return;

            var iconException = false;

            try
            {
                imageImage.Source = StiWpfControlsImageHelper.GetImageSource(GetContentImage());
                imageImage.Height = this.panelImage.ActualHeight - 8;
            }
            catch
            {
                iconException = true;
            }

            if (iconException)
            {
                try
                {
                    using (var ms = new MemoryStream(ResourceBuffer))
                    {
                        var ico = new Icon(ms);
                        imageImage.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                            ico.Handle,
                            new System.Windows.Int32Rect(0, 0, ico.Width, ico.Height),
                            BitmapSizeOptions.FromEmptyOptions());

                        imageImage.Height = ico.Height;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns null when there is no buffer, when the type cannot hold tabular data, or when
        /// the conversion throws.
        /// </summary>
        public DataSet GetContentDataSet()
        {
            if (ResourceBuffer == null || !IsDataType)
                return null;

            try
            {
                return StiResourceArrayToDataSet.Get(ResourceType, ResourceBuffer);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Decodes the buffer with GDI+. Returns null for non-image types, for a missing buffer, or
        /// for bytes that cannot be decoded.
        /// </summary>
        public Image GetContentImage()
        {
            if (ResourceBuffer == null || ResourceType != StiResourceType.Image)
                return null;

            try
            {
                var stream = new MemoryStream(ResourceBuffer);
                return Image.FromStream(stream);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Decodes the buffer once through StiGZipHelper and keeps the string until the content
        /// changes. Returns null for types without text and on decode failure.
        /// </summary>
        public string GetContentText()
        {
            if (ResourceBuffer == null || !(IsTextType || IsRtfType || IsMapType))
                return null;

            try
            {
                return this.cachedContentText ?? (this.cachedContentText = StiGZipHelper.ConvertByteArrayToString(ResourceBuffer));
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Re-encodes the text and replaces the buffer under the same type, which clears the cache
        /// and refreshes the previews. It does nothing when no buffer exists yet, so editing text
        /// cannot create a resource from nothing.
        /// </summary>
        public void SetContentText(string value)
        {
            if (ResourceBuffer == null || !(IsTextType || IsRtfType || IsMapType))
                return;

            try
            {
                SetContent(ResourceType, StiGZipHelper.ConvertStringToByteArray(value), true);
            }
            catch { }
        }

        /// <summary>
        /// Sets the name box, the alias box and the remembered base name to the same value in one
        /// assignment chain.
        /// </summary>
        internal void SetBaseName(string name)
        {
            textBoxName.Text = textBoxAlias.Text = this.baseName = name;
        }

        /// <summary>
        /// Replaces name and alias with a new proposal only while the user has not changed either
        /// of them away from the last proposal. For example, if the proposal was Image1 and the
        /// user renamed it to Logo, loading another file keeps Logo.
        /// </summary>
        private void UpdateNameAndAlias(string name)
        {
            if (this.baseName == textBoxName.Text && this.baseName == textBoxAlias.Text)
            {
                SetBaseName(name);
            }
        }

        /// <summary>
        /// Single point for replacing content. The type is set before the buffer so RefreshInfo
        /// sees a matching pair, and the text cache is dropped so GetContentText decodes the new
        /// bytes. The constructor passes false; there the Loaded handler does the refresh later.
        /// </summary>
        private void SetContent(StiResourceType type, byte[] content, bool refreshInfo = true)
        {
            this.ResourceType = type;
            this.ResourceBuffer = content;
            this.cachedContentText = null;

            if (refreshInfo)
            {
                RefreshInfo();
            }
        }

        /// <summary>
        /// Drops the bytes but keeps ResourceType, so the window shows its empty state until a
        /// later load replaces both.
        /// </summary>
        private void ClearContent()
        {
            this.ResourceBuffer = null;
            this.cachedContentText = null;

            RefreshInfo();
        }

        /// <summary>
        /// Re-derives every button state and panel visibility from ResourceType and whether a
        /// buffer exists. Call it after any content change, or the previews and buttons fall out of
        /// step with the bytes.
        /// </summary>
        private void RefreshInfo()
        {
            var isBuffer = ResourceBuffer != null;

            buttonRemove.IsEnabled = isBuffer;
            buttonView.IsEnabled = isBuffer && (IsDataType || IsReportType);
            // Map editing also needs a signed-in account, because buttonEdit_Click gets the map
            // editor window from it. && binds tighter than ||, so the account check applies only
            // to maps.
            buttonEdit.IsEnabled = isBuffer && (IsTextType || IsRtfType || IsMapType && StiAccountSettings.CurrentAccount != null);

            // Only these types can be offered in the viewer; for all other types the check box is
            // disabled, while its checked state is left as it is.
            this.checkBoxAvailableInTheViewer.IsEnabled = isBuffer && (
                (ResourceType == StiResourceType.HelpFile) ||
                (ResourceType == StiResourceType.Rtf) ||
                (ResourceType == StiResourceType.Pdf) ||
                (ResourceType == StiResourceType.DataSet) ||
                (ResourceType == StiResourceType.Txt) ||
                (ResourceType == StiResourceType.Image) ||
                (ResourceType == StiResourceType.Report) ||
                (ResourceType == StiResourceType.ReportSnapshot));

            textBlockDropFileHere.Visibility = (isBuffer ? Visibility.Collapsed : Visibility.Visible);

            if (IsFontType && isBuffer)
            {
                panelFont.Visibility = Visibility.Visible;
                ShowFont();
            }
            else
            {
                panelFont.Visibility = Visibility.Hidden;
            }

            if (IsRtfType && isBuffer)
            {
                richTextBox.Visibility = Visibility.Visible;
                // The RTF text is turned back into bytes with the system default encoding and
                // loaded into the rich text box's current selection as a preview.
                var mem = new MemoryStream(Encoding.Default.GetBytes(GetContentText()));
                richTextBox.Selection.Load(mem, DataFormats.Rtf);
            }
            else
            {
                richTextBox.Visibility = Visibility.Collapsed;
            }

            if (IsReportType && isBuffer)
            {
                panelReport.Visibility = Visibility.Visible;
                ShowThumbnailReport();
            }
            else
            {
                panelReport.Visibility = Visibility.Hidden;
            }

            if (isBuffer && IsImageType)
            {
                panelImage.Visibility = Visibility.Visible;
                ShowImage();
            }
            else
            {
                panelImage.Visibility = Visibility.Hidden;
            }

            // Types without a graphic preview show a summary button instead, made of the type
            // name, a comma and the size text from StiHumanReadableHelper, as built by
            // GetFileInfo.
            if (isBuffer && !IsImageType && !IsFontType && !IsReportType)
            {
                panelContent.Visibility = Visibility.Visible;
                buttonContent.Visibility = Visibility.Visible;
                buttonContent.Content = GetFileInfo();
            }
            else
            {
                panelContent.Visibility = Visibility.Collapsed;
                buttonContent.Visibility = Visibility.Collapsed;
            }
        }

        private string GetFileInfo()
        {
            if (ResourceBuffer == null)
                return string.Empty;

            return $"{ResourceType}, {StiHumanReadableHelper.GetSize(ResourceBuffer.Length)}";
        }

        /// <summary>
        /// Static, so any resource can be saved without an open window. It returns silently when
        /// there are no bytes or the type has no file filter, and write errors are shown through
        /// StiExceptionProvider instead of being thrown.
        /// </summary>
        public static void SaveResource(StiResourceType resourceType, byte[] buffer, string name)
        {
            if (buffer == null)
                return;

            var filter = StiResourceTypeHelper.GetFilter(resourceType);
            if (filter == null)
                return;

            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
            {
                saveFileDialog.FileName = name;
                saveFileDialog.Filter = filter;
                saveFileDialog.RestoreDirectory = true;

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        File.WriteAllBytes(saveFileDialog.FileName, buffer);
                    }
                    catch (Exception e)
                    {
                        StiExceptionProvider.Show(e);
                    }
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Checks the name before closing. Empty names and names already used by another resource
        /// get an error marker on the name box and focus back there; setting DialogResult closes
        /// the window with a true result.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (this.textBoxName.Text.Length == 0)
            {
                var errorString = string.Format(
                    StiLocalization.Get("Errors", "FieldRequire"),
                    StiLocalization.Get("PropertyMain", "Name"));

                ErrorProviderHelper.ShowError(this.textBoxName, this, errorString);
                this.textBoxName.Focus();
                return;
            }

            // In edit mode the resource's current name already exists in the report, so the
            // duplicate-name check runs only when the name differs from the one the window
            // opened with.
            if ((!isEditMode || this.textBoxName.Text != this.originalName) && StiNameCreation.IsResourceNameExists(report, this.textBoxName.Text))
            {
                var errorString = string.Format(
                    StiLocalization.Get("Errors", "NameExists"),
                    StiLocalization.Get("PropertyMain", "Name"));

                ErrorProviderHelper.ShowError(this.textBoxName, this, errorString);
                this.textBoxName.Focus();
                return;
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Closing without setting DialogResult gives the caller a false result.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closes with a true result like OK but without the name checks; the caller reads
        /// CopyModeActivated to treat the result as a copy.
        /// </summary>
        private void buttonSaveCopy_Click(object sender, EventArgs e)
        {
            this.DialogResult = true;
            CopyModeActivated = true;
        }

        /// <summary>
        /// Loads a file chosen in the dialog. The name proposal is updated before the extension is
        /// checked, so an unsupported file can change the proposed name while the content stays as
        /// it was. A file over the configured maximum size needs a Yes in a confirmation box before
        /// it is read.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Filter = StiFileDialogHelper.GetAllResourceFilter();
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // Normalize applies Unicode normalization to the file name before
                        // CreateResourceName turns it into a name that is unique in the report.
                        UpdateNameAndAlias(StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(openFileDialog.FileName).Normalize()));

                        var fileExtension = Path.GetExtension(openFileDialog.FileName).ToLowerInvariant();
                        var resourceType = StiResourceTypeHelper.GetTypeFromExtension(fileExtension);

                        if (resourceType == null)
                            return;

                        var isContinue = true;
                        if (new FileInfo(openFileDialog.FileName).Length > StiOptions.Engine.ReportResources.MaximumSize)
                        {
                            var dr = StiMessageBox.Show(
                                this,
                                StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
                                StiOptions.Designer.GetDesignerTitle(),
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Question);

                            if (dr == MessageBoxResult.No)
                                isContinue = false;
                        }

                        if (isContinue)
                        {
                            // SetContent also refreshes the buttons and previews for the new type.
                            SetContent(resourceType.Value, File.ReadAllBytes(openFileDialog.FileName));
                        }
                    }
                    catch (Exception exception)
                    {
                        StiExceptionProvider.Show(exception);
                    }
                };
            }
        }

        /// <summary>
        /// Writes the current bytes, offering the name box text as the file name.
        /// </summary>
        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            SaveResource(ResourceType, ResourceBuffer, textBoxName.Text);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            ClearContent();
        }

        /// <summary>
        /// Sends the decoded text to an editor that matches the type: text types go to the code
        /// editor, maps to the account's custom map editor, and the remaining enabled type, Rtf, to
        /// the rich text editor. The buffer is re-encoded only when the editor reports a change.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                var text = GetContentText();
                var isModified = false;

                if (IsTextType)
                {
                    isModified = StiWpfTextEditor.EditText(this.report, ref text, StiCodeEditorMode.EditorText, null, true, null);
                }
                else if (IsMapType)
                {
                    var mapEditor = StiAccountSettings.CurrentAccount.AccountCreater.GetCustomMapEditorWindow(text);
                    var hwnd = StiWindowHelper.FindWindowHandler(this);
                    isModified = mapEditor.ShowDialog(hwnd) == true;
                    if (isModified)
                    {
                        // After an accepted map edit, the custom map lookup is cleared and the
                        // editor's JSON becomes the new text.
                        StiCustomMapFinder.Clear();
                        text = mapEditor.ResultJson;
                    }
                }
                else
                {
                    isModified = StiWpfRichTextEditor.EditText(this.report, ref text, false, false, false) == System.Windows.Forms.DialogResult.OK;
                }

                if (isModified)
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
        /// Report types open in the WPF viewer from a separate report loaded from the buffer. Data
        /// types open a table viewer owned by the designer window. Other types do nothing.
        /// </summary>
        private void buttonView_Click(object sender, EventArgs e)
        {
            if (IsReportType)
            {
                try
                {
                    var report = new StiReport();
                    if (ResourceType == StiResourceType.ReportSnapshot)
                    {
                        report.LoadDocument(ResourceBuffer);
                    }
                    else
                    {
                        report.Load(ResourceBuffer);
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
                var form = new StiViewDataSetWindow(GetContentDataSet());
                form.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Escape closes the window and is marked handled so no later handler acts on it.
        /// </summary>
        private void StiResourceEditForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void StiWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The caller fills the name box before showing the window.
            this.originalName = this.textBoxName.Text;
            RefreshInfo();
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.oldValue = this.textBoxName.Text;
        }

        /// <summary>
        /// If the alias equalled the name when editing began, the alias follows the new name; an
        /// alias the user had changed is left alone.
        /// </summary>
        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.oldValue == this.textBoxAlias.Text)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        /// <summary>
        /// Takes the first dropped file whose extension maps to a resource type, proposes a name
        /// for it, loads its bytes and returns; files with unknown extensions are skipped.
        /// Answering No to the size confirmation ends processing without loading anything.
        /// </summary>
        private void groupBoxFilesPreviewDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            if (e.Data == null) return;

            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files == null || files.Length == 0) 
                return;

            foreach (var file in files.Where(f => f != null))
            {
                var fileExtension = Path.GetExtension(file).ToLowerInvariant();
                var resourceType = StiResourceTypeHelper.GetTypeFromExtension(fileExtension);

                if (!resourceType.HasValue)
                    continue;

                // A custom map file carries its own name in its JSON, and that name becomes the
                // proposal. If the JSON cannot be read or lacks a name, the catch falls back to
                // the file name.
                if (resourceType == StiResourceType.CustomMap)
                {
                    try
                    {
                        var buffer = File.ReadAllBytes(file);
                        var contentMap = StiGZipHelper.ConvertByteArrayToString(buffer);

                        var mapContainer = new StiMapSvgContainer();                        
                        JsonConvert.PopulateObject(contentMap, mapContainer, StiJsonHelper.DefaultSerializerSettings);
                        
                        var name = StiNameCreation.CreateConnectionName(report, mapContainer.Name.Normalize());
                        if (StiCustomMapFinder.ContainsName(name))
                        {
                            // The numeric suffix starts at 2 and counts up to the first name not
                            // yet registered. For example, with Region and Region2 both taken, the
                            // result is Region3.
                            var index = 2;
                            while (true)
                            {
                                var newName = name + index.ToString();
                                if (!StiCustomMapFinder.ContainsName(newName))
                                {
                                    name = newName;
                                    break;
                                }

                                index++;
                            }
                        }

                        UpdateNameAndAlias(name);
                    }                    
                    catch
                    {
                        UpdateNameAndAlias(
                            StiNameCreation.CreateConnectionName(report, Path.GetFileNameWithoutExtension(file).Normalize()));
                    }
                }
                else
                {
                    UpdateNameAndAlias(
                        StiNameCreation.CreateConnectionName(report, Path.GetFileNameWithoutExtension(file).Normalize()));
                }

                try
                {
                    var isContinue = true;
                    if (new FileInfo(file).Length > StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var dr = StiMessageBox.Show(
                            this,
                            StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
                            StiOptions.Designer.GetDesignerTitle(),
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question);

                        if (dr == MessageBoxResult.No)
                            isContinue = false;
                    }

                    if (!isContinue)
                        break;

                    SetContent(resourceType.Value, File.ReadAllBytes(file));
                }
                catch (Exception exception)
                {
                    StiExceptionProvider.Show(exception);
                }
                // Returning here ignores the remaining files of the same drop once one file has
                // been handled, whether or not loading it succeeded.
                return;
            }
        }

        /// <summary>
        /// Only file drops are accepted and shown as a copy; any other data gets no drop effect.
        /// </summary>
        private void groupBoxFilesPreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;

            if (e.Data == null)
                return;

            var files = e.Data.GetData(DataFormats.FileDrop) as string[];

            if (files != null && files.Length > 0)
            {
                e.Effects = DragDropEffects.Copy;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the report and mode, shows Save Copy and Save only in edit mode, and sets the
        /// initial content without a refresh; the Loaded handler performs the first refresh.
        /// </summary>
        public StiResourceEditWindow(StiReport report, bool isEditMode, StiResourceType resourceType, byte[] content)
        {
            InitializeComponent();

            this.ResourceType = StiResourceType.Image;
            this.report = report;
            this.isEditMode = isEditMode;

            Localize();

            // Hidden rather than Collapsed, so the layout keeps the space of both buttons in
            // either mode.
            this.buttonSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Hidden;
            this.buttonSave.Visibility = isEditMode ? Visibility.Visible : Visibility.Hidden;

            SetContent(resourceType, content, refreshInfo: false);
        }
        #endregion
    }
}

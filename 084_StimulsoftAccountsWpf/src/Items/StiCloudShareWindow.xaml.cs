/*
 * Lets the user choose how a cloud-stored report template is shared and produces the links for it.
 * The constructor fills the result-type list, texts and icons. On Loaded, a 50 ms timer defers the
 * login check, an optional save-to-cloud prompt, restoring the last result type, and BuildAsync,
 * which reads the item's current share level, URL and expiry from the server. The level buttons
 * and the result-type combo update shareLevel and shareType, and BuildUIShareUrl rebuilds the
 * link, embed code, social links and QR code from shareBaseUrl plus a format suffix. Save checks
 * the size quota, uploads a first-page thumbnail and the template with percentage progress, stores
 * the chosen result type, then sends the share settings.
 */
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Client.Items;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Export;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Stimulsoft.Accounts.Wpf.Items
{
    public partial class StiCloudShareWindow : StiWindow, IStiCloudShareWindow
    {
        #region Fields
        /// <summary>
        /// Set by BuildAsync only when ReportItemKey resolves to a report template item. While it
        /// is null, Save stays disabled and Refresh does nothing.
        /// </summary>
        private StiReportTemplateItem itemReport;
        /// <summary>
        /// Server share URL without any format suffix. BuildAsync and Refresh set it, and a
        /// result-type change rebuilds every link from it.
        /// </summary>
        private string shareBaseUrl = "";
        /// <summary>
        /// Tag of the chosen result type, such as "FilePDF". GetFullUrl maps it to a URL suffix,
        /// and Save writes it to settings.
        /// </summary>
        private string shareType = "";
        /// <summary>
        /// Null until the server reports a level or the user clicks a level button. CheckState
        /// keeps Save disabled while it is null.
        /// </summary>
        private StiShareLevel? shareLevel;
        /// <summary>
        /// Progress percentage shown once the thumbnail step starts; the upload progress is scaled
        /// to run from this value up to the next field's value.
        /// </summary>
        private double fullValuThumbnailProcess = 10;
        private double fullValuSaveCloudReportProcess = 80;
        /// <summary>
        /// Prefix for every progress message, filled by Localize.
        /// </summary>
        private string textStateProgress = "";
        /// <summary>
        /// True only after a loaded or saved share has a non-private level. Clicking a level button
        /// does not change it, so a new level must be saved before its links can be opened.
        /// </summary>
        private bool allowOpenLink = false;
        #endregion

        #region Properties
        public IStiReport Report { get; set; }

        /// <summary>
        /// An empty key means the report is not yet in the cloud; ShowMessageCloudSave fills it
        /// from the save dialog.
        /// </summary>
        public string ReportItemKey { get; set; }

        /// <summary>
        /// Set to true only when this window saved the report through the cloud save dialog.
        /// </summary>
        public bool IsReportSaveCloud { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Uses "_" in place of "&amp;" on button captions because WPF marks access keys with an
        /// underscore.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("Cloud", "ShareWindowTitleNew");
            this.buttonShare.Content = StiLocalization.Get("Buttons", "Save").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.titlePrivateShare.Text = StiLocalization.Get("Cloud", "WizardPrivateShare");
            this.titleTeamShare.Text = StiLocalization.Get("Cloud", "WizardTeamShare");
            this.titlePublicShare.Text = StiLocalization.Get("Cloud", "WizardPublicShare");

            this.textPrivateShare.Text = StiLocalization.Get("Cloud", "WizardPrivateShareDescription");
            this.textTeamShare.Text = StiLocalization.Get("Cloud", "WizardTeamShareDescription");
            this.textPublicShare.Text = StiLocalization.Get("Cloud", "WizardPublicShareDescription");

            this.tabItemLinkToShare.Header = StiLocalization.Get("Cloud", "TabItemShare");
            this.tabItemEmbedCode.Header = StiLocalization.Get("Cloud", "TabItemEmbedCode");
            this.tabItemQRCode.Header = StiLocalization.Get("Cloud", "TabItemQRCode");

            this.textBlockExpires.Text = Loc.GetCleaned("Cloud", "LabelEndDate");
            this.textBlockResultType.Text = Loc.GetCleaned("Cloud", "LabelResultType");

            this.buttonCopyLink.ToolTip = StiLocalization.Get("Report", "CopyOf");
            this.buttonCopyEmbedCode.ToolTip = StiLocalization.Get("Report", "CopyOf");
            this.buttonRefresh.ToolTip = StiLocalization.Get("PropertyMain", "Refresh");
            this.buttonOpenLink.ToolTip = StiLocalization.Get("Buttons", "Open");

            this.textBlockInfo.Text = StiLocalization.Get("Messages", "RenderingWillOccurInTheInterpretationMode");
            // Used as the prefix of the percentage messages, for example the text followed by "
            // 45%".
            this.textStateProgress = StiLocalization.Get("Cloud", "CreatingReport");
        }

        /// <summary>
        /// Sets the icons of the copy, refresh and open buttons, the warning icon and the three
        /// share-level images.
        /// </summary>
        private void DoScaling()
        {
            this.buttonCopyLink.Content = StiControlsWpfImages.Editor.ClipboardCopy().ToImage();
            this.buttonRefresh.Content = StiAccountImages.Actions.Refresh().ToImage();
            this.buttonOpenLink.Content = StiAccountImages.Actions.ExternalLink().ToImage();
            this.buttonCopyEmbedCode.Content = StiControlsWpfImages.Editor.ClipboardCopy().ToImage();
            this.buttonCopyTwitterCode.Content = StiControlsWpfImages.Editor.ClipboardCopy().ToImage();
            this.buttonTwitterOpenLink.Content = StiAccountImages.Actions.ExternalLink().ToImage();
            StiControlsWpfImages.Actions.Warning(StiImageSize.Medium).InitImage(this.imageIcon);
            this.buttonCopyFacebookCode.Content = StiControlsWpfImages.Editor.ClipboardCopy().ToImage();
            this.buttonFacebookOpenLink.Content = StiAccountImages.Actions.ExternalLink().ToImage();
            StiAccountImages.Share.ShareNoAccess(StiImageSize.Medium).InitImage(this.imageBlankReport);
            StiAccountImages.Share.ShareTeam(StiImageSize.Medium).InitImage(this.imageTeamReport);
            StiAccountImages.Share.SharePublic(StiImageSize.Medium).InitImage(this.imagePublicReport);
        }

        private void BuildResultTypes()
        {
            // Each entry is {tag, image, caption}. The tag is the key that GetFullUrl, the
            // settings and the Loaded handler compare against. A report containing a form offers
            // only the document and PDF entries.
            var types = new List<object[]>
            {
                new object[] { "FileDocument", StiControlsWpfImages.Dictionary.ResourceReportSnapshot(StiImageSize.Small), StiLocalization.Get("FormViewer", "DocumentFile").Replace("...", "") },
                new object[] { "FilePDF", StiControlsWpfImages.Dictionary.ResourcePdf(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypePdfFile").Replace("...", "") }
            };

            if (!((StiReport)this.Report).ContainsForm)
            {
                types.AddRange(new[] { 
                    new object[] { "FileXPS", StiControlsWpfImages.Dictionary.ResourceXps(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypeXpsFile").Replace("...", "") },
                    new object[] { "FilePowerPoint", StiControlsWpfImages.Dictionary.ResourcePowerPoint(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypePpt2007File").Replace("...", "") },
                    new object[] { "FileHTML", StiControlsWpfImages.Dictionary.ResourceHtml(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypeHtmlFile").Replace("...", "") },
                    new object[] { "FileTXT", StiControlsWpfImages.Dictionary.ResourceTxt(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypeTxtFile").Replace("...", "") },
                    new object[] { "FileRTF", StiControlsWpfImages.Dictionary.ResourceRtf(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypeRtfFile").Replace("...", "") },
                    new object[] { "FileExcel", StiControlsWpfImages.Dictionary.ResourceExcel(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypeExcelFile").Replace("...", "") },
                    new object[] { "FileWord", StiControlsWpfImages.Dictionary.ResourceWord(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypeWord2007File").Replace("...", "") },
                    new object[] { "FileODC", StiControlsWpfImages.Dictionary.ResourceOdc(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypeCalcFile").Replace("...", "") },
                    new object[] { "FileODW", StiControlsWpfImages.Dictionary.ResourceOdt(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypeWriterFile").Replace("...", "") },
                    new object[] { "FileData", StiControlsWpfImages.Dictionary.ResourceData(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypeDataFile").Replace("...", "") },
                    new object[] { "FileImage", StiControlsWpfImages.Dictionary.ResourceImage(StiImageSize.Small), StiLocalization.Get("Export", "ExportTypeImageFile").Replace("...", "") }
                });
            }

            // Wraps each entry in a combo item showing its icon and caption; the panel is not
            // hit-testable, so clicks go to the combo item itself.
            foreach (object[] type in types)
            {
                var image = ((StiScaleImage)type[1]).ToImage();
                image.Margin = new Thickness(4, 0, 4, 0);

                var text = new StiLabelDefault
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = (string)type[2],
                };

                var stackPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    IsHitTestVisible = false
                };

                stackPanel.Children.Add(image);
                stackPanel.Children.Add(text);

                // Tag keeps the string key, so the selected item can be mapped back to shareType
                // without reading its visual content.
                var comboBoxItem = new StiComboBoxItem
                {
                    Tag = type[0],
                    Content = stackPanel
                };

                this.comboBoxResultType.Items.Add(comboBoxItem);
            }
        }

        private void ShowProgressText(string message)
        {
            this.progress.IsActive = true;
            this.textProgress.Visibility = Visibility.Visible;
            this.textProgress.Text = message;
        }

        /// <summary>
        /// Marshals to the UI thread through the dispatcher, so the upload progress callback can
        /// call it from any thread.
        /// </summary>
        private void UpdateProgressText(string message)
        {
            this.textProgress.Dispatcher.Invoke(() => this.textProgress.Text = message);
        }

        private void HideProgress()
        {
            this.progress.IsActive = false;
            this.textProgress.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Empty content is skipped. Server errors are shown next to the window instead of being
        /// thrown, so a failed thumbnail does not stop the Save sequence.
        /// </summary>
        private async Task SaveThumbnailAsync(string itemKey, byte[] content)
        {
            try
            {
                if (content.Length != 0)
                {
                    Stimulsoft.Server.Objects.StiReportCommands.SaveThumbnail saveThumbnail = new Stimulsoft.Server.Objects.StiReportCommands.SaveThumbnail()
                    {
                        ItemKey = itemKey,
                        Content = content
                    };
                    await Stimulsoft.Accounts.Wpf.StiUserInfo.Connection.RunCommandAsync(saveThumbnail);
                }
            }
            catch (StiServerException ex)
            {
                ErrorProviderHelper.ShowError2(this, ex.Message, System.Windows.Controls.Primitives.PlacementMode.Right);
            }
        }

        /// <summary>
        /// Produces a PNG of the first page and stores it as the item's thumbnail.
        /// </summary>
        private async Task RenderReportThumbnail()
        {
            try
            {
                // Yields briefly so the progress text set just before can be painted.
                await Task.Delay(10);

                var report = (StiReport)Report;
                // Renders only when the report is neither rendered nor a loaded document.
                // StopBeforePage is limited to 1 to render the first page only, then restored to
                // its earlier value.
                if (report.IsRendered == false && report.IsDocument == false)
                {
                    int stopBeforePage = report.StopBeforePage;
                    report.StopBeforePage = 1;
                    report.Render(false);
                    report.StopBeforePage = stopBeforePage;
                }

                // A page range of 0 exports just the first page.
                var pngSetting = new StiPngExportSettings
                {
                    PageRange = new StiPagesRange(0)
                };

                using (MemoryStream stream = new MemoryStream())
                {
                    report.ExportDocument(StiExportFormat.ImagePng, stream, pngSetting);
                    await SaveThumbnailAsync(ReportItemKey, stream.ToArray());
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true only when the user confirms and the cloud save dialog returns true with a
        /// non-empty item key. On any other outcome it closes this window and returns false.
        /// </summary>
        private bool ShowMessageCloudSave()
        {
            var result = StiMessageBox.Show(this, StiLocalization.Get("Messages", "ShareYourReportYouShouldSave"), StiLocalization.Get("Cloud", "ShareWindowTitleNew"), MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
            if (result == MessageBoxResult.OK)
            {
                // The screen position of this window's corner is passed so the save dialog opens
                // over it.
                var screenPoint = this.PointToScreen(new Point(0, 0));
                var intPtr = new WindowInteropHelper(this).Handle;

                // The save dialog receives this window's report, and the key it produces replaces
                // ReportItemKey for the following BuildAsync.
                var window = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudSaveWindow(this.Report, null, null);

                var dialogResult = window.ShowDialog(intPtr, screenPoint.X, screenPoint.Y);
                if (dialogResult == true && !string.IsNullOrEmpty(window.ReportItemKey))
                {
                    this.IsReportSaveCloud = true;
                    this.ReportItemKey = window.ReportItemKey;
                }
                else
                {
                    Close();
                    return false;
                }
            }
            else
            {
                Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serializes the whole report only to compare its byte count with the quota. The warning
        /// has no owner window, and false stops the caller.
        /// </summary>
        private bool CheckMaxFileSize()
        {
            var countBytes = GetCountByte(this.Report);
            var maxFileSize = StiQuotaHelper.GetMaxFileSize();
            if (countBytes.Length > maxFileSize)
            {
                string quotaText = StiQuotaHelper.GetQuotaMaximumFileSizeExceededText(maxFileSize);
                StiMessageBox.Show(null, quotaText, MessageBoxImage.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves the report to a byte array while keeping ReportFile as it was before the save
        /// call.
        /// </summary>
        private byte[] GetCountByte(IStiReport report)
        {
            var stiReport = report as StiReport;
            var fileName = stiReport.ReportFile;
            var byteInfo = stiReport.SaveToByteArray();
            stiReport.ReportFile = fileName;
            return byteInfo;
        }

        /// <summary>
        /// Uploads the serialized template to itemReport.Key under the label "Sharing". Server
        /// errors are shown but not rethrown, so Save goes on to send the share settings.
        /// </summary>
        private async Task UploadCloudReport()
        {
            var byteInfo = GetCountByte(Report);

            try
            {
                await StiItemsHelper.UploadReportTemplateAsync(itemReport.Key, byteInfo, "Sharing", this.ProgressUploadReport);
            }
            catch (StiServerException ex)
            {
                StiMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Maps upload progress onto the 10–80% part of the bar: 10 + (80 − 10) / 100 × progress ×
        /// 100 = 10 + 70 × progress. For example, a progress of 0.5 gives 45, 0 gives 10 and 1
        /// gives 80.
        /// </summary>
        private bool ProgressUploadReport(float progress)
        {
            int progressValue = (int)Math.Round(fullValuThumbnailProcess + (fullValuSaveCloudReportProcess - fullValuThumbnailProcess) / 100 * progress * 100);
            this.UpdateProgressText($"{textStateProgress} {progressValue}%");

            return false;
        }

        /// <summary>
        /// Sets a native window handle as the owner before showing the window modally; "new" hides
        /// the base ShowDialog rather than overriding it.
        /// </summary>
        public new bool? ShowDialog(IntPtr intPtr)
        {
            var interopHelper = new WindowInteropHelper(this);
            interopHelper.Owner = intPtr;
            return ShowDialog();
        }

        /// <summary>
        /// The link box and embed code use the full URL with its format suffix. The Twitter and
        /// Facebook links use the bare base URL, and the Twitter link adds the report name. The QR
        /// code encodes the full link.
        /// </summary>
        private void BuildUIShareUrl(string baseUrl)
        {
            var reportName = ((StiReport)Report).ReportName;

            this.textBoxLinkShare.Text = GetFullUrl(baseUrl);

            this.textBoxEmbedCode.Text = "<iframe src = \"" + this.textBoxLinkShare.Text + "\" style='width:800px; height:600px; overflow:hidden; border: 1px solid gray;'></iframe>";

            this.textBoxTwitter.Text = "https://twitter.com/intent/tweet?url=" + baseUrl + "&via=stimulsoft&text=" + reportName;

            this.textBoxFacebook.Text = "https://www.facebook.com/sharer/sharer.php?u=" + baseUrl;

            this.BuildUIQRCode(this.textBoxLinkShare.Text);
        }

        /// <summary>
        /// Appends a path suffix for the chosen format. For example, a base U with "FilePDF" gives
        /// U + "/pdf". "FileDocument" or an unknown type returns the base URL unchanged.
        /// </summary>
        private string GetFullUrl(string baseUrl)
        {
            string fullUrl = "";

            switch (shareType)
            {
                case "FileDocument":
                    fullUrl = "";
                    break;
                case "FilePDF":
                    fullUrl = "/pdf";
                    break;
                case "FileXPS":
                    fullUrl = "/xps";
                    break;
                case "FilePowerPoint":
                    fullUrl = "/powerpoint";
                    break;
                case "FileHTML":
                    fullUrl = "/html";
                    break;
                case "FileTXT":
                    fullUrl = "/text";
                    break;
                case "FileRTF":
                    fullUrl = "/richtext";
                    break;
                case "FileExcel":
                    fullUrl = "/excel";
                    break;
                case "FileWord":
                    fullUrl = "/word";
                    break;
                case "FileODC":
                    fullUrl = "/opendocumentcalc";
                    break;
                case "FileODW":
                    fullUrl = "/opendocumentwriter";
                    break;
                case "FileData":
                    fullUrl = "/data";
                    break;
                case "FileImage":
                    fullUrl = "/image";
                    break;
            }

            return baseUrl + fullUrl;
        }

        /// <summary>
        /// Disables the whole window while it loads, then reads the item and its share from the
        /// server.
        /// </summary>
        private async Task BuildAsync()
        {
            windowContent.IsEnabled = false;
            this.buttonShare.IsEnabled = false;
            this.progress.IsActive = true;

            try
            {
                // An empty key skips the server calls, which leaves itemReport null and Save
                // disabled.
                if (!string.IsNullOrEmpty(ReportItemKey))
                {
                    StiItem item = await StiUserInfo.Connection.Items.GetByKeyAsync(ReportItemKey);
                    this.itemReport = item as StiReportTemplateItem;
                    if (this.itemReport != null)
                    {
                        var share = await this.itemReport.GetShareAsync();
                        // SetShareLevel runs CheckState before itemReport is assigned, so the Save
                        // state is computed again at the end of this method.
                        SetShareLevel(share.Level);
                        allowOpenLink = share.Level != StiShareLevel.Private;

                        this.shareBaseUrl = share.Url;
                        this.BuildUIShareUrl(share.Url);
                        // This runs after SetShareLevel, so for a share without an expiry it
                        // overrides the panel enabling that CheckState applied to non-private
                        // levels.
                        if (share.Expiries != null)
                        {
                            this.panelExpires.IsEnabled = true;
                            this.dateTimePickerExpires.CurrentlySelectedDate = share.Expiries.Value;
                            this.dateTimePickerExpiresCheckBox.IsChecked = true;
                        }
                        else
                        {
                            this.panelExpires.IsEnabled = false;
                        }
                    }
                }
            }
            catch (StiServerException ex)
            {
                // An item outside the user's workspace leads to an offer to save the report to the
                // cloud. On success, BuildAsync runs again with the new key.
                if (ex.Notice != null && ex.Notice.Arguments.Contains("You can get only item in your workspace!"))
                {
                    bool isOk = ShowMessageCloudSave();
                    if (isOk)
                        await BuildAsync();
                }
                else
                {
                    StiMessageBox.Show(ex.Message);
                }
            }

            // Re-enables the window on every path. Save is enabled only when both the item and a
            // level are known.
            this.progress.IsActive = false;
            windowContent.IsEnabled = true;
            this.buttonShare.IsEnabled = this.itemReport != null && this.shareLevel != null;
        }

        /// <summary>
        /// A blank URL clears the image. Any failure while drawing the code also clears it.
        /// </summary>
        private void BuildUIQRCode(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                imageQRCode.Source = null;
                return;
            }

            try
            {
                var mem = new MemoryStream();

                // The QR module size is 3 scaled by the UI factor and truncated to an integer. For
                // example, a factor of 1.5 gives (int)4.5 = 4.
                var image = StiQRCodeBarCodeType.GetBarcodeImage(url, (int)(3 * Base.StiScaleUI.Factor));
                if (image != null)
                {
                    image.ConvertAndSave(mem, ImageFormat.Png);
                    // Rewinds the stream so BitmapImage reads the PNG from its first byte.
                    mem.Position = 0;

                    var bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = mem;
                    bitmapImage.EndInit();

                    // Sizes the image control to the bitmap's pixel size so the code is not
                    // stretched.
                    imageQRCode.Width = image.Width;
                    imageQRCode.Height = image.Height;
                    imageQRCode.Source = bitmapImage;
                }
            }
            catch
            {
                imageQRCode.Source = null;
            }
        }

        /// <summary>
        /// Returns the same captions BuildResultTypes shows, keyed by the same tags, and an empty
        /// string for an unknown tag.
        /// </summary>
        private string GetNameResultType(string resultType)
        {
            switch (resultType)
            {
                case "FileDocument":
                    return StiLocalization.Get("FormViewer", "DocumentFile").Replace("...", "");

                case "FilePDF":
                    return StiLocalization.Get("Export", "ExportTypePdfFile").Replace("...", "");

                case "FileXPS":
                    return StiLocalization.Get("Export", "ExportTypeXpsFile").Replace("...", "");

                case "FilePowerPoint":
                    return StiLocalization.Get("Export", "ExportTypePpt2007File").Replace("...", "");

                case "FileHTML":
                    return StiLocalization.Get("Export", "ExportTypeHtmlFile").Replace("...", "");

                case "FileTXT":
                    return StiLocalization.Get("Export", "ExportTypeTxtFile").Replace("...", "");

                case "FileRTF":
                    return StiLocalization.Get("Export", "ExportTypeRtfFile").Replace("...", "");

                case "FileExcel":
                    return StiLocalization.Get("Export", "ExportTypeExcelFile").Replace("...", "");

                case "FileWord":
                    return StiLocalization.Get("Export", "ExportTypeWord2007File").Replace("...", "");

                case "FileODC":
                    return StiLocalization.Get("Export", "ExportTypeCalcFile").Replace("...", "");

                case "FileODW":
                    return StiLocalization.Get("Export", "ExportTypeWriterFile").Replace("...", "");

                case "FileData":
                    return StiLocalization.Get("Export", "ExportTypeDataFile").Replace("...", "");

                case "FileImage":
                    return StiLocalization.Get("Export", "ExportTypeImageFile").Replace("...", "");
            }

            return "";
        }
        
        /// <summary>
        /// Calls CheckState first, then clears all three level buttons and checks only the one for
        /// the new level.
        /// </summary>
        private void SetShareLevel(StiShareLevel value)
        {
            this.shareLevel = value;
            this.CheckState();

            this.buttonPrivateShare.IsChecked = false;
            this.buttonTeamShare.IsChecked = false;
            this.buttonPublicShare.IsChecked = false;

            switch (this.shareLevel)
            {
                case StiShareLevel.Private:
                    this.buttonPrivateShare.IsChecked = true;
                    break;

                case StiShareLevel.Team:
                    this.buttonTeamShare.IsChecked = true;
                    break;

                case StiShareLevel.Public:
                    this.buttonPublicShare.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Save is enabled only once a level has been chosen and the item is loaded. A private level disables the expiry,
        /// format and link tabs, while a null level leaves them enabled.
        /// </summary>
        private void CheckState()
        {
            this.buttonShare.IsEnabled = this.shareLevel != null && this.itemReport != null;
            this.panelExpires.IsEnabled = this.comboBoxResultType.IsEnabled = this.animatedTabControl.IsEnabled = this.shareLevel != StiShareLevel.Private;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Defers the server work with a 50 ms timer so the window can appear before the login
        /// check and loading start.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            var timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(50)
            };
            timer.Tick += TimerLoaded_Tick;
            timer.Start();
        }

        private async void TimerLoaded_Tick(object sender, EventArgs e)
        {
            var timer = (DispatcherTimer)sender;
            // Stops the timer at once so this handler runs a single time.
            timer.Stop();

            var intPtr = new WindowInteropHelper(this).Handle;

            // If the user is not logged in, the window closes without loading anything.
            if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(intPtr))
            {
                this.Close();
                return;
            }

            // With no item key, the user is asked to save the report first; a refusal closes the
            // window.
            if (string.IsNullOrEmpty(ReportItemKey))
            {
                ShowMessageCloudSave();
            }

            // Restores the last saved result type, defaulting to "FileDocument". Selecting the
            // matching item raises SelectionChanged, which rebuilds the URLs. If no item has that
            // tag, nothing is selected and shareType keeps the saved value.
            this.shareType = StiSettings.GetStr("ShareWindow", "ResultType", "FileDocument");
            foreach (StiComboBoxItem item in this.comboBoxResultType.Items)
            {
                if (item.Tag as string == this.shareType)
                {
                    this.comboBoxResultType.SelectedItem = item;
                    break;
                }
            }

            await BuildAsync();
            // Runs after loading so the quota warning appears as soon as the window is ready.
            CheckMaxFileSize();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Stores the window's state; the constructor restores it through LoadStateWindow.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this);
        }

        /// <summary>
        /// Save runs in this order: quota check, thumbnail, template upload, settings write, then
        /// the share settings call. The controls are disabled throughout and restored in the
        /// finally block.
        /// </summary>
        private async void ButtonShare_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A report over the quota stops before any upload or server change.
                if (!this.CheckMaxFileSize())
                    return;

                this.windowContent.IsEnabled = false;
                this.buttonShare.IsEnabled = false;
                this.buttonCancel.IsEnabled = false;

                // Turns off the indefinite progress indicator and shows a percentage text instead.
                this.progress.IsActive = false;
                this.ShowProgressText(this.textStateProgress + " 0%");

                // Lets the UI paint "0%" before moving to the thumbnail percentage.
                await Task.Delay(10);
                this.UpdateProgressText($"{textStateProgress} {fullValuThumbnailProcess}%");

                // Thumbnail work shows 10%, the upload callback moves the text from 10% to 80%,
                // and the next line fixes it at 80%.
                await this.RenderReportThumbnail();
                await this.UploadCloudReport();

                this.UpdateProgressText($"{textStateProgress} {fullValuSaveCloudReportProcess}%");

                // Reloads the settings before changing this one key and saving, so the stored file
                // is rewritten from its current contents.
                StiSettings.Load();
                StiSettings.Set("ShareWindow", "ResultType", this.shareType);
                StiSettings.Save();

                // Sends an expiry only when its checkbox is ticked; otherwise Expiries is null.
                var settings = new StiShareSettings
                {
                    Expiries = this.dateTimePickerExpiresCheckBox.IsChecked == true ? (DateTime?)this.dateTimePickerExpires.CurrentlySelectedDate : null,
                    Level = this.shareLevel.GetValueOrDefault()
                };
                await this.itemReport.SetShareAsync(settings);

                this.UpdateProgressText(this.textStateProgress + " 100%");

                await Task.Delay(100);

                // After saving, the social tab at index 4 opens the Twitter link and the tab at
                // index 3 opens the Facebook link.
                if (this.animatedTabControl.SelectedIndex == 4)
                {
                    Process.Start(this.textBoxTwitter.Text);
                }
                else if (this.animatedTabControl.SelectedIndex == 3)
                {
                    Process.Start(this.textBoxFacebook.Text);
                }

                // The share just saved decides whether the open-link buttons work from now on.
                allowOpenLink = shareLevel != StiShareLevel.Private;
            }
            catch (StiServerException ex)
            {
                StiMessageBox.Show(ex.Message);
            }
            finally
            {
                this.windowContent.IsEnabled = true;
                this.buttonShare.IsEnabled = true;
                this.buttonCancel.IsEnabled = true;
                this.HideProgress();
            }

            // Setting DialogResult closes the modal window with a true result.
            this.DialogResult = true;
        }

        /// <summary>
        /// Clipboard failures are ignored, for example when another process is holding the
        /// clipboard.
        /// </summary>
        private void ButtonCopyLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Clipboard.SetText(this.textBoxLinkShare.Text);
            }
            catch { }
        }

        private void ButtonTwitterCopyLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Clipboard.SetText(this.textBoxTwitter.Text);
            }
            catch { }
        }

        private void ButtonFacebookCopyLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Clipboard.SetText(this.textBoxFacebook.Text);
            }
            catch { }
        }

        private void ButtonCopyEmbedCode_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Clipboard.SetText(this.textBoxEmbedCode.Text);
            }
            catch { }
        }

        /// <summary>
        /// Asks the server for a new share URL, rebuilds every link from it and confirms with a
        /// message. With no item loaded, it only clears the indicator.
        /// </summary>
        private async void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.itemReport != null)
                {
                    this.progress.IsActive = true;
                    string shareBaseUrl = await this.itemReport.RefreshShareUrlAsync();
                    this.shareBaseUrl = shareBaseUrl;
                    this.BuildUIShareUrl(shareBaseUrl);
                    StiMessageBox.Show(this, StiLocalization.Get("Messages", "ShareURLOfTheItemHasBeenUpdated"), StiLocalization.Get("Cloud", "ShareWindowTitleNew"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (StiServerException ex)
            {
                StiMessageBox.Show(ex.Message);
            }
            finally
            {
                this.progress.IsActive = false;
            }
        }

        /// <summary>
        /// Opens the link through the shell's default handler only when allowOpenLink is set.
        /// Otherwise it shows a message chosen by StiLocalization.IsRu, not taken from the
        /// localization tables.
        /// </summary>
        private void ButtonOpenLink_Click(object sender, RoutedEventArgs e)
        {
            if (allowOpenLink)
            {
                Process.Start(this.textBoxLinkShare.Text);
            }
            else
            {
                var text = StiLocalization.IsRu
                    ? "Сохраните доступ к отчету, перед тем как открыть ссылку."
                    : "Save access to the report before opening the link.";

                StiMessageBox.Show(this, text, StiLocalization.Get("Cloud", "ShareWindowTitleNew"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Changes only the local state; nothing is sent to the server until Save.
        /// </summary>
        private void ButtonPrivateShare_Click(object sender, RoutedEventArgs e)
        {
            this.SetShareLevel(StiShareLevel.Private);
        }

        private void ButtonTeamShare_Click(object sender, RoutedEventArgs e)
        {
            this.SetShareLevel(StiShareLevel.Team);
        }

        private void ButtonPublicShare_Click(object sender, RoutedEventArgs e)
        {
            this.SetShareLevel(StiShareLevel.Public);
        }

        /// <summary>
        /// Marks the event handled so the selection change does not bubble to enclosing elements.
        /// It then rebuilds the links with the new format suffix from the stored base URL.
        /// </summary>
        private void ButtonResultType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            var item = this.comboBoxResultType.SelectedItem as StiComboBoxItem;
            this.shareType = item.Tag.ToString();
            this.BuildUIShareUrl(this.shareBaseUrl);
        }

        /// <summary>
        /// Uses the same allowOpenLink rule as the main link for the Twitter link.
        /// </summary>
        private void ButtonTwitterOpenLink_Click(object sender, RoutedEventArgs e)
        {
            if (allowOpenLink)
            {
                Process.Start(this.textBoxTwitter.Text);
            }
            else
            {
                var text = StiLocalization.IsRu 
                    ? "Сохраните доступ к отчету, перед тем как открыть ссылку."
                    : "Save access to the report before opening the link.";

                StiMessageBox.Show(this, text, StiLocalization.Get("Cloud", "ShareWindowTitleNew"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Uses the same allowOpenLink rule as the main link for the Facebook link.
        /// </summary>
        private void ButtonFacebookOpenLink_Click(object sender, RoutedEventArgs e)
        {
            if (allowOpenLink)
            {
                Process.Start(this.textBoxFacebook.Text);
            }
            else
            {
                var text = StiLocalization.IsRu
                    ? "Сохраните доступ к отчету, перед тем как открыть ссылку."
                    : "Save access to the report before opening the link.";

                StiMessageBox.Show(this, text, StiLocalization.Get("Cloud", "ShareWindowTitleNew"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        #endregion

        /// <summary>
        /// In the designer, only the XAML is initialized and the setup below is skipped.
        /// </summary>
        public StiCloudShareWindow(StiReport report, string reportItemKey)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            StiWindowHelper.LoadStateWindow(this);
            this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Designer.Share;
            this.Report = report;
            this.ReportItemKey = reportItemKey;
            // The expiry picker defaults to one day from now; it takes effect only if its checkbox
            // is ticked.
            this.dateTimePickerExpires.CurrentlySelectedDate = DateTime.Now.AddDays(1);
            // Report must be assigned first, because BuildResultTypes reads ContainsForm from it.
            this.BuildResultTypes();
            this.Localize();
            // Hides the minimize and maximize buttons once the native window handle exists.
            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
            this.DoScaling();

            // The interpretation-mode notice stays visible only when the report's calculation mode
            // is Compilation; in any other mode it is collapsed.
            if (((StiReport)this.Report).CalculationMode != StiCalculationMode.Compilation)
            {
                this.separatorInfo.Visibility = this.panelInfo.Visibility = Visibility.Collapsed;
            }
        }
    }
}

/*
 * Shows an exception report window: the constructor fills read-only fields from the exception, the
 * licence key and a generated report number, then applies localized labels and theme brushes. The
 * copy, save and send handlers each call GetExceptionString, which reads the current text box
 * contents. Any text the user has entered in the information or user name boxes at that moment
 * goes into the report. Send is offered only when a server URL is configured, and the window
 * closes itself only after a successful send or on Escape or Close.
 */
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Markup.Xaml;
using Avalonia.Platform.Storage;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Stimulsoft.Report.Viewer.Avalonia.MessageBox;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Report.Viewer.Avalonia.Exceptions
{
    public partial class StiExceptionWindow : Window
    {
        /// <summary>
        /// Delegates with a new, never-thrown Exception, so the window shows that exception's
        /// default message while source and stack trace stay empty.
        /// </summary>
        public StiExceptionWindow() : this(new global::System.Exception())
        {
        }

        public StiExceptionWindow(global::System.Exception exception)
        {
            // Must run first, because every named control used below is created by it.
            InitializeComponent();
            this.Icon = Helpers.StiWindowIconHelper.Get();
            Images.StiScaleImagesHelper.InitImage(Images.StiReportViewerImages.Actions.Warning64(), this.imageWarning, StiScaleImageMode.Scaling, false);

            // The version may be null when no assembly is found, in which case the version box
            // keeps its default text.
            var version = Assembly.GetAssembly(GetType())?.GetName().Version;
            var date = global::System.DateTime.Now;
            var random = new global::System.Random().Next(10000000, 99999999);
            // Year, month and day are joined without zero padding, so month 3 and day 7 add just
            // "3" and "7", followed by an eight-digit random value from 10000000 to 99999998, as
            // the upper bound of Next is exclusive.
            this.textBoxNumber.Text = $"{date.Year}{date.Month}{date.Day}{random}";
            this.textBoxMessage.Text = exception.Message;

            this.textBoxApplication.Text = global::System.Windows.Forms.Application.ProductName;
            if (version != null)
                this.textBoxVersion.Text = $"Version: {version.Major}.{version.Minor}.{version.Build} from 25 August 2026";

            this.TextBoxMessage.Text = exception.Message;
            this.textBoxSource.Text = exception.Source;
            this.textBoxStackTrace.Text = exception.StackTrace;

            // When the licence key carries a user name, that name is shown and locked. Otherwise
            // the box stays editable, and whatever is typed there is passed to the send call.
            var key = StiLicenseKey.Get(StiLicense.Key);

            if (key != null && !string.IsNullOrEmpty(key.UserName))
            {
                this.textBoxUserName.Text = key.UserName;
                this.textBoxUserName.IsReadOnly = true;
            }

            // The send button is hidden unless StiExceptionProvider.ServerUrl is set, so the send
            // handler can only run when a server URL is present.
            this.buttonSend.IsVisible = !string.IsNullOrEmpty(StiExceptionProvider.ServerUrl);
            this.buttonSaveToFile.Content = StiScaleImagesHelper.ToImage(StiReportViewerImages.Actions.SaveFile());
            this.buttonCopyToClipboard.Content = StiScaleImagesHelper.ToImage(StiReportViewerImages.Editor.ClipboardCopy());

            // Both run after the values are filled; they set only captions, tooltips and brushes,
            // never field contents.
            Localize();
            DoTheming();
        }

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("ExceptionProvider", "ExceptionReport");

            ToolTip.SetTip(this.buttonSaveToFile, StiLocalization.Get("ExceptionProvider", "SaveToFile"));
            ToolTip.SetTip(this.buttonCopyToClipboard, StiLocalization.Get("HelpDesigner", "CopyToClipboard"));

            this.buttonSend.Content = StiLocalization.Get("A_WebViewer", "ButtonSend");
            this.buttonClose.Content = StiLocalization.Get("Buttons", "Close");

            this.tabItemGeneral.Header = StiLocalization.Get("ExceptionProvider", "General");
            this.tabItemException.Header = StiLocalization.Get("ExceptionProvider", "Exception");

            this.textBlockApplication.Text = StiLocalization.Get("PropertyEnum", "StiFontIconGroupWebApplicationIcons");
            this.textBlockVersion.Text = StiLocalization.Get("PropertyMain", "Version");
            this.textBlockInformation.Text = StiLocalization.Get("ExceptionProvider", "PleaseEnterDetailedInformation");
            this.textBlockMessage.Text = StiLocalization.Get("ExceptionProvider", "Message");
            this.textBlockSource.Text = StiLocalization.Get("ExceptionProvider", "Source");
            this.textBlockStackTrace.Text = StiLocalization.Get("ExceptionProvider", "StackTrace");
            this.textBlockNumber.Text = StiLocalization.Get("ExceptionProvider", "Number");
            // The localized user name label has its colons stripped before display.
            this.textBlockUserName.Text = StiLocalization.Get("Cloud", "labelUserName").Replace(":", "");
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;

            this.textBlockApplication.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.textBlockVersion.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.textBlockUserName.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.textBlockNumber.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.textBlockInformation.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.textBlockMessage.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.textBlockSource.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.textBlockStackTrace.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// Builds the plain-text report in sections: a customer explanation only when the
        /// information box is non-empty, then general info, exception info and assemblies. Each
        /// section ends with a blank line, and all values come from the current text boxes.
        /// </summary>
        private string GetExceptionString()
        {
            var builder = new global::System.Text.StringBuilder();

            if (!string.IsNullOrEmpty(this.textBoxInformation.Text))
            {
                builder
                    .AppendLine("[Customer Explanation]")
                    .AppendLine(this.textBoxInformation.Text)
                    .AppendLine();
            }

            builder
                .AppendLine("[General Info]")

                .AppendLine($"Application: {this.textBoxApplication.Text}")
                .AppendLine($"Version:     {this.textBoxVersion.Text}")
                .AppendLine($"MachineName: {(global::System.Environment.MachineName)}")
                .AppendLine($"OSVersion:   {this.textBoxUserName.Text}")
                .AppendLine($"UserName:    {(global::System.Environment.UserName)}")

                .AppendLine();

            builder
                .AppendLine("[Exception Info]")
                .AppendLine($"Message:     {this.textBoxMessage.Text}")
                .AppendLine()
                .AppendLine($"Source:      {this.textBoxSource.Text}")
                .AppendLine()
                .AppendLine("StackTrace:")
                .AppendLine(this.textBoxStackTrace.Text)
                .AppendLine();

            builder.AppendLine("[Assemblies]");
            // Lists the entry assembly's referenced assemblies, sorted by name, one per line; if
            // there is no entry assembly, the [Assemblies] header is left with no entries.
            Assembly.GetEntryAssembly()?.GetReferencedAssemblies().OrderBy(x => x.Name).ToList().ForEach(x => builder.AppendLine($"{x.Name}, Version = {x.Version}"));

            return builder.ToString();
        }
        #endregion

        #region Events
        /// <summary>
        /// Escape closes the window and marks the key as handled so it goes no further.
        /// </summary>
        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close(false);
            }
        }

        /// <summary>
        /// Clipboard failures are swallowed, and with no clipboard available the click does
        /// nothing.
        /// </summary>
        private async void ButtonCopyToClipboardClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.Clipboard != null)
                    await this.Clipboard.SetTextAsync(GetExceptionString());
            }

            catch
            {
            }
        }

        /// <summary>
        /// The save dialog opens through the application's main window storage provider, so it
        /// works only under a classic desktop lifetime with a main window; otherwise the click does
        /// nothing, and any error is swallowed.
        /// </summary>
        private async void ButtonSaveToFileClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (global::Avalonia.Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop &&
                    desktop.MainWindow != null)
                {
                    var options = new FilePickerSaveOptions
                    {
                        Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save")),
                        FileTypeChoices = new List<FilePickerFileType>
                        {
                            new FilePickerFileType("Text Files") { Patterns = new[] { "*.txt" } }
                        }
                    };

                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(options);

                    // A null file means the user cancelled the picker.
                    if (file == null) 
                        return;

                    using var stream = await file.OpenWriteAsync();
                    // Declared after the stream, so at the end of the scope the writer is disposed
                    // first, flushing its buffered text into the stream before the stream itself
                    // is closed.
                    using var writer = new StreamWriter(stream);
                    writer.Write(GetExceptionString());
                }
            }
            catch
            {
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sends the user name, message, full report text and generated number. On success a
        /// message box is shown and the window closes; on failure the window stays open so the
        /// report can still be copied or saved.
        /// </summary>
        private async void ButtonSend_Click(object sender, RoutedEventArgs e)
        {
            if (await StiExceptionProviderHelper.SendAsync(this.textBoxUserName.Text, this.textBoxMessage.Text, GetExceptionString(), this.textBoxNumber.Text))
            {
                await StiMessageBox.ShowAsync(this, 
                    StiLocalization.Get("ExceptionProvider", "SendErrorSuccess"), "", 
                    StiMessageBoxButton.OK, StiMessageBoxImage.Error);
                this.Close();
            }
            else
            {
                await StiMessageBox.ShowAsync(this, 
                    StiLocalization.Get("ExceptionProvider", "SendErrorFailed"), "",
                    StiMessageBoxButton.OK, StiMessageBoxImage.Error);
            }
        }
        #endregion

        #region Avalonia Stuff
        /// <summary>
        /// Private holder for a name and a version string.
        /// </summary>
        private class StiInfoItem
        {
            #region Properties
            public string Name { get; set; }

            public string Version { get; set; }
            #endregion
        }
        #endregion
    }
}

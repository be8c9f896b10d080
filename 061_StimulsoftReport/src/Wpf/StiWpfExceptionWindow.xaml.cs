using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// The exception report that the exception preview window opens: the message, the application and
    /// its version, a number for the report, the exception's source and stack trace and the
    /// assemblies loaded; the report can be saved to a text file or copied to the clipboard.
    /// </summary>
    public partial class StiWpfExceptionWindow
    {
        public StiWpfExceptionWindow(Exception exception)
        {
            this.InitializeComponent();

            if (exception == null)
                exception = new Exception();

            StiReportWpfImages.InitImage(this.imageWarning, StiReportWpfImages.MessageBox.Warning(), false);

            // The date parts are not zero-padded; eight random digits follow them.
            var date = DateTime.Now;
            var random = new Random().Next(10000000, 99999999);
            this.textBoxNumber.Text = $"{date.Year}{date.Month}{date.Day}{random}";

            var entry = Assembly.GetEntryAssembly();
            this.textBoxApplication.Text = entry?.GetName().Name;
            var version = entry?.GetName().Version;
            if (version != null)
                this.textBoxVersion.Text = $"{version.Major}.{version.Minor}.{version.Build}";

            this.textBoxMessage.Text = exception.Message;
            this.textBoxExceptionMessage.Text = exception.Message;
            this.textBoxSource.Text = exception.Source;
            this.textBoxStackTrace.Text = exception.StackTrace;

            this.listViewAssemblies.ItemsSource = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetName())
                .OrderBy(n => n.Name)
                .Select(n => new StiInfoItem { Name = n.Name, Version = n.Version?.ToString() })
                .ToList();

            Localize();
        }

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("ExceptionProvider", "ExceptionReport");

            this.tabItemGeneral.Header = StiLocalization.Get("ExceptionProvider", "General");
            this.tabItemException.Header = StiLocalization.Get("ExceptionProvider", "Exception");
            this.tabItemAssemblies.Header = StiLocalization.Get("ExceptionProvider", "Assemblies");

            this.textBlockApplication.Text = StiLocalization.Get("ExceptionProvider", "Application");
            this.textBlockVersion.Text = StiLocalization.Get("PropertyMain", "Version");
            this.textBlockUserName.Text = StiLocalization.Get("Cloud", "labelUserName").Replace(":", "");
            this.textBlockNumber.Text = StiLocalization.Get("ExceptionProvider", "Number");
            this.textBlockInformation.Text = StiLocalization.Get("ExceptionProvider", "PleaseEnterDetailedInformation");
            this.textBlockMessage.Text = StiLocalization.Get("ExceptionProvider", "Message");
            this.textBlockSource.Text = StiLocalization.Get("ExceptionProvider", "Source");
            this.textBlockStackTrace.Text = StiLocalization.Get("ExceptionProvider", "StackTrace");

            this.columnName.Header = StiLocalization.Get("PropertyMain", "Name");
            this.columnVersion.Header = StiLocalization.Get("PropertyMain", "Version");

            this.buttonSaveToFile.Content = StiLocalization.Get("ExceptionProvider", "SaveToFile");
            this.buttonCopyToClipboard.Content = StiLocalization.Get("HelpDesigner", "CopyToClipboard");
            this.buttonClose.Content = StiLocalization.Get("Buttons", "Close");
        }

        /// <summary>
        /// The plain-text report that is saved and copied; it reads the boxes as they are, so what the
        /// user typed is included.
        /// </summary>
        private string GetExceptionString()
        {
            var builder = new StringBuilder();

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
                .AppendLine($"Number:      {this.textBoxNumber.Text}")
                .AppendLine($"MachineName: {Environment.MachineName}")
                .AppendLine($"OSVersion:   {Environment.OSVersion}")
                .AppendLine($"UserName:    {this.textBoxUserName.Text}")
                .AppendLine();

            builder
                .AppendLine("[Exception Info]")
                .AppendLine($"Message:     {this.textBoxExceptionMessage.Text}")
                .AppendLine()
                .AppendLine($"Source:      {this.textBoxSource.Text}")
                .AppendLine()
                .AppendLine("StackTrace:")
                .AppendLine(this.textBoxStackTrace.Text)
                .AppendLine();

            builder.AppendLine("[Assemblies]");
            foreach (StiInfoItem item in this.listViewAssemblies.Items)
                builder.AppendLine($"{item.Name}, Version = {item.Version}");

            return builder.ToString();
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog
            {
                Filter = "Text Files (*.txt)|*.txt",
                FileName = "Exception.txt"
            };
            if (dialog.ShowDialog(this) != true) return;

            try
            {
                File.WriteAllText(dialog.FileName, GetExceptionString());
            }
            catch
            {
            }
        }

        private void ButtonCopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Clipboard.SetText(GetExceptionString());
            }
            catch
            {
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}

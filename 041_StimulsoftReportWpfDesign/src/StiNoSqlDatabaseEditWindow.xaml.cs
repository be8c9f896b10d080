/*
 * Edits the name, alias and connection string of a NoSQL database in a dialog. The constructor
 * keeps the designer and database, shows the build button only for databases whose connection
 * string can be edited, then localizes the texts and sets the button images. OK closes with a true
 * DialogResult only when the name is not blank. Test connection either goes through the WCF
 * test-connection event, whose answer comes back through ApplyResultAfterTestConnection, or runs
 * the data adapter's test locally. The window never writes the text box values into the database
 * object; it exposes the boxes through properties instead.
 */
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WCFService;
using System.IO;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.Design;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiNoSqlDatabaseEditWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow, IStiTestConnecting
    {
        StiWpfDesignerControl designer;
        StiNoSqlDatabase database;

        public StiNoSqlDatabaseEditWindow(StiWpfDesignerControl designer, StiNoSqlDatabase database)
        {
            this.InitializeComponent();

            // In the designer surface nothing else runs, so designer and database stay null and
            // Localize, which dereferences database, is never reached.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;

            this.Name = StiWindowHelper.GetName(this);
            this.designer = designer;
            this.database = database;

            this.tbName.Focus();

            this.buttonBuildConnectionString.Visibility = database.CanEditConnectionString ? Visibility.Visible : Visibility.Collapsed;

            this.Localize();
            this.DoScaling();
        }

        /// <summary>
        /// Called with the reply of a WCF connection test; the bytes hold one nullable string, and
        /// a null or empty message shows no box.
        /// </summary>
        public void ApplyResultAfterTestConnection(byte[] data)
        {
            string resultString = null;
            using (MemoryStream ms = new MemoryStream(data))
            using (StiBinaryReader reader = new StiBinaryReader(ms))
            {
                resultString = reader.ReadNullableString();
            }

            if (!string.IsNullOrEmpty(resultString))
                StiMessageBox.Show(this, resultString);
        }

        public Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox TbName
        {
            get
            {
                return this.tbName;
            }
        }

        public Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox TbAlias
        {
            get
            {
                return this.tbAlias;
            }
        }

        public Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox TbConnectionString
        {
            get
            {
                return this.tbConnectionString;
            }
        }

        public void Localize()
        {
            this.labelName.Text = StiLocalization.Get("Report", "LabelName");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.lbConnectionString.Text = StiLocalization.Get("FormDatabaseEdit", "ConnectionString");
            this.checkBoxPromptUserNameAndPassword.Content = StiLocalization.Get("FormDatabaseEdit", "PromptUserNameAndPassword");
            // The tooltip holds a sample connection string from a connector built with a null
            // connection string; ButtonInfoConnectionStringClick later copies this text into the
            // connection string box.
            this.buttonInfoConnectionString.ToolTip = this.database.CreateNoSqlConnector(null).GetSampleConnectionString();
            // WPF marks access keys with '_' rather than '&', so the localized captions are
            // converted.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoScaling()
        {
            this.buttonClean.Content = StiControlsWpfImages.Editor.ClearContent().ToImage();
            this.buttonTestConnection.Content = StiControlsWpfImages.Actions.Check().ToImage();
            this.buttonInfoConnectionString.Content = StiControlsWpfImages.SystemParts.Information().ToImage();
            this.buttonBuildConnectionString.Content = StiControlsWpfImages.Actions.Build().ToImage();
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // A name made only of spaces counts as empty: the required-field error is shown, focus
            // returns to the name box and the dialog stays open.
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"),
                     StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.tbName.Focus();
                return;
            }

            this.DialogResult = true;
        }

        private void buttonTestClick(object sender, RoutedEventArgs e)
        {
            // When a WCF handler is registered, the connection string is packed into settings and
            // sent through it; the result arrives asynchronously via
            // ApplyResultAfterTestConnection rather than here.
            if (StiOptions.WCFService.WCFTestConnectionEventIsUsed)
            {
                byte[] settings = StiParseResultsHelper.ToServer.GetTestConnectionSettings(database, this.tbConnectionString.Text);
                StiOptions.WCFService.InvokeWCFTestConnection(this, designer, settings);
            }
            else
            {
                // Without WCF the adapter tests the typed connection string directly and its
                // message is shown at once.
                StiMessageBox.Show(this, database.GetDataAdapter().TestConnection(this.tbConnectionString.Text));
            }
        }

        private void buttonBuildClick(object sender, RoutedEventArgs e)
        {
            // The database's editor receives the current text and whatever it returns replaces the
            // box contents.
            this.tbConnectionString.Text = this.database.EditConnectionString(this.tbConnectionString.Text);
        }

        /// <summary>
        /// Lost focus bubbles up to the window, so the original source identifies the name box; the
        /// alias is then overwritten with the name each time, discarding any alias typed
        /// separately.
        /// </summary>
        private void WindowLostFocus(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource == this.tbName)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        private void ButtonCleanClick(object sender, RoutedEventArgs e)
        {
            this.tbConnectionString.Text = string.Empty;
        }

        private void ButtonInfoConnectionStringClick(object sender, RoutedEventArgs e)
        {
            // Copies the sample connection string shown in the tooltip into the box and focuses it
            // for editing.
            this.tbConnectionString.Text = this.buttonInfoConnectionString.ToolTip.ToString();
            this.tbConnectionString.Focus();
        }
    }
}

/*
 * Dialog that edits an EffiProz connection string. The constructor splits an incoming string into
 * the mode radio buttons and the catalog, user and password boxes. OK rebuilds a string from those
 * controls into ConnectionString for the caller. Test sends the rebuilt string to the server,
 * either through the WCF service option or, in web mode, as an asynchronous WebClient upload;
 * while a web test runs, ShowProgressBar locks every input and HideProgressBar unlocks them. A
 * cancel flag shared by the progress panel's button and the completion handler lets the user
 * discard a late reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Report.SL;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using Stimulsoft.Report.SL.MessageBox;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.Dictionary
{
    [DesignTimeVisibleAttribute(false)]
    public partial class EffiProzConnectionEditor : StiWindow, IStiAdditionalDatabase, IStiTestConnecting
    {
        #region IStiAdditionalDatabase.Properties
        public bool IsDataDict
        {
            get
            {
                return this.isDataDict;
            }
        }
        public string ConnectionString
        {
            get
            {
                return this.connectionString;
            }
        }
        public bool IsBreakedProgressInformation
        {
            get
            {
                return this.isBreakedProgressInformation;
            }
        }
        #endregion

        #region IStiAdditionalDatabase.Methods
        public void Localize()
        {
            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
            this.buttonTest.Content = StiLocalization.Get("Buttons", "Test");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the mode segment first, then catalog, user and password in that order. For
        /// example, File mode, catalog db1, user sa and password x give Connection
        /// Type=File;;Initial Catalog=db1;User=sa;Password=x, and the empty segment between the two
        /// semicolons matches no prefix in ParseConnectionString.
        /// </summary>
        private string GetConnectionString()
        {
            var result = new System.Text.StringBuilder();

            if (rbFile.IsChecked == true)
            {
                result.Append("Connection Type=File;");
            }
            else
            {
                result.Append("Connection Type=Memory;");
            }

            result.Append(";Initial Catalog=");
            result.Append(tDataSource.Text);
            result.Append(";User=");
            result.Append(tUser.Text);
            result.Append(";Password=");
            result.Append(tPassword.Text);

            return result.ToString();
        }

        /// <summary>
        /// Each segment is matched by its name prefix, and its value is taken at a fixed offset
        /// equal to the name plus the equals sign: 16 for Initial Catalog=, 5 for User= and 9 for
        /// Password=. For User=sa the length 7 exceeds 5, so Substring(5) yields sa, while a bare
        /// User= is skipped and leaves the box unchanged. Only a type ending in Memory changes a
        /// radio button; any other type keeps the current selection.
        /// </summary>
        private void ParseConnectionString(string connString)
        {
            // Null or empty input leaves every control at its initial value.
            if (string.IsNullOrEmpty(connString))
                return;

            var parameters = connString.Split(new char[] { ';' });
            if (parameters.Length == 0)
                return;

            foreach (var param in parameters)
            {
                if (param.StartsWith("Connection Type"))
                {
                    if (param.EndsWith("Memory"))
                    {
                        rbMemory.IsChecked = true;
                    }
                }

                else if (param.StartsWith("Initial Catalog"))
                {
                    if (param.Length > 16)
                    {
                        tDataSource.Text = param.Substring(16);
                    }
                }
                
                else if (param.StartsWith("User"))
                {
                    if (param.Length > 5)
                    {
                        tUser.Text = param.Substring(5);
                    }
                }

                else if (param.StartsWith("Password"))
                {
                    if (param.Length > 9)
                    {
                        tPassword.Text = param.Substring(9);
                    }
                }
            }
        }
        #endregion

        #region IStiTestConnecting.Members
        public void ShowProgressBar()
        {
            // Clearing the flag here stops a cancel from an earlier test from suppressing the
            // result of this one.
            this.isBreakedProgressInformation = false;
            this.testConnecting.ShowProgressBar();
                        
            // Every input and button is disabled, so the connection string cannot change and the
            // dialog cannot be confirmed or closed through its buttons while the request runs.
            this.tDataSource.IsEnabled = false;
            this.tUser.IsEnabled = false;
            this.tPassword.IsEnabled = false;
            this.rbMemory.IsEnabled = false;
            this.rbFile.IsEnabled = false;
            this.buttonTest.IsEnabled = false;
            this.buttonOk.IsEnabled = false;
            this.buttonCancel.IsEnabled = false;
        }

        public void HideProgressBar()
        {
            this.testConnecting.HideProgressBar();

            this.tDataSource.IsEnabled = true;
            this.tUser.IsEnabled = true;
            this.tPassword.IsEnabled = true;
            this.rbMemory.IsEnabled = true;
            this.rbFile.IsEnabled = true;
            this.buttonTest.IsEnabled = true;
            this.buttonOk.IsEnabled = true;
            this.buttonCancel.IsEnabled = true;
        }

        private void SendToServerTestConnection()
        {
            // The payload pairs a new EffiProz database object with a string built from the
            // current controls, so the test uses unsaved edits rather than ConnectionString.
            string data = StiParseResultsHelper.ToServer.GetTestConnectionSettings(new Report.Dictionary.StiEffiProzDatabase(), this.GetConnectionString());

            if (StiOptions.Silverlight.WCFService.UseWCFService)
            {
                // The dialog is passed as the IStiTestConnecting implementation for this test.
                StiOptions.Silverlight.WCFService.InvokeWCFTestConnection(this, data);
            }

            else if (designerControl.IsWeb())
            {
                // Only the web path shows the progress bar here; when neither WCF nor web mode
                // applies, pressing Test does nothing.
                ShowProgressBar();

                client = new System.Net.WebClient();
                client.UploadStringCompleted += new UploadStringCompletedEventHandler(webClientTestConnection_UploadStringCompleted);
                // The request goes to the designer's web URI with TestConnection appended, and its
                // reply arrives in webClientTestConnection_UploadStringCompleted.
                client.UploadStringAsync(new Uri(designerControl.WebUri + "TestConnection"), data);
            }
        }

        private void webClientTestConnection_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            client = null;
            this.HideProgressBar();

            // A failed request, or a test cancelled through the progress panel, shows nothing; in
            // both cases the controls have already been re-enabled above.
            if (e.Error == null && !this.IsBreakedProgressInformation)
            {
                this.ApplyResultAfterTestConnection(e.Result);
            }

            this.Focus();
        }

        public void ApplyResultAfterTestConnection(string xml)
        {            
            // An empty reply produces no message box.
            if (!string.IsNullOrEmpty(xml))
            {
                IStiMessageBox message = StiMessageBoxHelper.GetMessageBox();
                message.Show(StiParseResultsHelper.DecodeString(xml), this);
            }
        }
        #endregion

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // ConnectionString holds null unless OK was pressed, and it is filled before
            // DialogResult is set.
            this.connectionString = this.GetConnectionString();
            this.DialogResult = true;
        }

        private void buttonTestClick(object sender, RoutedEventArgs e)
        {
            // A test with no catalog is not sent; focus moves to the catalog box instead.
            if (tDataSource.Text.Length == 0)
            {
                tDataSource.Focus();
                return;
            }

            this.SendToServerTestConnection();
        }

        private bool isDataDict = false;
        private string connectionString = null;
        private bool isBreakedProgressInformation = false;
        private WebClient client = null;
        private StiSLDesignerControl designerControl;

        private void ThisWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops its further routing once Escape has been used to
                // close the window.
                e.Handled = true;
                this.Close();
            }
        }

        private void btCancelSendEMailClick(object sender, RoutedEventArgs e)
        {
            // The request itself keeps running. The flag only makes the completion handler discard
            // the result, and the cancel button is disabled after the first press.
            this.isBreakedProgressInformation = true;
            this.testConnecting.btCancelSendEMail.IsEnabled = false;
        }

        private void ThisClosed(object sender, EventArgs e)
        {
            // The key is the window Name plus TypeExpanded, the same key the constructor reads, so
            // the group reopens as the user left it.
            StiSettings.Set(this.Name, "TypeExpanded", this.groupBoxTypeConnection.IsExpanded);
            StiSettings.Save();
        }

        public EffiProzConnectionEditor(StiSLDesignerControl designerControl, string connString)
        {
            this.InitializeComponent();

            // At design time, construction stops before the connection string is parsed and before
            // any settings or handlers are touched.
            if (StiApplicationHelper.IsInDesignMode) return;

            this.designerControl = designerControl;
            this.ParseConnectionString(connString);

            this.testConnecting.btCancelSendEMail.Click += new RoutedEventHandler(btCancelSendEMailClick);
            // When no setting has been saved, the group defaults to expanded.
            this.groupBoxTypeConnection.IsExpanded = StiSettings.GetBool(this.Name, "TypeExpanded", true);
        }
    }
}

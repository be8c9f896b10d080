/*
 * A modal dialog that edits one connector object's settings and tokens and validates the
 * connection name before closing with a positive dialog result. The constructor copies the
 * connector's values into the text boxes. Each text box and the check box then write their value
 * straight back to the connector and call UpdateControlState. That method reads only the connector
 * to decide which fields and buttons are enabled. The three token buttons call the connector's own
 * fill or refresh methods and then refresh the controls from it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Help;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiQuickBooksDatabaseEditWindow : StiWindow
    {
        /// <summary>
        /// A null value means the dialog is creating a connection; any other value means an
        /// existing one is being edited, and that name is allowed to stay unchanged.
        /// </summary>
        private string originalName;
        private StiReport report;
        private StiDesignerControl designerControl;
        private StiQuickBooksConnector connector;
        /// <summary>
        /// Set when the name box gains focus, so the alias follows the name only if the two matched
        /// before the edit.
        /// </summary>
        private bool isEqualNameAlias = false;

        /// <summary>
        /// The connector is edited in place, so the caller's object already holds every change when
        /// either OK or Cancel closes the dialog.
        /// </summary>
        public StiQuickBooksDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName, StiQuickBooksConnector connector)
        {
            this.InitializeComponent();
            // Inside a designer surface, no arguments are stored and nothing is bound, which
            // leaves the dialog as its markup alone.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            // A null report falls back to the designer's current report, which the duplicate-name
            // check in buttonOKClick needs.
            this.report = report ?? designerControl.Report;
            this.originalName = originalName;
            this.designerControl = designerControl;
            this.connector = connector;
            Icon = StiDesignerIconHelper.Get();
            HelpUrl = StiHelpProvider.Report.DictionaryDatasources;

            Localize();

            this.checkBoxUseApp.IsChecked = connector.UseApp;
            this.textBoxClientId.Text = connector.ClientId;
            this.textBoxClientSecret.Text = connector.ClientSecret;
            this.textBoxRedirectUrl.Text = connector.RedirectURL;
            this.textBoxAuthorizationCode.Text = connector.AuthorizationCode;
            this.textBoxRealmId.Text = connector.RealmId;
            this.textBoxAccessToken.Text = connector.AccessToken;
            this.textBoxRefreshToken.Text = connector.RefreshToken;

            UpdateControlState();
        }

        public void Localize()
        {
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            labelName.Text = Loc.GetCleaned("Report", "LabelName");
            labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
        }

        /// <summary>
        /// In edit mode the OK button is always enabled, whatever the connector holds.
        /// </summary>
        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        /// <summary>
        /// The connector is the only source of state here: text is reloaded from it and every
        /// enabled flag is computed from it.
        /// </summary>
        private void UpdateControlState()
        {
            this.checkBoxUseApp.IsChecked = connector.UseApp;
            this.textBoxClientId.Text = connector.ClientId;
            this.textBoxClientSecret.Text = connector.ClientSecret;
            this.textBoxRedirectUrl.Text = connector.RedirectURL;
            this.textBoxAuthorizationCode.Text = connector.AuthorizationCode;
            this.textBoxRealmId.Text = connector.RealmId;
            this.textBoxAccessToken.Text = connector.AccessToken;
            this.textBoxRefreshToken.Text = connector.RefreshToken;

            // Client id, secret and redirect URL are editable only when UseApp is set.
            this.textBoxClientId.IsEnabled = connector.UseApp;
            this.textBoxClientSecret.IsEnabled = connector.UseApp;
            this.textBoxRedirectUrl.IsEnabled = connector.UseApp;

            // Without UseApp the authorization-code button is always enabled. With UseApp it needs
            // all three credentials to be non-blank, so a whitespace-only secret keeps it
            // disabled.
            this.buttonGetAuthorizationCode.IsEnabled = !connector.UseApp || (!string.IsNullOrWhiteSpace(connector.ClientId) && !string.IsNullOrWhiteSpace(connector.ClientSecret) && !string.IsNullOrWhiteSpace(connector.RedirectURL));

            this.buttonGetTokens.IsEnabled = !string.IsNullOrWhiteSpace(connector.AuthorizationCode) && !string.IsNullOrWhiteSpace(connector.RealmId);
            this.buttonRefreshAccessToken.IsEnabled = !string.IsNullOrWhiteSpace(connector.RefreshToken);

            // In create mode OK needs the same credential rule as the authorization-code button,
            // plus a non-blank authorization code, realm id and access token. For example, with
            // UseApp off and only the refresh token filled, OK stays disabled.
            this.buttonOK.IsEnabled = IsEditMode() || ((!connector.UseApp || (!string.IsNullOrWhiteSpace(connector.ClientId) && !string.IsNullOrWhiteSpace(connector.ClientSecret) && !string.IsNullOrWhiteSpace(connector.RedirectURL))) &&
                                      !string.IsNullOrWhiteSpace(connector.AuthorizationCode) && !string.IsNullOrWhiteSpace(connector.RealmId) && !string.IsNullOrWhiteSpace(connector.AccessToken));
        }

        #region Handlers
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            // Enter is consumed even when OK is disabled, so the key press goes no further and the
            // OK checks are never bypassed.
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                if (this.buttonOK.IsEnabled)
                    buttonOKClick(sender, e);
            }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the initial focus on the name box happen only on the first load.
            this.Loaded -= new RoutedEventHandler(OnWindowLoaded);
            this.tbName.Focus();
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // A name made only of spaces is rejected, but the untrimmed text is what the duplicate
            // check below compares.
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.tbName.Focus();
                return;
            }

            // Keeping the original name skips the lookup. In create mode originalName is null, so
            // any name already used by a connection in the report is rejected.
            if (this.tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, tbName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.tbName.Text);
                this.tbName.Focus();
                return;
            }

            this.error.Visibility = Visibility.Collapsed;

            // The report is flagged as modified only after both name checks pass.
            if ((this.designerControl != null) && (this.designerControl.Report != null))
                this.designerControl.Report.IsModified = true;

            // Setting DialogResult on a window shown with ShowDialog closes it and returns true to
            // the caller.
            base.DialogResult = true;
        }

        private void TextBoxNameGotFocus(object sender, RoutedEventArgs e)
        {
            // Example: name "Data" and alias "Data" set the flag, so typing "Sales" into the name
            // copies "Sales" into the alias when focus leaves.
            this.isEqualNameAlias = this.tbName.Text == this.tbAlias.Text;
        }

        private void TextBoxNameLostFocus(object sender, RoutedEventArgs e)
        {
            if (isEqualNameAlias)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void checkBoxUseApp_Checked(object sender, RoutedEventArgs e)
        {
            // A null check-box state counts as false, so the credential fields are disabled.
            connector.UseApp = checkBoxUseApp.IsChecked.GetValueOrDefault();
            UpdateControlState();
        }

        private void ButtonGetAuthorizationCode_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from the connector shows a warning and leaves the controls
            // unrefreshed; the same pattern is used for getting and refreshing tokens.
            try
            {
                connector.FillAuthorizationCode();
                UpdateControlState();
            }
            catch
            {
                StiMessageBox.Show(this, "Error get authorization code", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }            
        }

        private void ButtonGetTokens_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                connector.FillTokens();
                UpdateControlState();
            }
            catch
            {
                StiMessageBox.Show(this, "Error get access token", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }                        
        }

        private void ButtonRefreshAccessToken_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                connector.RefreshAccessToken();
                UpdateControlState();
            }
            catch
            {
                StiMessageBox.Show(this, "Error refresh access token", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }            
        }

        /// <summary>
        /// The TextChanged handlers below each copy one box into the matching connector property
        /// and then recompute the enabled states.
        /// </summary>
        private void TextBoxClientId_TextChanged(object sender, TextChangedEventArgs e)
        {
            connector.ClientId = textBoxClientId.Text;
            UpdateControlState();
        }

        private void TextBoxClientSecret_TextChanged(object sender, TextChangedEventArgs e)
        {
            connector.ClientSecret = textBoxClientSecret.Text;
            UpdateControlState();
        }

        private void TextBoxRedirectUrl_TextChanged(object sender, TextChangedEventArgs e)
        {
            connector.RedirectURL = textBoxRedirectUrl.Text;
            UpdateControlState();
        }

        private void TextBoxAuthorizationCode_TextChanged(object sender, TextChangedEventArgs e)
        {
            connector.AuthorizationCode = textBoxAuthorizationCode.Text;
            UpdateControlState();
        }

        private void TextBoxRealmId_TextChanged(object sender, TextChangedEventArgs e)
        {
            connector.RealmId = textBoxRealmId.Text;
            UpdateControlState();
        }

        private void TextBoxAccessToken_TextChanged(object sender, TextChangedEventArgs e)
        {
            connector.AccessToken = textBoxAccessToken.Text;
            UpdateControlState();
        }

        private void TextBoxRefreshToken_TextChanged(object sender, TextChangedEventArgs e)
        {
            connector.RefreshToken = textBoxRefreshToken.Text;
            UpdateControlState();
        }

        #endregion
    }
}

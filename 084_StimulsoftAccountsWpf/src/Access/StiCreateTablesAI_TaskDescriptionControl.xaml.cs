/*
 * Sends the user's free-text description of the tables they want to a remote "Create" command,
 * with the message encrypted by a key taken from the session key, and turns the reply into a list
 * of table and column definitions. The click handler locks the input and shows progress, then runs
 * the request. It keeps the returned history for the next request and extracts the JSON block
 * fenced in the reply text. It stores the parsed list in Tables before asking the owning window to
 * move to its next page, and a finally block restores the controls on every exit path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Stimulsoft.AI.Objects.Commands.Request;
using Stimulsoft.AI.Objects.Commands.Response;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.Access;

namespace Stimulsoft.Accounts.Wpf.Access
{
    /// <summary>
    /// Логика взаимодействия для StiCreateTablesAI_TaskDescriptionControl.xaml
    /// </summary>
    public partial class StiCreateTablesAI_TaskDescriptionControl : UserControl
    {
        /// <summary>
        /// History returned by the last accepted response and sent back with the next request; it
        /// starts null and is not updated when the service answers with a notice.
        /// </summary>
        private string history;
        /// <summary>
        /// Owning window, asked to show its next page once a non-empty table list has been parsed.
        /// </summary>
        private StiCreateTablesAIWindow window;

        /// <summary>
        /// Shape of each element of the JSON array in the reply, filled by Newtonsoft from matching
        /// property names.
        /// </summary>
        public class TableInfo
        {
            public string TableName { get; set; }
            public List<ColumnInfo> Columns { get; set; }
        }

        public class ColumnInfo
        {
            public string ColumnName { get; set; }
            public string DataType { get; set; }

            [DefaultValue(false)]
            public bool IsPrimaryKey { get; set; }

            [DefaultValue(false)]
            public bool IsUnique { get; set; }
            
            [DefaultValue(false)]
            public bool AllowNulls { get; set; }

            public int Length { get; set; }
            public string ForeignKeyReferencing { get; set; }
        }

        public StiCreateTablesAI_TaskDescriptionControl(StiCreateTablesAIWindow window)
        {
            InitializeComponent();

            this.window = window;
            this.Loaded += This_Loaded;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            textBoxMessage.Focus();
        }

        /// <summary>
        /// Set only when a reply yields a non-empty list; it is assigned before the page change so
        /// the next page can read it.
        /// </summary>
        public List<TableInfo> Tables { get; private set; }

        private async void ButtonCreateTables_Click(object sender, RoutedEventArgs e)
        {
            // Empty input sends nothing and just puts the cursor back in the box.
            if (string.IsNullOrEmpty(textBoxMessage.Text))
            {
                textBoxMessage.Focus();
                return;
            }

            try
            {
                this.errorMessage.Visibility = Visibility.Collapsed;
                this.buttonCreateTables.IsEnabled = false;
                this.textBoxMessage.IsReadOnly = true;

                this.progress.Visibility = Visibility.Visible;
                this.progress.IsActive = true;

                // The AES password is the first six characters of the session key, while the full
                // key also travels in the command.
                string passwordAES = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                var command = new PriviVelRequestCommands.Create
                {
                    Message = textBoxMessage.Text,
                    History = history,
                    SessionKey = StiUserInfo.Connection.SessionKey
                };

                // Only the outgoing copy is encrypted; the text box keeps the plain text.
                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, passwordAES);

                var resultCommand = await StiAccessRunCommand.RunCommandTask(command, "Create");
                // A null result ends silently, and the finally block still re-enables the
                // controls.
                if (resultCommand == null)
                    return;

                try
                {
                    var response = JsonConvert.DeserializeObject<StiResponseCommand>(resultCommand);
                    if (response.ResultNotice != null)
                    {
                        StiMessageBox.Show(response.ResultNotice.ToString(), "Stimulsoft Designer");
                        return;
                    }

                    this.history = response.History;

                    string result = response.Text;

                    // For a reply like "Here:\n```json\n[...]\n```", adding 7 skips the "```json"
                    // marker. The closing fence is then searched from that point, so the opening
                    // fence cannot match it. A reply without both fences leaves the page as it is.
                    int startIndex = result.IndexOf("```json");
                    if (startIndex == -1)
                        return;

                    startIndex += 7;

                    int endIndex = result.IndexOf("```", startIndex);
                    if (endIndex == -1)
                        return;

                    result = result.Substring(startIndex, endIndex - startIndex);

                    var list = JsonConvert.DeserializeObject<List<TableInfo>>(result);
                    if (list == null || list.Count == 0)
                        return;

                    this.Tables = list;
                    this.window.NextPage();

                    // Cleared only on success, so after a failed request the description stays
                    // available for another try.
                    this.textBoxMessage.Text = "";
                }
                catch
                {
                    // Any exception while reading the reply or parsing the table list lands here,
                    // and the fixed message asks the user to retry.
                    this.errorMessage.Text = "An unexpected error has occurred. Please try your request again.";
                    this.errorMessage.Visibility = Visibility.Visible;
                }
            }
            finally
            {
                // Runs on every early return as well, so the button and text box are never left
                // locked.
                this.buttonCreateTables.IsEnabled = true;
                this.textBoxMessage.IsReadOnly = false;

                this.progress.IsActive = false;
                this.progress.Visibility = Visibility.Collapsed;
            }
        }
    }
}

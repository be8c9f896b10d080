using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// Needs the PostgreSQL server that .ci/run starts on this machine (user, password and database "sti"), or another
    /// named by STI_TEST_POSTGRES.
    /// </summary>
    public class ConnectionFormsTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_POSTGRES")
            ?? "Host=127.0.0.1;Port=5432;Username=sti;Password=sti;Database=sti";

        /// <summary>
        /// Runs the edit of a new connection as the dictionary does (the database opens its dialog), types the connection
        /// string into the form that opened, presses Test and returns the message shown, then cancels the form.
        /// </summary>
        private static (Form form, string message) TestInNewConnectionForm(PriviVel database, StiReport report, string connectionString)
        {
            Form editForm = null;
            string message = null;
            var pressed = false;

            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    var messageBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (messageBox != null)
                    {
                        message = messageBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(messageBox) as string;
                        messageBox.Close();
                        return;
                    }

                    editForm = editForm ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is StiSqlDatabaseEditForm);
                    if (editForm == null) return;

                    if (message != null)
                    {
                        editForm.DialogResult = DialogResult.Cancel;
                    }
                    else if (!pressed)
                    {
                        pressed = true;
                        var form = (StiSqlDatabaseEditForm)editForm;
                        form.textBoxConnectionString.SourceCode = connectionString;
                        // The click runs from the form's message loop, so the message box it shows is met by the next tick.
                        var buttonTest = Controls(form).OfType<Button>().Single(b => b.Text == "TestConnection");
                        form.BeginInvoke((Action)buttonTest.PerformClick);
                    }
                };
                timer.Start();

                var result = database.Edit(report.Dictionary, true);
                Assert.Equal(DialogResult.Cancel, result);
            }
            return (editForm, message);
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in Controls(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void ANewPostgreSqlConnectionOpensItsFormWhoseTestConnectsOrTellsTheServersError()
        {
            var report = new StiReport();
            var database = new StiPostgreSQLDatabase("Shop", string.Empty);

            var (form, message) = TestInNewConnectionForm(database, report, ConnectionString);
            Assert.IsType<StiSqlDatabaseEditForm>(form);
            Assert.Equal("ConnectionSuccessfull", message);

            var wrong = new NpgsqlConnectionStringBuilder(ConnectionString) { Password = "wrong" }.ConnectionString;
            (form, message) = TestInNewConnectionForm(database, report, wrong);
            Assert.Contains("password authentication failed", message);
        }
    }
}

using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySqlConnector;
using Npgsql;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// Needs the PostgreSQL and MariaDB servers that .ci/run starts on this machine (user, password and database "sti"),
    /// or others named by STI_TEST_POSTGRES and STI_TEST_MARIADB.
    /// </summary>
    public class ConnectionFormsTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_POSTGRES")
            ?? "Host=127.0.0.1;Port=5432;Username=sti;Password=sti;Database=sti";

        private static readonly string MariaDbConnectionString = Environment.GetEnvironmentVariable("STI_TEST_MARIADB")
            ?? "Server=127.0.0.1;Port=3306;User ID=sti;Password=sti;Database=sti";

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

        /// <summary>
        /// The SQL connection form's OK and Cancel stand at its right edge, where the mouse finds them.
        /// </summary>
        [Fact]
        public void TheSqlConnectionFormsOkAndCancelStandWithinIt()
        {
            using (var form = new StiSqlDatabaseEditForm(new StiReport(), new StiMySqlDatabase("Shop", string.Empty), "Shop"))
            {
                form.Show();
                var ok = DesignerDialogs.Field<Control>(form, "buttonOk");
                var cancel = DesignerDialogs.Field<Control>(form, "buttonCancel");
                Assert.Equal(form.ClientSize.Width - 12, cancel.Right);
                Assert.Equal(cancel.Left - 8, ok.Right);
            }
        }

        /// <summary>
        /// The JSON connection form's gallery of the report's JSON resources: clicking another resource than the checked
        /// one checks it alone and points the path at it.
        /// </summary>
        [Fact]
        public void ClickingAnotherResourceInTheJsonFormsGalleryPicksIt()
        {
            var report = new StiReport();
            report.Dictionary.Resources.Add(new StiResource("First", StiResourceType.Json, new byte[] { 91, 93 }));
            report.Dictionary.Resources.Add(new StiResource("Second", StiResourceType.Json, new byte[] { 91, 93 }));

            using (var form = new StiJsonDatabaseEditForm(report, null))
            {
                form.bePathData.Text = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateResourceName("First");
                form.Show();
                var gallery = DesignerDialogs.Field<ScrollableControl>(form, "listResources");
                for (var until = DateTime.Now.AddSeconds(10); gallery.Controls.Count < 2 && DateTime.Now < until;)
                    Application.DoEvents();

                var buttons = gallery.Controls.OfType<Stimulsoft.Controls.StiImageButton>().ToList();
                var second = buttons.Single(b => ((StiResource)b.Tag).Name == "Second");
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(second, new object[] { EventArgs.Empty });

                Assert.Equal(Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateResourceName("Second"), form.bePathData.Text);
                Assert.Equal(new[] { second }, buttons.Where(b => b.Checked));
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

        [Fact]
        public void ANewMySqlConnectionTestsAgainstMariaDbOrTellsTheServersError()
        {
            var report = new StiReport();
            var database = new StiMySqlDatabase("Shop", string.Empty);

            var (_, message) = TestInNewConnectionForm(database, report, MariaDbConnectionString);
            Assert.Equal("ConnectionSuccessfull", message);

            var wrong = new MySqlConnectionStringBuilder(MariaDbConnectionString) { Password = "wrong" }.ConnectionString;
            (_, message) = TestInNewConnectionForm(database, report, wrong);
            Assert.Contains("Access denied", message);
        }

        /// <summary>
        /// Editing a Sybase ADS connection from the dictionary: its connection form's Build opens 043's Sybase ADS
        /// connection editor, and the string that editor builds becomes the connection's.
        /// </summary>
        [Fact]
        public void ASybaseAdsConnectionsBuildOpensItsConnectionEditor()
        {
            var report = new StiReport();
            var database = new StiSybaseAdsDatabase { Name = "Ads", Alias = "Ads" };
            report.Dictionary.Databases.Add(database);
            Form editor = null;
            var built = false;

            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    var open = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (open is SybaseAdsConnectionEditor)
                    {
                        editor = open;
                        Controls(open).First(c => c.Name == "tAdsDataSource").Text = "/data/shop.add";
                        Controls(open).Single(c => c.Name == "tAdsUser").Text = "sti";
                        ((Button)Controls(open).Single(c => c.Name == "bOk")).PerformClick();
                    }
                    else if (open is StiSqlDatabaseEditForm form)
                    {
                        var button = Controls(form).OfType<Button>().Single(b => b.Text == (built ? "Ok" : "Build"));
                        built = true;
                        form.BeginInvoke((Action)button.PerformClick);
                    }
                };
                timer.Start();

                Assert.Equal(DialogResult.OK, database.Edit(report.Dictionary, false));
            }

            Assert.NotNull(editor);
            Assert.Equal(@"Data Source=/data;User ID=sti;password=;Initial Catalog=shop.add;ServerType=REMOTE|LOCAL;", database.ConnectionString);
        }

        /// <summary>
        /// The dictionary's new connection: the picker offers the kinds of connections that the engine has, and the one
        /// picked opens its connection form (cancelled here, so no connection is made).
        /// </summary>
        [Fact]
        public void ThePickerOffersTheEnginesKindsAndThePickedOneOpensItsForm()
        {
            var report = new StiReport();
            string[] offered = null;
            Form editForm = null;

            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    var picker = Application.OpenForms.OfType<PriviVelSelectForm>().FirstOrDefault(f => f.Visible);
                    if (picker != null && offered == null)
                    {
                        var buttons = Controls(picker).Where(c => c.Visible && !string.IsNullOrEmpty(c.Text)).ToList();
                        offered = buttons.Select(c => c.Text).ToArray();
                        ((Button)buttons.First(c => c.Text == "StiPostgreSQLDatabase" && c is Button)).PerformClick();
                        return;
                    }

                    editForm = editForm ?? Application.OpenForms.OfType<StiSqlDatabaseEditForm>().FirstOrDefault();
                    if (editForm != null) editForm.DialogResult = DialogResult.Cancel;
                };
                timer.Start();

                Assert.Null(StiReportNewConnection.CreateNewConnection(null, report));
            }

            Assert.All(StiOptions.Services.Databases, kind => Assert.Contains(kind.ServiceName, offered));
            Assert.NotNull(editForm);
            Assert.Empty(report.Dictionary.Databases.ToList());
        }

        /// <summary>
        /// Each kind of connection that the engine offers opens its connection form from the dictionary's new connection
        /// (a copy of the kind, edited as new); the forms that open are cancelled.
        /// </summary>
        [Fact]
        public void EachKindOfConnectionOpensItsForm()
        {
            var report = new StiReport();
            foreach (var kind in StiOptions.Services.Databases)
            {
                var opened = new System.Collections.Generic.List<string>();
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                        if (form == null) return;

                        opened.Add(form.GetType().Name);
                        form.DialogResult = DialogResult.Cancel;
                    };
                    timer.Start();

                    var database = (PriviVel)kind.Clone();
                    Assert.Equal(DialogResult.Cancel, database.Edit(report.Dictionary, true));
                }
                Assert.Contains(opened, name => name.EndsWith("DatabaseEditForm"));
            }
        }
    }
}

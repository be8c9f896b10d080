using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Host;
using Stimulsoft.Server.Objects;
using Xunit;

namespace Stimulsoft.Server.Tests
{
    /// <summary>
    /// The running server (its host on a free port of this machine, storage in MariaDB) and a user of it. Users come in
    /// through the server's own sign-up (the sign-up command itself refuses in this build, see the rules below).
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string Password = "Secret-123";

        public StiServerHost Host { get; }

        public ServerFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Host = StiServerHost.Start($"http://127.0.0.1:{port}/", ServerSetup.ConnectionString);
            ServerSetup.Init();
        }

        public string NewUser(string lastName = "User")
        {
            var name = $"user{Guid.NewGuid():N}@example.com";
            var result = StiUserCommandExecutors.SignUp.UserSignUp(null, "Test", lastName, name, Password, null, null, out _, false, "tests", null, false, "tests");
            Assert.True(result.ResultSuccess, result.ResultNotice?.ToString());
            return name;
        }

        public StiServerConnection Login(string userName)
        {
            var connection = new StiServerConnection(Host.Url) { WaitTaskTimeout = TimeSpan.FromSeconds(60) };
            connection.Login(userName, Password);
            return connection;
        }

        public void Dispose() => Host.Dispose();
    }

    /// <summary>
    /// The server's jobs as a client runs them: through the client connection (065) over the server's REST route.
    /// </summary>
    public class ServerJobTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public ServerJobTests(ServerFixture server) => this.server = server;

        private static StiReport NewReport(string text)
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 8, 1)) { Text = text, Name = "Text1" });
            return report;
        }

        [Fact]
        public void LoginAndAWrongPassword()
        {
            var userName = server.NewUser();
            var connection = new StiServerConnection(server.Host.Url);

            var wrong = Assert.Throws<StiServerException>(() => connection.Login(userName, "Wrong-123"));
            Assert.Equal(StiNoticeIdent.AuthUserNameOrPasswordIsNotCorrect, wrong.Notice.Ident);
            Assert.Null(connection.SessionKey);

            var login = connection.Login(userName, ServerFixture.Password);
            Assert.True(StiKeyHelper.IsCorrectKey(login.SessionKey) && login.SessionKey != null);
            Assert.Equal(userName, connection.Users.Current.UserName);
            Assert.Equal(login.WorkspaceKey, connection.Workspaces.Current.Key);
        }

        [Fact]
        public void ItemsAreSavedListedRenamedSharedAndDeleted()
        {
            var connection = server.Login(server.NewUser());

            var folder = connection.Items.Root.NewFolder("Reports");
            folder.Save();
            var template = folder.NewReportTemplate("Orders");
            template.Save();
            var content = NewReport("Orders").SaveToByteArray();
            template.UploadFromArray(content);
            var data = folder.NewFile("Data", StiFileType.Json);
            data.Save();
            data.UploadFromArray(Encoding.UTF8.GetBytes("{\"Orders\":[{\"Id\":1}]}"));
            var image = folder.NewFile("Logo.png", StiFileType.Image);
            image.Save();
            template.AttachItem(image);
            Assert.Equal(new[] { image.Key }, ((StiReportTemplateItem)connection.Items.GetByKey(template.Key)).AttachedItems);
            template.DetachItem(image);
            image.Delete();

            Assert.Contains(connection.Items.Root.FetchChilds(), i => i.Key == folder.Key);
            Assert.Equal(new[] { "Data", "Orders" }, folder.FetchChilds().Select(i => i.Name).OrderBy(n => n));
            Assert.Equal(content, ((StiReportTemplateItem)connection.Items.GetByKey(template.Key)).DownloadToArray());
            Assert.Equal(template.Key, connection.Items.GetByPath("Reports/Orders").Single().Key);

            folder.SetName("Reports 2");
            folder.Save();
            Assert.Equal("Reports 2", connection.Items.GetByKey(folder.Key).Name);

            data.SetShare(StiShareLevel.Public);
            Assert.Equal(StiShareLevel.Public, ((StiFileItem)connection.Items.GetByKey(data.Key)).ShareLevel);

            folder.Delete();
            Assert.DoesNotContain(connection.Items.Root.FetchChilds(), i => i.Key == folder.Key);
        }

        [Fact]
        public void ASchedulerRunsAReportToADocumentPdfAndExcel()
        {
            var connection = server.Login(server.NewUser());
            var folder = connection.Items.Root.NewFolder("Scheduled");
            folder.Save();
            var template = folder.NewReportTemplate("Hello");
            template.Save();
            template.UploadFromArray(NewReport("Hello server").SaveToByteArray());

            var snapshot = folder.NewReportSnapshot("Hello document");
            snapshot.Save();
            var pdf = folder.NewFile("Hello.pdf", StiFileType.Pdf);
            pdf.Save();
            var excel = folder.NewFile("Hello.xlsx", StiFileType.Excel);
            excel.Save();

            var scheduler = folder.NewScheduler("Every day");
            scheduler.AddRunReportAction(template, snapshot);
            scheduler.AddRunReportAction(template, pdf);
            scheduler.AddRunReportAction(template, excel);
            scheduler.Save();
            scheduler.Run();

            var document = snapshot.GetDocument();
            Assert.Single(document.RenderedPages.ToList());
            Assert.Contains(document.RenderedPages[0].GetComponents().OfType<StiText>(), t => t.Text?.Value == "Hello server");

            var bytes = pdf.DownloadToArray();
            Assert.Equal("%PDF", Encoding.ASCII.GetString(bytes, 0, 4));
            Assert.Equal("PK", Encoding.ASCII.GetString(excel.DownloadToArray(), 0, 2));
        }

        /// <summary>
        /// The client's find command is refused in this build (see the rules below); the server's find worker matches
        /// each page through this helper.
        /// </summary>
        [Fact]
        public void AWholeWordIsFoundAfterTheSameLettersInsideAWord()
        {
            Assert.True(StiFindTextHelper.Find("cat", NewReport("concat cat").Pages[0], false, true));
            Assert.False(StiFindTextHelper.Find("cat", NewReport("concat").Pages[0], false, true));
        }

        [Fact]
        public void ExpiredItemsOfTwoWorkspacesArePurged()
        {
            var keys = new[] { server.NewUser(), server.NewUser() }.Select(userName =>
            {
                var folder = server.Login(userName).Items.Root.NewFolder("Expiring");
                folder.Save();
                var item = StiItems.Table.Get(folder.Key);
                item.Expires = DateTime.UtcNow.AddMinutes(-1);
                StiItems.Table.Save(item);
                return folder.Key;
            }).ToList();

            StiItems.Table.DeleteAllExpired();

            Assert.All(keys, key => Assert.Null(StiItems.Table.Get(key, true, true)));
        }

        [Fact]
        public void AnHourlySchedulerSavedAtMinuteZeroComesBackAtMinuteZero()
        {
            var connection = server.Login(server.NewUser());
            var scheduler = connection.Items.Root.NewScheduler("On the hour", StiSchedulerIdent.Hourly);
            ((StiHourlyScheduler)scheduler.Scheduler).RunAtMinute = 0;
            scheduler.Save();

            var stored = connection.Items.Root.FetchChilds().OfType<StiSchedulerItem>().Single(i => i.Key == scheduler.Key);
            Assert.Equal(0, ((StiHourlyScheduler)stored.Scheduler).RunAtMinute);
        }

        [Fact]
        public void ARoleMadeFromABuiltInRoleGetsItsOwnPermissions()
        {
            var connection = server.Login(server.NewUser());

            var role = connection.Roles.New("Editors", connection.Roles.UserRole);
            role.Permissions.ItemFiles = StiPermissions.All;

            Assert.Equal(StiPermissions.View, connection.Roles.UserRole.Permissions.ItemFiles);
        }

        [Fact]
        public void AYearlySchedulerOnADayAfterTheMonthsEndRunsOnItsLastDay()
        {
            var scheduler = new StiYearlyScheduler { RunAtDay = StiDays.Day30, RunAtMonth = StiMonths.February, RunAtHour = 9 };

            var next = StiSchedulerHelper.GetNextFireTime(scheduler, new DateTimeOffset(2025, 1, 10, 0, 0, 0, TimeSpan.Zero));

            Assert.Equal(new DateTimeOffset(2025, 2, 28, 9, 0, 0, TimeSpan.Zero), next);
        }

        [Fact]
        public void AUserSearchLeavesOutDeletedUsers()
        {
            var lastName = $"Search{Guid.NewGuid():N}";
            var kept = server.NewUser(lastName);
            var gone = StiUsers.Table.GetByName(server.NewUser(lastName), false);
            gone.Deleted = DateTime.UtcNow;
            StiUsers.Table.Save(gone);

            Assert.Equal(new[] { kept }, StiUsers.Table.Search(lastName).Select(u => u.UserName));
        }

        /// <summary>
        /// The licence command's HTML format and the mobile designer's rich texts convert RTF on a worker thread.
        /// </summary>
        [Fact]
        public void TextThatIsNoRtfConvertsToNoHtml()
        {
            Assert.Equal("", new RtfToHtmlConverter().ConvertRtfToHtml("Plain text"));
        }

        /// <summary>
        /// The usages of a folder with its childs' (the user whose root it is, the template that the image in it is attached to).
        /// </summary>
        [Fact]
        public void AFoldersUsagesWithItsChildsComeTheSameTwice()
        {
            var userName = server.NewUser();
            var connection = server.Login(userName);
            var folder = connection.Items.Root.NewFolder("Used");
            folder.Save();
            var user = StiUsers.Table.GetByName(userName);
            user.RootFolderKey = folder.Key;
            StiUsers.Table.Save(user);
            var template = folder.NewReportTemplate("Orders");
            template.Save();
            var image = folder.NewFile("Logo.png", StiFileType.Image);
            image.Save();
            template.AttachItem(image);

            var usedItems = StiUsedItemExt.Get(connection.Workspaces.Current.Key);
            Assert.Equal(2, usedItems.UsedBy(folder.Key, true).Count);
            Assert.Equal(2, usedItems.UsedBy(folder.Key, true).Count);
        }
    }

    /// <summary>
    /// The rules the jobs rest on: what the server refuses.
    /// </summary>
    public class ServerRuleTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public ServerRuleTests(ServerFixture server) => this.server = server;

        /// <summary>
        /// The sign-up and the report run, view and export commands check that the server's assembly is the one its
        /// maker signed; this build is not, so they refuse (the check stays in force).
        /// </summary>
        [Fact]
        public void CommandsThatNeedTheMakersSignedBuildRefuse()
        {
            var connection = new StiServerConnection(server.Host.Url);
            var signUp = Assert.Throws<StiServerException>(() => connection.RunCommand(new StiUserCommands.SignUp { UserName = $"user{Guid.NewGuid():N}@example.com", Password = ServerFixture.Password }));
            Assert.Equal(StiNoticeIdent.AccessDenied, signUp.Notice.Ident);

            connection = server.Login(server.NewUser());
            var template = connection.Items.Root.NewReportTemplate("Report");
            template.Save();
            var snapshot = connection.Items.Root.NewReportSnapshot("Document");
            snapshot.Save();
            var run = Assert.Throws<StiServerException>(() => template.Run(snapshot));
            Assert.Equal(StiNoticeIdent.AccessDenied, run.Notice.Ident);
        }

        [Fact]
        public void EmailRefusesWithoutSmtp()
        {
            var connection = server.Login(server.NewUser());
            var error = Assert.Throws<StiServerException>(() => connection.RunCommand(new StiEmailCommands.Send
            {
                Email = new StiEmail("server@example.com", new[] { "user@example.com" }, "Report", "The report")
            }));
            Assert.Equal("SMTP is not configured!", error.Notice.ToString());
        }

        /// <summary>
        /// The e-mail templates are in no part: one asked for with its content, in any language, comes without it.
        /// </summary>
        [Fact]
        public void AnEmailTemplateThatIsInNoPartComesWithoutContent()
        {
            var connection = server.Login(server.NewUser());
            var result = (StiEmailTemplateCommands.Get)connection.RunCommand(new StiEmailTemplateCommands.Get
            {
                Type = StiEmailTemplateType.UserInvite,
                Culture = "de",
                IncludeContent = true
            });
            Assert.Null(result.ResultEmailTemplate.Content);
        }

        /// <summary>
        /// A scheduler that mails a report to a contact list fails (here for want of the e-mail templates, else of SMTP);
        /// the task's notice, kept with its manifest, reaches the client.
        /// </summary>
        [Fact]
        public void AFailedTaskAnswersWithItsNotice()
        {
            var connection = server.Login(server.NewUser());
            var template = connection.Items.Root.NewReportTemplate("Mailed");
            template.Save();
            template.UploadFromArray(new StiReport().SaveToByteArray());
            var contacts = connection.Items.Root.NewContactList("People", "user@example.com");
            contacts.Save();
            var scheduler = connection.Items.Root.NewScheduler("Mail");
            scheduler.AddRunReportAction(template, contacts, StiFileType.Pdf);
            scheduler.Save();

            var error = Assert.Throws<StiServerException>(() => scheduler.Run());
            Assert.NotEqual("", error.Notice?.ToString() ?? "");
        }

        [Fact]
        public void ASessionThatEndedIsRefused()
        {
            var connection = server.Login(server.NewUser());
            var sessionKey = connection.SessionKey;
            connection.Items.Root.FetchChilds();

            connection.Logout();

            var result = StiCommandToServer.RunCommand(new StiItemCommands.FetchAll { SessionKey = sessionKey });
            Assert.False(result.ResultSuccess);
            Assert.Equal(StiNoticeIdent.AuthUserHasLoggedOut, result.ResultNotice.Ident);
        }

        [Fact]
        public void LogoutForgetsTheCurrentUser()
        {
            var connection = server.Login(server.NewUser());
            Assert.NotNull(connection.Users.Current);

            connection.Logout();

            Assert.Null(connection.Users.Current);
        }

        [Fact]
        public void AnActivationKeyOpensOneSession()
        {
            var user = StiUsers.Table.GetByName(server.NewUser());
            var activation = StiUserActivations.Table.Create(new StiUserActivation { UserKey = user.Key });

            var first = StiCommandToServer.RunCommand(new StiUserCommands.ActivationComplete { ActivationKey = activation.Key });
            Assert.True(first.ResultSuccess, first.ResultNotice?.ToString());

            var again = StiCommandToServer.RunCommand(new StiUserCommands.ActivationComplete { ActivationKey = activation.Key });
            Assert.False(again.ResultSuccess);
            Assert.Null(((StiUserCommands.ActivationComplete)again).ResultSessionKey);
        }

        [Fact]
        public void AnItemOfAnotherWorkspaceIsRefused()
        {
            var owner = server.Login(server.NewUser());
            var folder = owner.Items.Root.NewFolder("Private");
            folder.Save();

            var other = server.Login(server.NewUser());
            var error = Assert.Throws<StiServerException>(() => other.Items.GetByKey(folder.Key));
            Assert.Equal(StiNoticeIdent.NET0097, error.Notice.Ident);

            var delete = StiCommandToServer.RunCommand(new StiItemCommands.Delete { SessionKey = other.SessionKey, ItemKeys = new System.Collections.Generic.List<string> { folder.Key } });
            Assert.False(delete.ResultSuccess);
            Assert.NotNull(owner.Items.GetByKey(folder.Key));
        }

        [Fact]
        public void AnotherWorkspacesShareLinkIsNotRefreshed()
        {
            var owner = server.Login(server.NewUser());
            var data = owner.Items.Root.NewFile("Data", StiFileType.Json);
            data.Save();
            var url = ((StiItemCommands.GetShareInfo)StiCommandToServer.RunCommand(new StiItemCommands.GetShareInfo { ItemKey = data.Key })).ResultUrl;

            var other = server.Login(server.NewUser());
            var refresh = (StiItemCommands.RefreshShareUrl)StiCommandToServer.RunCommand(new StiItemCommands.RefreshShareUrl { SessionKey = other.SessionKey, ItemKey = data.Key });
            Assert.False(refresh.ResultSuccess);
            Assert.Null(refresh.ResultUrl);
            Assert.Equal(url, ((StiItemCommands.GetShareInfo)StiCommandToServer.RunCommand(new StiItemCommands.GetShareInfo { ItemKey = data.Key })).ResultUrl);
        }

        [Fact]
        public void TheLogOfAnotherWorkspaceIsRefused()
        {
            var owner = server.Login(server.NewUser());
            var other = server.Login(server.NewUser());

            var fetch = (StiWorkspaceLogCommands.FetchAll)StiCommandToServer.RunCommand(new StiWorkspaceLogCommands.FetchAll { SessionKey = other.SessionKey, WorkspaceKey = owner.Workspaces.Current.Key });
            Assert.False(fetch.ResultSuccess);
            Assert.Null(fetch.ResultLogs);
        }
    }
}

namespace Stimulsoft.Server.Tests
{
    /// <summary>
    /// The server's checks (042) against the running server: its workers reach the database through the server's own
    /// address; SMTP is not configured.
    /// </summary>
    public class ServerCheckTests : Xunit.IClassFixture<ServerFixture>
    {
        public ServerCheckTests(ServerFixture server)
        {
        }

        [Xunit.Fact]
        public void TheChecksFindNoSmtpAndADatabaseThatAnswers()
        {
            var found = new System.Collections.Generic.List<Stimulsoft.Server.Check.StiCheck>();
            new Stimulsoft.Server.Check.StiCheckEngine().Check(check => found.Add(check));

            Xunit.Assert.Contains(found, c => c is Stimulsoft.Server.Check.StiSmtpSettingsIsNotCorrectCheck);
            Xunit.Assert.DoesNotContain(found, c => c is Stimulsoft.Server.Check.StiSystemWorkerCannotAccessDatabaseCheck
                || c is Stimulsoft.Server.Check.DorlaRelNavigatorCannotAccessDatabaseCheck);
        }
    }
}

/*
 * Produces a training quote. The Save executor checks time zone, skill and participants, then
 * builds a report from an embedded template chosen by the workspace's legacy setting, renders and
 * exports it to PDF, emails the PDF with a summary of the request to two fixed recipients, and
 * returns it Base64-encoded. Templates are read as text, and their #TOKEN# placeholders are
 * replaced with XML-escaped workspace and user values before the report is loaded. The Russian
 * template also gets an invoice number from a remote HTTP call.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Security;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiQuoteTrainingCommands;

namespace Stimulsoft.Server
{
    internal static class StiQuoteTrainingCommandExecutors
    {
        internal class Save : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiQuoteTrainingCommands.Save;

                try
                {
                    StiQuoteTraining quoteTraining = command.QuoteTraining;

                    // These three request fields are required and each is tested with the same
                    // empty check used for keys.
                    if (command.MakeWrong().IsEmptyKey(quoteTraining.TimeZone).IsNotSpecified("TimeZone")) return;
                    if (command.MakeWrong().IsEmptyKey(quoteTraining.Skill).IsNotSpecified("Skill")) return;
                    if (command.MakeWrong().IsEmptyKey(quoteTraining.Participants).IsNotSpecified("Participants")) return;

                    // Building the PDF also sends the email, so an exception from rendering,
                    // export or mailing is recorded by the catch below.
                    command.ResultQuoteTrainingData = this.GetQuoteTrainingPdf(command);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e);
                    return;
                }

                command.MakeFine(true);
            }

            private void SendEmail(StiQuoteTraining quoteTraining, StiWorkspace workspace, StiUser user, byte[] bytes)
            {
                // Request details come first in the body, followed by the contact block built
                // next.
                string optionalHtml =
                        "Time Zone: " + quoteTraining.TimeZone + "<br />" +
                        " Training is for: " + quoteTraining.Participants + "<br />" +
                        " Skills in reporting: " + quoteTraining.Skill + "<br />" +
                        " What to cover in training?: " + quoteTraining.Description + "<br />" +
                        "<br />";

                // {0:D} writes the current date in the long date pattern of the server's current
                // culture.
                string html = string.Format(
                    "Date: {0:D}<br />" +
                    "Contact Name: {1} {2}<br />" +
                    "Company: {3}<br />" +
                    "Email: {4}<br />" +
                    "Address: {5}, {6}, {7}, {8}, {9}<br />" +
                    "Phone: {10}<br />",
                    DateTime.Now, user.FirstName, user.LastName, workspace.Name, user.UserName,
                    workspace.Country, workspace.State, workspace.City, workspace.ZipCode, workspace.Address, workspace.Phone);

                var strBuilder = optionalHtml + html;
                var emailBody = "<html><body>" + strBuilder + "</body></html>";

                // The PDF is attached as Quote.pdf, and the subject carries the workspace name.
                StiEmailWorker.SendSystemEmail(new string[]{
                    "sales@vendor.example",
                    "quotes@vendor.example"
                }, "Quote Training (" + workspace.Name + ")", emailBody, bytes, "Quote.pdf");
            }

            private string GetQuoteTrainingPdf(Objects.StiQuoteTrainingCommands.Save command)
            {
                var workspace = StiWorkspaces.Table.Get(SessionKey.Do(command).WorkspaceKey);
                // Without a workspace, the error is recorded and null is returned before any
                // rendering or mailing.
                if (command.MakeWrong().IsNull(workspace).WithSpecifiedKeyIsNotFound("Workspace")) return null;

                var user = SessionKey.Do(command).User;

                // Only the Ru legacy value selects the Russian template; every other value selects
                // the English one.
                StiReport report = workspace.Legacy == StiDeveloperCompanyLegacy.Ru
                    ? this.GetReportRu(workspace, user)
                    : this.GetReportEn(workspace, user);

                // The report is rendered before export so the exporter works on filled pages.
                report.Render(false);

                byte[] data;
                using (var stream = new MemoryStream())
                {
                    var pdfSettings = new StiPdfExportSettings();
                    // Images are exported at full quality and 200 dpi.
                    pdfSettings.ImageQuality = 1.0f;
                    pdfSettings.ImageResolution = 200f;

                    report.ExportDocument(StiExportFormat.Pdf, stream, pdfSettings);

                    // The buffer is copied out before the stream is disposed, and these same bytes
                    // are both emailed and returned.
                    data = stream.ToArray();
                }

                this.SendEmail(command.QuoteTraining, workspace, user, data);

                return Convert.ToBase64String(data);
            }

            private StiReport GetReportRu(StiWorkspace workspace, StiUser user)
            {
                // The template is a manifest resource of the assembly that contains
                // StiPayProService; a missing resource makes the reader fail, and the error
                // reaches RunCommand's catch.
                using (var stream = typeof(StiPayProService).Assembly.GetManifestResourceStream("Stimulsoft.Server.Resources.QuoteTrainingRu.mrt"))
                {
                    string text = new StreamReader(stream).ReadToEnd();

                    // The date uses the Russian long format regardless of the server's culture.
                    text = text.Replace("#DATE#", DateTime.Now.ToString("D", CultureInfo.GetCultureInfo("ru-RU")));
                    // The remote response is inserted as the number exactly as returned.
                    text = text.Replace("#NUM#", this.GetInvoiceNumber());

                    text = text.Replace("#INN#", ReplacesInvalidXML(workspace.Inn));
                    text = text.Replace("#OKPO#", ReplacesInvalidXML(workspace.Okpo));
                    // Trim drops the joining space when one of the name parts is empty.
                    text = text.Replace("#NAME#", (ReplacesInvalidXML(user.FirstName) + " " + ReplacesInvalidXML(user.LastName)).Trim());
                    text = text.Replace("#ADDRESS#", ReplacesInvalidXML(workspace.Name) + ", " + ReplacesInvalidXML(workspace.ZipCode) + ", "
                        + ReplacesInvalidXML(workspace.Country) + ", " + ReplacesInvalidXML(workspace.City) + ", " + ReplacesInvalidXML(workspace.Address));

                    var report = new StiReport();
                    report.LoadFromString(text);

                    return report;
                }
            }

            /// <summary>
            /// SecurityElement.Escape replaces the five XML special characters with entities, so
            /// substituted values cannot break the template text.
            /// </summary>
            private string ReplacesInvalidXML(string text)
            {
                return SecurityElement.Escape(text);
            }

            private string GetInvoiceNumber()
            {
                string urlAddress = "https://www.vendor.example/privates/get-invoice-number.php";
                string data = string.Empty;
                using (var client = new WebClient())
                {
                    // This sets the protocols for every later ServicePointManager connection in
                    // the process, not only this download.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    data = client.DownloadString(urlAddress);
                }

                return data;
            }

            private StiReport GetReportEn(StiWorkspace workspace, StiUser user)
            {
                using (var stream = typeof(StiPayProService).Assembly.GetManifestResourceStream("Stimulsoft.Server.Resources.QuoteTrainingEn.mrt"))
                {
                    string text = new StreamReader(stream).ReadToEnd();

                    text = text.Replace("#DATE#", DateTime.Now.ToShortDateString());
                    text = text.Replace("#COMPANY#", ReplacesInvalidXML(workspace.Name));

                    var info = string.Empty;
                    // Each info line is added only when at least one of its parts is non-empty and
                    // ends with an escaped break.
                    if (!string.IsNullOrEmpty(user.FirstName) || !string.IsNullOrEmpty(user.LastName)) info += (user.FirstName + " " + user.LastName).Trim() + "&lt;br&gt;";
                    if (!string.IsNullOrEmpty(workspace.Address)) info += workspace.Address + "&lt;br&gt;";
                    // Missing parts leave empty slots; for example City "Austin" with no state or
                    // zip gives "Austin, , ".
                    if (!string.IsNullOrEmpty(workspace.City) || !string.IsNullOrEmpty(workspace.State) || !string.IsNullOrEmpty(workspace.ZipCode)) info += workspace.City + ", " + workspace.State + ", " + workspace.ZipCode + "&lt;br&gt;";
                    if (!string.IsNullOrEmpty(workspace.Country)) info += workspace.Country + "&lt;br&gt;";
                    if (!string.IsNullOrEmpty(workspace.Phone)) info += "Phone: " + workspace.Phone + "&lt;br&gt;";

                    // The whole info block is escaped again, so "Ann Lee&lt;br&gt;" becomes "Ann
                    // Lee&amp;lt;br&amp;gt;" in the template text and reads back as "Ann
                    // Lee&lt;br&gt;" once the template is parsed.
                    text = text.Replace("#INFO#", ReplacesInvalidXML(info));

                    var report = new StiReport();
                    report.LoadFromString(text);

                    return report;
                }
            }

        }

    }
}

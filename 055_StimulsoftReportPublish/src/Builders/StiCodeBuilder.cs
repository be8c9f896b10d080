#region Using
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Base class of the builders that write the source code of the application. The code is collected
    /// line by line: BuildCode writes the header, the usings and the class, in that order.
    /// </summary>
    public abstract class StiCodeBuilder : StiBuilder
    {
        #region Fields
        private readonly List<string> codeLines = new List<string>();
        private int webApplicationPort;
        #endregion

        #region Properties
        /// <summary>
        /// The folder of the project templates of the application, below the "Projects" resources.
        /// </summary>
        protected abstract string ProjectFolder { get; }

        /// <summary>
        /// The template files of the project, relative to ProjectFolder.
        /// </summary>
        protected abstract string[] ProjectFiles { get; }

        /// <summary>
        /// The namespaces that the generated code uses.
        /// </summary>
        protected abstract string[] ProjectReferences { get; }

        /// <summary>
        /// The id of the NuGet package of the product that the application references.
        /// </summary>
        public abstract string NuGetId { get; }

        /// <summary>
        /// True when the report is a field of the generated class: the loading code then assigns it
        /// instead of declaring a local variable.
        /// </summary>
        protected virtual bool IsStaticReport => false;

        /// <summary>
        /// The target framework of the generated project.
        /// </summary>
        protected abstract string TargetFramework { get; }

        /// <summary>
        /// True when a connection of the report gets its data registered by the application.
        /// </summary>
        protected bool IsRegDataForReport
        {
            get
            {
                return Options.Connections.Any(c =>
                    c.Usage == StiConnectionUsageType.Xml ||
                    c.Usage == StiConnectionUsageType.Json ||
                    c.Usage == StiConnectionUsageType.BusinessObject);
            }
        }
        #endregion

        #region Methods.Code
        /// <summary>
        /// Returns the code of the application's code file (CodeFileName).
        /// </summary>
        public string BuildCode()
        {
            codeLines.Clear();

            AppendHeader();
            AppendUsings();
            AppendClass();

            return string.Join(Environment.NewLine, codeLines);
        }

        protected abstract void AppendHeader();

        protected abstract void AppendUsings();

        protected abstract void AppendClass();

        protected abstract void AppendConstructor(int tabs);

        protected abstract void AppendReportShowOrDesign(int tabs);

        protected abstract void AppendReportExport(int tabs);

        protected abstract void AppendLicenseKeyFile(int tabs);

        public abstract void AppendReportLoadFromFile(int tabs);

        public abstract void AppendReportLoadFromStringFile(int tabs);

        public abstract void AppendReportLoadFromHyperlink(int tabs);

        public abstract void AppendReportSaveToFile(int tabs);

        /// <summary>
        /// Writes the code that removes the connection from the report's dictionary.
        /// </summary>
        protected abstract void AppendRemoveConnection(int tabs, StiReportConnection connection);

        /// <summary>
        /// Writes the code that reads the XML data of the connection with its schema and registers it.
        /// </summary>
        protected abstract void AppendRegXmlData(int tabs, StiReportConnection connection);

        /// <summary>
        /// Writes the code that reads the JSON data of the connection and registers it.
        /// </summary>
        protected abstract void AppendRegJsonData(int tabs, StiReportConnection connection);

        /// <summary>
        /// Writes the code that registers business objects for the connection.
        /// </summary>
        protected abstract void AppendRegBusinessObjectData(int tabs, StiReportConnection connection);

        /// <summary>
        /// Writes the code that sets the value of the report variable.
        /// </summary>
        protected abstract void AppendReportParameter(int tabs, StiReportParameter parameter);

        /// <summary>
        /// Shows or designs the report, or exports it, as the options say.
        /// </summary>
        protected void AppendReportAction(int tabs)
        {
            if (Options.ReportAction == StiReportActionType.Export)
                AppendReportExport(tabs);
            else
                AppendReportShowOrDesign(tabs);
        }

        /// <summary>
        /// Loads the licence key from its file, when the options include it.
        /// </summary>
        protected void AppendLicenseKey(int tabs)
        {
            if (!Options.IncludeLicenseKey) return;

            AppendLicenseKeyFile(tabs);
            AppendCodeLine();
        }

        /// <summary>
        /// Loads the report from the source that the options name.
        /// </summary>
        protected void AppendReportLoad(int tabs)
        {
            switch (Options.LoadReportSource)
            {
                case StiReportSourceType.String:
                    AppendReportLoadFromStringFile(tabs);
                    break;

                case StiReportSourceType.Hyperlink:
                    AppendReportLoadFromHyperlink(tabs);
                    break;

                default:
                    AppendReportLoadFromFile(tabs);
                    break;
            }
            AppendCodeLine();
        }

        /// <summary>
        /// Loads the licence key and the report, gives the report its data and sets its parameters, as the options say.
        /// </summary>
        protected void AppendReportPrepare(int tabs)
        {
            AppendLicenseKey(tabs);
            AppendReportLoad(tabs);
            AppendRemoveConnections(tabs);
            AppendDefineConnections(tabs);
            AppendReportParameters(tabs);
        }

        protected void AppendReportSave(int tabs)
        {
            AppendReportSaveToFile(tabs);
        }

        /// <summary>
        /// Removes the connections whose data the application gives itself.
        /// </summary>
        protected void AppendRemoveConnections(int tabs)
        {
            var connections = Options.Connections.Where(c => c.Usage != StiConnectionUsageType.FromReport).ToList();
            if (connections.Count == 0) return;

            foreach (var connection in connections)
            {
                AppendRemoveConnection(tabs, connection);
            }
            AppendCodeLine();
        }

        /// <summary>
        /// Registers the data of the connections. When the report is designed, the data is registered
        /// only for its preview (isPreview true).
        /// </summary>
        protected void AppendDefineConnections(int tabs, bool isPreview = false)
        {
            if (Options.ReportAction == StiReportActionType.Design && !isPreview) return;

            foreach (var connection in Options.Connections)
            {
                switch (connection.Usage)
                {
                    case StiConnectionUsageType.Xml:
                        AppendRegXmlData(tabs, connection);
                        break;

                    case StiConnectionUsageType.Json:
                        AppendRegJsonData(tabs, connection);
                        break;

                    case StiConnectionUsageType.BusinessObject:
                        AppendRegBusinessObjectData(tabs, connection);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the variables whose values the publish settings replace.
        /// </summary>
        protected void AppendReportParameters(int tabs)
        {
            var parameters = Options.Parameters.Where(p => p.Usage == StiParameterUsageType.Replace).ToList();
            if (parameters.Count == 0) return;

            foreach (var parameter in parameters)
            {
                AppendReportParameter(tabs, parameter);
            }
            AppendCodeLine();
        }
        #endregion

        #region Methods.Lines
        protected void AppendCodeLine()
        {
            codeLines.Add(string.Empty);
        }

        /// <summary>
        /// Adds a line; with arguments the text is a format string.
        /// </summary>
        protected void AppendCodeLine(string text, params object[] args)
        {
            AppendCodeLine(0, text, args);
        }

        /// <summary>
        /// Adds a line indented by the given number of tabs (four spaces each); with arguments the text
        /// is a format string.
        /// </summary>
        protected void AppendCodeLine(int tabs, string text, params object[] args)
        {
            var line = args != null && args.Length > 0 ? string.Format(text, args) : text;
            codeLines.Add(new string(' ', Math.Max(0, tabs) * 4) + line);
        }

        /// <summary>
        /// Adds the text to the end of the last line.
        /// </summary>
        protected void AppendCodeToLastLine(string text)
        {
            if (codeLines.Count == 0)
                codeLines.Add(text);
            else
                codeLines[codeLines.Count - 1] += text;
        }

        protected void RemoveLastCodeLine()
        {
            if (codeLines.Count > 0)
                codeLines.RemoveAt(codeLines.Count - 1);
        }
        #endregion

        #region Methods.Names
        /// <summary>
        /// The name of the report's file in the application (in ReportsFolder).
        /// </summary>
        public string ReportFileName => GetReportFileName();

        /// <summary>
        /// The name of the report's file in the application.
        /// </summary>
        protected string GetReportFileName()
        {
            // Both separators are cut, so a Windows path names its file on every platform.
            var fileName = Report.ReportFile;
            if (!string.IsNullOrEmpty(fileName))
                fileName = fileName.Substring(fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1);

            if (string.IsNullOrEmpty(fileName))
                fileName = (string.IsNullOrEmpty(Report.ReportName) ? "Report" : Report.ReportName) + ".mrt";

            return fileName;
        }

        /// <summary>
        /// The path of the report's file, relative to the application folder.
        /// </summary>
        protected string GetReportFilePath()
        {
            return Path.Combine(ReportsFolder, GetReportFileName());
        }

        /// <summary>
        /// The path by which the generated code loads the report.
        /// </summary>
        protected virtual string GetReportPath()
        {
            return GetReportFilePath();
        }

        /// <summary>
        /// The address by which the generated code loads the report from the web application.
        /// </summary>
        protected virtual string GetReportHyperlink()
        {
            return string.Format("http://localhost:{0}/{1}", GetWebApplicationPort(), GetReportFilePath().Replace("\\", "/"));
        }

        /// <summary>
        /// The quoted path of a data file of the application.
        /// </summary>
        protected virtual string GetDataFilePath(string fileName)
        {
            return string.Format("\"{0}\"", Path.Combine("Data", fileName));
        }

        /// <summary>
        /// The local port of the web application; chosen once per builder, so the launch settings and
        /// the generated addresses agree.
        /// </summary>
        protected int GetWebApplicationPort()
        {
            if (webApplicationPort == 0)
                webApplicationPort = new Random().Next(50000, 60000);

            return webApplicationPort;
        }

        /// <summary>
        /// The title of the application's page: the alias of the report, or its name.
        /// </summary>
        protected string GetHtmlPageTitle()
        {
            if (!string.IsNullOrEmpty(Report.ReportAlias)) return Report.ReportAlias;
            if (!string.IsNullOrEmpty(Report.ReportName)) return Report.ReportName;
            return "Report";
        }

        /// <summary>
        /// The method of StiReport that loads the report's file: a packed file (.mrz) or an
        /// encrypted file (.mrx) need their own methods.
        /// </summary>
        protected string GetReportLoadMethodName()
        {
            var extension = Path.GetExtension(GetReportFileName()).ToLowerInvariant();
            if (extension == ".mrz") return "LoadPackedReport";
            if (extension == ".mrx") return "LoadEncryptedReport";
            return "Load";
        }

        /// <summary>
        /// The component of the application that takes the report: the designer or the viewer.
        /// </summary>
        protected string GetActionComponentName()
        {
            return Options.ReportAction == StiReportActionType.Design ? "Designer" : "Viewer";
        }

        /// <summary>
        /// The class of the export settings of the chosen format.
        /// </summary>
        protected string GetExportSettingsMethodName()
        {
            return IsDashboardsPresent
                ? string.Format("Sti{0}DashboardExportSettings", Options.ExportFormat)
                : string.Format("Sti{0}ExportSettings", Options.ExportFormat);
        }

        /// <summary>
        /// The name of the file that the export action writes: "Report" with the extension of the chosen format.
        /// </summary>
        protected string GetExportFileName()
        {
            var format = Options.ExportFormat.ToString();
            if (format.StartsWith("Image")) return "Report." + format.Substring(5).ToLowerInvariant();

            switch (Options.ExportFormat)
            {
                case StiExportFormat.Excel2007: return "Report.xlsx";
                case StiExportFormat.Word2007: return "Report.docx";
                case StiExportFormat.Ppt2007: return "Report.pptx";
                case StiExportFormat.Text: return "Report.txt";
                default: return "Report." + format.ToLowerInvariant();
            }
        }

        /// <summary>
        /// The method of StiReportResponse that sends the report exported to the chosen format.
        /// </summary>
        protected string GetExportResponseMethodName()
        {
            return string.Format("ResponseAs{0}", Options.ExportFormat);
        }
        #endregion

        #region Methods.Connections
        /// <summary>
        /// The usage that the publish settings give the connection, FromReport when they name none.
        /// </summary>
        protected StiConnectionUsageType CheckReportConnectionUsage(PriviVel database)
        {
            var connection = Options.Connections.FirstOrDefault(c => c.Name == database.Name);
            return connection != null ? connection.Usage : StiConnectionUsageType.FromReport;
        }

        /// <summary>
        /// True when the application can work with the connection; the base takes every connection.
        /// </summary>
        protected virtual bool CheckReportConnection(PriviVel database)
        {
            return true;
        }

        /// <summary>
        /// Returns a warning for each connection of the report that the application cannot work with.
        /// </summary>
        public override List<StiCheck> Check()
        {
            var checks = base.Check();

            foreach (PriviVel database in Report.Dictionary.Databases)
            {
                if (!CheckReportConnection(database))
                    checks.Add(new StiUnsupportedConnectionCheck { Element = database });
            }

            return checks;
        }
        #endregion

        #region Methods.Project
        /// <summary>
        /// Returns the template of a project file, read from the "Projects" resources of this assembly;
        /// an empty stream when no template ships.
        /// </summary>
        protected virtual MemoryStream GetProjectFile(string filePath)
        {
            var resourceName = string.Format("{0}.Projects.{1}.{2}",
                typeof(StiCodeBuilder).Namespace, ProjectFolder.Replace("\\", "."), filePath.Replace("\\", "."));

            using (var stream = typeof(StiCodeBuilder).Assembly.GetManifestResourceStream(resourceName))
            {
                var memoryStream = new MemoryStream();
                if (stream != null)
                {
                    stream.CopyTo(memoryStream);
                    memoryStream.Position = 0;
                }
                return memoryStream;
            }
        }

        /// <summary>
        /// Fills the project file of the application; the base returns the template as it is.
        /// </summary>
        protected virtual MemoryStream GetApplicationProjectFile(MemoryStream stream)
        {
            return stream;
        }

        /// <summary>
        /// The product packages: the given package, at the version of this build.
        /// </summary>
        protected Dictionary<string, string> GetNuGetPackages(string nuGetId)
        {
            var packages = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(nuGetId))
                packages[nuGetId] = StiVersion.Version;

            return packages;
        }

        /// <summary>
        /// The packages of the data adapters that the report's connections need: the assemblies,
        /// other than the engine, that hold the classes of the connections used from the report.
        /// </summary>
        protected Dictionary<string, string> GetDatabasePackages()
        {
            var packages = new Dictionary<string, string>();
            var engineAssembly = typeof(StiReport).Assembly;

            foreach (PriviVel database in Report.Dictionary.Databases)
            {
                if (CheckReportConnectionUsage(database) != StiConnectionUsageType.FromReport) continue;

                var assembly = database.GetType().Assembly;
                if (assembly == engineAssembly) continue;

                packages[assembly.GetName().Name] = StiVersion.Version;
            }

            return packages;
        }
        #endregion

        protected StiCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}

using System.IO;
using Stimulsoft.Report.CodeDom;

namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Base class of the builders that write the application in VB.NET: the statements that load, save and feed the report.
    /// </summary>
    public abstract class StiVBNetCodeBuilder : StiCodeBuilder
    {
        #region Methods
        /// <summary>
        /// The text as a VB.NET string literal.
        /// </summary>
        protected static string ToVBString(string text)
        {
            return "\"" + (text ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
        }

        protected override void AppendUsings()
        {
            foreach (var reference in ProjectReferences)
            {
                AppendCodeLine("Imports {0}", reference);
            }
            AppendCodeLine();
        }

        protected override void AppendLicenseKeyFile(int tabs)
        {
            AppendCodeLine(tabs, "Stimulsoft.Base.StiLicense.LoadFromFile({0})", ToVBString(Path.Combine(LicenseKeyFolder, "license.key")));
        }

        public override void AppendReportLoadFromFile(int tabs)
        {
            AppendCodeLine(tabs, "Dim report = StiReport.CreateNew{0}()", IsDashboardsPresent ? "Dashboard" : "Report");
            AppendCodeLine(tabs, "report.{0}({1})", GetReportLoadMethodName(), ToVBString(GetReportPath()));
        }

        public override void AppendReportLoadFromStringFile(int tabs)
        {
            AppendCodeLine(tabs, "Dim report = StiReport.CreateNew{0}()", IsDashboardsPresent ? "Dashboard" : "Report");
            AppendCodeLine(tabs, "report.{0}FromString(System.IO.File.ReadAllText({1}))", GetReportLoadMethodName(), ToVBString(GetReportPath()));
        }

        public override void AppendReportLoadFromHyperlink(int tabs)
        {
            AppendCodeLine(tabs, "Dim report = StiReport.CreateNew{0}()", IsDashboardsPresent ? "Dashboard" : "Report");
            AppendCodeLine(tabs, "report.{0}FromUrl({1})", GetReportLoadMethodName(), ToVBString(GetReportHyperlink()));
        }

        public override void AppendReportSaveToFile(int tabs)
        {
            AppendCodeLine(tabs, "report.Save({0})", ToVBString(GetReportPath()));
        }

        protected override void AppendRemoveConnection(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.Dictionary.Databases.Remove(report.Dictionary.Databases({0}))", ToVBString(connection.Name));
        }

        protected override void AppendRegXmlData(int tabs, StiReportConnection connection)
        {
            var alias = StiCodeDomSerializator.ReplaceSymbols(connection.Name);
            AppendCodeLine(tabs, "Dim ds{0} = New DataSet()", alias);
            AppendCodeLine(tabs, "ds{0}.ReadXmlSchema({1})", alias, GetDataFilePath(connection.Name + ".xsd"));
            AppendCodeLine(tabs, "ds{0}.ReadXml({1})", alias, GetDataFilePath(connection.Name + ".xml"));
            AppendCodeLine(tabs, "report.RegData({1}, ds{0})", alias, ToVBString(connection.Name));
            AppendCodeLine();
        }

        protected override void AppendRegJsonData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.Dictionary.Databases.Add(New StiJsonDatabase({0}, {1}))", ToVBString(connection.Name), GetDataFilePath(connection.Name + ".json"));
            AppendCodeLine();
        }

        protected override void AppendRegBusinessObjectData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "'report.RegBusinessObject({0}, businessObject)", ToVBString(connection.Name));
            AppendCodeLine();
        }

        protected override void AppendReportParameter(int tabs, StiReportParameter parameter)
        {
            AppendCodeLine(tabs, "report.Dictionary.Variables({0}).Value = {1}", ToVBString(parameter.Name), ToVBString(parameter.Value));
        }
        #endregion

        protected StiVBNetCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}

#region Using
using System.IO;
using System.Text;
using Stimulsoft.Report.CodeDom;
#endregion Using

namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Base class of the builders that write the application in C#: the statements that load, save
    /// and feed the report.
    /// </summary>
    public abstract class StiCSharpCodeBuilder : StiCodeBuilder
    {
        #region Methods
        /// <summary>
        /// The text as a C# string literal.
        /// </summary>
        protected static string ToCSharpString(string text)
        {
            var sb = new StringBuilder("\"");
            foreach (var c in text ?? string.Empty)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\t': sb.Append("\\t"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.Append('"').ToString();
        }

        /// <summary>
        /// Declares the report variable, or assigns the field when the report is a field of the class.
        /// </summary>
        private void AppendReportCreate(int tabs)
        {
            AppendCodeLine(tabs, "{0}report = StiReport.CreateNew{1}();", IsStaticReport ? "" : "var ", IsDashboardsPresent ? "Dashboard" : "Report");
        }
        #endregion

        #region Methods.Code
        /// <summary>
        /// A using line for each namespace of ProjectReferences, and a blank line.
        /// </summary>
        protected override void AppendUsings()
        {
            foreach (var reference in ProjectReferences)
            {
                AppendCodeLine("using {0};", reference);
            }
            AppendCodeLine();
        }

        protected override void AppendLicenseKeyFile(int tabs)
        {
            AppendCodeLine(tabs, "Stimulsoft.Base.StiLicense.LoadFromFile({0});", ToCSharpString(Path.Combine(LicenseKeyFolder, "license.key")));
        }

        public override void AppendReportLoadFromFile(int tabs)
        {
            AppendReportCreate(tabs);
            AppendCodeLine(tabs, "report.{0}({1});", GetReportLoadMethodName(), ToCSharpString(GetReportPath()));
        }

        public override void AppendReportLoadFromStringFile(int tabs)
        {
            AppendReportCreate(tabs);
            AppendCodeLine(tabs, "var str = System.IO.File.ReadAllText({0});", ToCSharpString(GetReportPath()));
            AppendCodeLine(tabs, "report.{0}FromString(str);", GetReportLoadMethodName());
        }

        public override void AppendReportLoadFromHyperlink(int tabs)
        {
            AppendReportCreate(tabs);
            AppendCodeLine(tabs, "report.{0}FromUrl({1});", GetReportLoadMethodName(), ToCSharpString(GetReportHyperlink()));
        }

        public override void AppendReportSaveToFile(int tabs)
        {
            AppendCodeLine(tabs, "report.Save({0});", ToCSharpString(GetReportPath()));
        }

        protected override void AppendRemoveConnection(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.Dictionary.Databases.Remove(report.Dictionary.Databases[{0}]);", ToCSharpString(connection.Name));
        }

        protected override void AppendRegXmlData(int tabs, StiReportConnection connection)
        {
            var alias = StiCodeDomSerializator.ReplaceSymbols(connection.Name);
            AppendCodeLine(tabs, "var ds{0} = new DataSet();", alias);
            AppendCodeLine(tabs, "ds{0}.ReadXmlSchema({1});", alias, GetDataFilePath(connection.Name + ".xsd"));
            AppendCodeLine(tabs, "ds{0}.ReadXml({1});", alias, GetDataFilePath(connection.Name + ".xml"));
            AppendCodeLine(tabs, "report.RegData({1}, ds{0});", alias, ToCSharpString(connection.Name));
            AppendCodeLine();
        }

        protected override void AppendRegJsonData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.Dictionary.Databases.Add(new StiJsonDatabase({0}, {1}));",
                ToCSharpString(connection.Name), GetDataFilePath(connection.Name + ".json"));
            AppendCodeLine();
        }

        protected override void AppendRegBusinessObjectData(int tabs, StiReportConnection connection)
        {
            // The application gives its own objects; the line names where they are registered.
            AppendCodeLine(tabs, "//report.RegBusinessObject({0}, businessObject);", ToCSharpString(connection.Name));
            AppendCodeLine();
        }

        protected override void AppendReportParameter(int tabs, StiReportParameter parameter)
        {
            AppendCodeLine(tabs, "report.Dictionary.Variables[{0}].Value = {1};", ToCSharpString(parameter.Name), ToCSharpString(parameter.Value));
        }
        #endregion

        protected StiCSharpCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}

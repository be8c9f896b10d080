using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;
using Stimulsoft.Base;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Compilation of the report: the script of the report (the class of the report that the
    /// designer edits) is compiled with the framework's C# compiler, and an instance of that class
    /// becomes the CompiledReport, which is the one rendered.
    /// The region of the designer's generated code is filled with the code that the report's code
    /// generator (StiCodeDomSerializator) writes: the members of the report class and
    /// InitializeComponent, which builds the template in code and joins the scripts of the events.
    /// </summary>
    public partial class StiReport
    {
        #region Consts
        private const string GeneratedCodeRegion = "#region StiReport Designer generated code - do not modify";
        private const string GeneratedCodeEndRegion = "#endregion StiReport Designer generated code - do not modify";
        private const string VBGeneratedCodeRegion = "#Region \"StiReport Designer generated code - do not modify\"";
        private const string VBGeneratedCodeEndRegion = "#End Region";
        #endregion

        #region Properties.Compile
        /// <summary>
        /// Gets or sets the results of the last compilation, with its errors; null before the first one.
        /// </summary>
        [Browsable(false)]
        public CompilerResults CompilerResults { get; set; }

        /// <summary>
        /// Gets or sets whether the report must be compiled before it runs; a report made by
        /// compilation needs no further compiling.
        /// </summary>
        [Browsable(false)]
        public bool NeedsCompiling { get; set; } = true;

        /// <summary>
        /// Gets or sets the assemblies that the report's script names (a report class made from a template sets them).
        /// </summary>
        [Browsable(false)]
        public string[] ReferencedAssemblies { get; set; }

        /// <summary>
        /// Gets whether the report has been compiled into its CompiledReport.
        /// </summary>
        [Browsable(false)]
        public bool IsCompiled => CompiledReport != null;

        /// <summary>
        /// Returns whether the report must be compiled before it runs: it is calculated by compilation and is not compiled yet.
        /// </summary>
        public bool CheckNeedsCompiling()
        {
            return NeedsCompiling && !IsCompiled && CalculationMode == StiCalculationMode.Compilation && !StiOptions.Engine.ForceInterpretationMode;
        }

        /// <summary>
        /// Gets the language of the report's script, with the provider of its code.
        /// </summary>
        [Browsable(false)]
        public StiLanguage Language => new StiLanguage(ScriptLanguage);
        #endregion

        #region Methods.Compile
        /// <summary>
        /// Compiles the report in memory. Errors do not throw: they are in CompilerResults, and
        /// CompiledReport stays null.
        /// </summary>
        public void Compile()
        {
            Compile(null, StiOutputType.ClassLibrary);
        }

        /// <summary>
        /// Compiles the report in memory on a worker thread (the scheduler's parameters editor
        /// compiles a report to read its variables).
        /// </summary>
        public System.Threading.Tasks.Task CompileAsync()
        {
            return System.Threading.Tasks.Task.Run(() => Compile());
        }

        /// <summary>
        /// Compiles the report into the assembly file at the path (in memory when the path is empty).
        /// </summary>
        public void Compile(string path)
        {
            Compile(path, StiOutputType.ClassLibrary);
        }

        /// <summary>
        /// Compiles the report into an assembly of the given kind at the path (in memory when the
        /// path is empty). Errors do not throw: they are in CompilerResults, and CompiledReport stays null.
        /// </summary>
        public void Compile(string path, StiOutputType outputType)
        {
            Compile(path, outputType, true, false);
        }

        /// <summary>
        /// Compiles the report into an assembly of the given kind at the path (in memory when the
        /// path is empty). With autoCreate the CompiledReport is made from the assembly (an error of
        /// the report class's code then comes wrapped in a TargetInvocationException); with
        /// throwException the errors of the compilation throw, with the first one as the message,
        /// else they are in CompilerResults and CompiledReport stays null.
        /// </summary>
        public void Compile(string path, StiOutputType outputType, bool autoCreate, bool throwException)
        {
            CompiledReport = null;

            CompileSources(path, outputType, GetCompileSource());
            if (CompilerResults.Errors.HasErrors)
            {
                if (throwException)
                {
                    var error = CompilerResults.Errors.Cast<CompilerError>().First(e => !e.IsWarning);
                    throw new Exception($"({error.Line},{error.Column}): {error.ErrorNumber}: {error.ErrorText}");
                }
                return;
            }

            if (!autoCreate) return;

            CompiledReport = CreateReportFromAssembly(CompilerResults.CompiledAssembly);
            CompiledReport.RegData(DataStore);
        }

        /// <summary>
        /// Compiles the report into a program at the path that shows, prints or (from the command
        /// line) renders the report into the document file named by its first argument. Errors do
        /// not throw: they are in CompilerResults.
        /// </summary>
        public void CompileStandaloneReport(string path, StiStandaloneReportType type)
        {
            CompiledReport = null;

            var outputType = type == StiStandaloneReportType.CommandLine
                ? StiOutputType.ConsoleApplication
                : StiOutputType.WindowsApplication;

            CompileSources(path, outputType, GetCompileSource(), GetStandaloneEntryCode(type));
        }

        /// <summary>
        /// The class of the program's entry point, in the language of the script: it takes the
        /// report from its own assembly and runs it as the type says.
        /// </summary>
        private string GetStandaloneEntryCode(StiStandaloneReportType type)
        {
            var main = new CodeEntryPointMethod();
            main.CustomAttributes.Add(new CodeAttributeDeclaration(new CodeTypeReference(typeof(STAThreadAttribute))));

            var report = new CodeVariableReferenceExpression("report");
            main.Statements.Add(new CodeVariableDeclarationStatement(typeof(StiReport), "report",
                new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(StiReport)), nameof(GetReportFromAssembly),
                    new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(Assembly)), nameof(Assembly.GetExecutingAssembly)))));

            switch (type)
            {
                case StiStandaloneReportType.Print:
                    main.Statements.Add(new CodeMethodInvokeExpression(report, nameof(Print)));
                    break;

                case StiStandaloneReportType.ShowWithWpf:
                    main.Statements.Add(new CodeMethodInvokeExpression(report, nameof(ShowWithWpf), new CodePrimitiveExpression(true)));
                    break;

                case StiStandaloneReportType.PrintWithWpf:
                    main.Statements.Add(new CodeMethodInvokeExpression(report, nameof(PrintWithWpf), new CodePrimitiveExpression(true)));
                    break;

                case StiStandaloneReportType.CommandLine:
                    main.Statements.Add(new CodeMethodInvokeExpression(report, nameof(Render), new CodePrimitiveExpression(false)));
                    main.Statements.Add(new CodeMethodInvokeExpression(report, nameof(SaveDocument),
                        new CodeIndexerExpression(
                            new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(Environment)), nameof(Environment.GetCommandLineArgs)),
                            new CodePrimitiveExpression(1))));
                    break;

                default:
                    main.Statements.Add(new CodeMethodInvokeExpression(report, nameof(Show), new CodePrimitiveExpression(true)));
                    break;
            }

            var program = new CodeTypeDeclaration("StiStandaloneReport");
            program.Members.Add(main);
            var space = new CodeNamespace("Reports");
            space.Types.Add(program);
            var unit = new CodeCompileUnit();
            unit.Namespaces.Add(space);

            using (var provider = Language.GetProvider().CreateCodeProvider())
            using (var writer = new StringWriter())
            {
                provider.GenerateCodeFromCompileUnit(unit, writer, new CodeGeneratorOptions { BracingStyle = "C" });
                return writer.ToString();
            }
        }

        private void CompileSources(string path, StiOutputType outputType, params string[] sources)
        {
            var parameters = new CompilerParameters
            {
                GenerateExecutable = outputType != StiOutputType.ClassLibrary,
                GenerateInMemory = string.IsNullOrEmpty(path)
            };
            if (!string.IsNullOrEmpty(path)) parameters.OutputAssembly = path;
            if (outputType == StiOutputType.WindowsApplication) parameters.CompilerOptions = "/target:winexe";

            // The engine and every assembly it references (Base, Data, System.Drawing, WinForms…).
            var reportAssembly = typeof(StiReport).Assembly;
            parameters.ReferencedAssemblies.Add(reportAssembly.Location);
            foreach (var name in reportAssembly.GetReferencedAssemblies())
            {
                if (name.Name == "mscorlib") continue;

                var location = Assembly.Load(name).Location;
                if (!string.IsNullOrEmpty(location) && !parameters.ReferencedAssemblies.Contains(location))
                    parameters.ReferencedAssemblies.Add(location);
            }

            // The assemblies of the pages and components of the report (a dashboard and its elements), whose types
            // the generated code names.
            foreach (var assembly in GetComponents().Cast<StiComponent>().Select(c => c.GetType().Assembly).Distinct())
            {
                if (!string.IsNullOrEmpty(assembly.Location) && !parameters.ReferencedAssemblies.Contains(assembly.Location))
                    parameters.ReferencedAssemblies.Add(assembly.Location);
            }

            using (var provider = Language.GetProvider().CreateCodeProvider())
            {
                CompilerResults = provider.CompileAssemblyFromSource(parameters, sources);
            }
        }

        /// <summary>
        /// Returns the name of the assembly file under which the compiled report is cached. The
        /// unique identifier of the template changes on each save, so a changed template gets a new name.
        /// </summary>
        public string GetReportAssemblyCacheName()
        {
            return $"{ReportName}_{ReportGuid}.dll";
        }

        /// <summary>
        /// Returns a new instance of the report class of a compiled report assembly. With lockFile
        /// the assembly is loaded from the file, which stays in use; else it is loaded from the
        /// bytes of the file.
        /// </summary>
        public static StiReport GetReportFromAssembly(string assemblyFile, bool lockFile)
        {
            var assembly = lockFile
                ? Assembly.LoadFrom(assemblyFile)
                : Assembly.Load(File.ReadAllBytes(assemblyFile));

            return CreateReportFromAssembly(assembly);
        }

        /// <summary>
        /// Returns a new instance of the report class of a compiled report assembly.
        /// </summary>
        public static StiReport GetReportFromAssembly(Assembly assembly)
        {
            return CreateReportFromAssembly(assembly);
        }

        private static StiReport CreateReportFromAssembly(Assembly assembly)
        {
            var type = assembly.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(StiReport)) && !t.IsAbstract);
            if (type == null)
                throw new Exception($"The assembly '{assembly.FullName}' holds no report.");

            return (StiReport)StiActivator.CreateObject(type);
        }

        /// <summary>
        /// Returns the script with the region of the generated code filled; an empty script gives
        /// the class of a new report.
        /// </summary>
        private string GetCompileSource()
        {
            var script = string.IsNullOrWhiteSpace(Script) ? GetNewScript() : Script;
            var isVB = ScriptLanguage == StiReportLanguageType.VB;
            var region = isVB ? VBGeneratedCodeRegion : GeneratedCodeRegion;

            var start = script.IndexOf(region, StringComparison.Ordinal);
            var end = start < 0 ? -1 : script.IndexOf(isVB ? VBGeneratedCodeEndRegion : GeneratedCodeEndRegion, start, StringComparison.Ordinal);
            if (end < 0) return script;

            // The region keeps its lines; what stands between them is the generated code.
            start += region.Length;
            end = script.LastIndexOf('\n', end) + 1;
            return script.Substring(0, start) + GetGeneratedCode() + "\r\n" + script.Substring(end);
        }

        /// <summary>
        /// Writes the code of the template into the region of the generated code of the script;
        /// an empty script becomes the class of a new report first.
        /// </summary>
        public void ScriptUpdate()
        {
            Script = GetCompileSource();
        }

        /// <summary>
        /// Packs the script: the region of the generated code keeps its lines and loses the code
        /// between them (it is written again from the template when the report compiles).
        /// </summary>
        public void ScriptPack()
        {
            if (string.IsNullOrEmpty(Script)) return;

            var isVB = ScriptLanguage == StiReportLanguageType.VB;
            var region = isVB ? VBGeneratedCodeRegion : GeneratedCodeRegion;

            var start = Script.IndexOf(region, StringComparison.Ordinal);
            var end = start < 0 ? -1 : Script.IndexOf(isVB ? VBGeneratedCodeEndRegion : GeneratedCodeEndRegion, start, StringComparison.Ordinal);
            if (end < 0) return;

            start += region.Length;
            end = Script.LastIndexOf('\n', end) + 1;
            Script = Script.Substring(0, start) + "\r\n" + Script.Substring(end);
        }

        /// <summary>
        /// Unpacks the script (ScriptPack's reverse): the region of the generated code is filled with the code
        /// of the template, as the code tab shows it with the generated code.
        /// </summary>
        public void ScriptUnpack()
        {
            if (string.IsNullOrEmpty(Script)) return;
            Script = GetCompileSource();
        }

        /// <summary>
        /// Replaces the script by the class of a new report in the script's language, with the code
        /// of the template in its generated region; the designer calls it when the language changes.
        /// </summary>
        public void ScriptNew()
        {
            Script = GetNewScript();
            ScriptUpdate();
        }

        /// <summary>
        /// Writes the source code of the report class to the file at the path.
        /// </summary>
        /// <summary>
        /// Returns the source code of the report class (the code that Compile compiles).
        /// </summary>
        public string SaveReportSourceCode()
        {
            return GetCompileSource();
        }

        public void SaveReportSourceCode(string path)
        {
            SaveReportSourceCode(path, false);
        }

        /// <summary>
        /// Writes the source code of the report class to the file at the path: the whole class with
        /// the code of the template, or, for reports that inherit the template, the script alone,
        /// whose generated region stays as it stands.
        /// </summary>
        public void SaveReportSourceCode(string path, bool saveForInheritedReports)
        {
            var code = saveForInheritedReports
                ? (string.IsNullOrWhiteSpace(Script) ? GetNewScript() : Script)
                : GetCompileSource();

            File.WriteAllText(path, code, Encoding.UTF8);
        }

        private string GetNewScript()
        {
            // A member may not be named as its class: a report with a page or component of its name gets the class Report.
            var className = CodeGenerator.IsValidLanguageIndependentIdentifier(ReportName) && GetComponentByName(ReportName) == null ? ReportName : "Report";

            if (ScriptLanguage == StiReportLanguageType.VB)
                return
                    "Imports System\r\nImports System.Drawing\r\nImports Stimulsoft.Report\r\nImports Stimulsoft.Report.Components\r\n\r\n" +
                    "Namespace Reports\r\n" +
                    $"    Public Class {className}\r\n        Inherits Stimulsoft.Report.StiReport\r\n\r\n" +
                    "        Public Sub New()\r\n            MyBase.New()\r\n            Me.InitializeComponent()\r\n        End Sub\r\n\r\n" +
                    $"        {VBGeneratedCodeRegion}\r\n        {VBGeneratedCodeEndRegion}\r\n" +
                    "    End Class\r\nEnd Namespace\r\n";

            return
                "using System;\r\nusing System.Drawing;\r\nusing Stimulsoft.Report;\r\nusing Stimulsoft.Report.Components;\r\n\r\n" +
                "namespace Reports\r\n{\r\n" +
                $"    public class {className} : Stimulsoft.Report.StiReport\r\n    {{\r\n" +
                $"        public {className}()\r\n        {{\r\n            this.InitializeComponent();\r\n        }}\r\n\r\n" +
                $"        {GeneratedCodeRegion}\r\n        {GeneratedCodeEndRegion}\r\n" +
                "    }\r\n}\r\n";
        }

        /// <summary>
        /// The code of the generated region: the report as code, written by the report's code generator.
        /// </summary>
        private string GetGeneratedCode()
        {
            // Generating reads the template as saving does; it is no save, so the stamps are kept.
            using (var provider = Language.GetProvider().CreateCodeProvider())
            {
                return new StiCodeDomSerializator().Serialize(this, provider);
            }
        }
        #endregion
    }
}

using System;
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
        /// Gets whether the report has been compiled into its CompiledReport.
        /// </summary>
        [Browsable(false)]
        public bool IsCompiled => CompiledReport != null;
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
            CompiledReport = null;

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

            using (var provider = new CSharpCodeProvider())
            {
                CompilerResults = provider.CompileAssemblyFromSource(parameters, GetCompileSource());
            }
            if (CompilerResults.Errors.HasErrors) return;

            CompiledReport = CreateReportFromAssembly(CompilerResults.CompiledAssembly);
            CompiledReport.RegData(DataStore);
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

            var start = script.IndexOf(GeneratedCodeRegion, StringComparison.Ordinal);
            var end = start < 0 ? -1 : script.IndexOf(GeneratedCodeEndRegion, start, StringComparison.Ordinal);
            if (end < 0) return script;

            // The region keeps its lines; what stands between them is the generated code.
            start += GeneratedCodeRegion.Length;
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

        private string GetNewScript()
        {
            var className = CodeGenerator.IsValidLanguageIndependentIdentifier(ReportName) ? ReportName : "Report";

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
            using (var provider = new CSharpCodeProvider())
            {
                return new StiCodeDomSerializator().Serialize(this, provider);
            }
        }
        #endregion
    }
}

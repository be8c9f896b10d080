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
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Compilation of the report: the script of the report (the class of the report that the
    /// designer edits) is compiled with the framework's C# compiler, and an instance of that class
    /// becomes the CompiledReport, which is the one rendered.
    /// The region of the designer's generated code is filled here with a small stand-in for the
    /// code generator: a field for each named component, and InitializeComponent, which loads the
    /// template into the instance, sets the fields and joins the scripts of the component events.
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

            return script.Substring(0, start) + GetGeneratedCode() + script.Substring(end);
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
        /// The stand-in for the designer's generated code (C# 5, which every framework compiler reads).
        /// </summary>
        private string GetGeneratedCode()
        {
            var components = GetComponents().ToList()
                .Where(c => CodeGenerator.IsValidLanguageIndependentIdentifier(c.Name))
                .GroupBy(c => c.Name).Select(g => g.First()).ToList();

            var fields = new StringBuilder();
            var init = new StringBuilder();
            var handlers = new StringBuilder();

            init.AppendLine("        private void InitializeComponent()");
            init.AppendLine("        {");
            // Saving stamps the template as saved; compiling is no save, so the stamps are kept.
            var guid = ReportGuid;
            var changed = ReportChanged;
            var version = ReportVersion;
            var template = SaveToString();
            ReportGuid = guid;
            ReportChanged = changed;
            ReportVersion = version;

            init.AppendLine($"            this.LoadFromString(@\"{template.Replace("\"", "\"\"")}\");");
            init.AppendLine("            this.NeedsCompiling = false;");

            foreach (var comp in components)
            {
                var typeName = comp.GetType().FullName;
                fields.AppendLine($"        public {typeName} {comp.Name};");
                init.AppendLine($"            this.{comp.Name} = ({typeName})this.GetComponentByName(\"{comp.Name}\");");

                // Each event with a script (BeforePrintEvent…) becomes a handler of the .NET event of
                // the same name without "Event" (BeforePrint…).
                foreach (var prop in comp.GetType().GetProperties().Where(p => typeof(StiEvent).IsAssignableFrom(p.PropertyType) && p.Name.EndsWith("Event")))
                {
                    var script = (prop.GetValue(comp, null) as StiEvent)?.Script;
                    var eventInfo = comp.GetType().GetEvent(prop.Name.Substring(0, prop.Name.Length - 5));
                    if (string.IsNullOrWhiteSpace(script) || eventInfo == null) continue;

                    var handlerName = $"{comp.Name}_{eventInfo.Name}";
                    var parameters = eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters();
                    var args = string.Join(", ", parameters.Select(p => $"{p.ParameterType.FullName} {p.Name}"));

                    init.AppendLine($"            this.{comp.Name}.{eventInfo.Name} += new {eventInfo.EventHandlerType.FullName}(this.{handlerName});");
                    handlers.AppendLine($"        public void {handlerName}({args})");
                    handlers.AppendLine("        {");
                    handlers.AppendLine(script);
                    handlers.AppendLine("        }");
                    handlers.AppendLine();
                }
            }
            init.AppendLine("        }");

            return $"{GeneratedCodeRegion}\r\n{fields}\r\n{init}\r\n{handlers}        ";
        }
        #endregion
    }
}

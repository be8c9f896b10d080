/*
 * Loads a report from an assembly stored as a manifest resource inside another assembly. The
 * resource stream is read into a byte array and loaded as an assembly. The first type whose direct
 * base type is StiReport is then instantiated, has its report resources processed and styles
 * applied, and is returned; if no type matches, the result is null.
 */
using System;
using System.IO;
using Stimulsoft.Base.Drawing;
using System.Reflection;

namespace Stimulsoft.Report
{
    public static class StiReportFromResourceLoader
    {
        public static StiReport Load(Assembly resourceAssembly, string resourceName)
        {
            using (var assemblyStream = resourceAssembly.GetManifestResourceStream(resourceName))
                return Load(assemblyStream);
        }

        static StiReport Load(Stream assemblyStream)
        {
            var assemblyBytes = new byte[assemblyStream.Length];
            assemblyStream.Seek(0, SeekOrigin.Begin);
            assemblyStream.Read(assemblyBytes, 0, (int)assemblyStream.Length);

            return Load(Assembly.Load(assemblyBytes));
        }

        static StiReport Load(Assembly assembly)
        {
            var types = assembly.GetTypes();

            foreach (Type type in types)
            {
                // The base type is compared by full name and only one level up, so a class that
                // derives from a subclass of StiReport does not match.
                if (type.BaseType.ToString() == "Stimulsoft.Report.StiReport")
                {
                    var report = Base.StiActivator.CreateObject(type) as StiReport;                    
                    report.ProcessReportResources();
                    report.ApplyStyles();
                    return report;
                }
            }
            return null;
        }
    }    
}

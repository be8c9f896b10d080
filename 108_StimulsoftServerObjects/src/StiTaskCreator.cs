/*
 * Builds concrete task objects from a StiTaskIdent, given as an enum value or as its name. In the
 * switch, every identifier except CommandListRun splits after its first capitalized word into a
 * container class and a nested task class; for example, ReportRunMailing gives
 * StiReportTasks.RunMailing. A reflection helper can build such nested type names at run time and
 * caches the resolved types per identifier.
 */
using System;
using System.Collections;
using System.Reflection;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public static class StiTaskCreator
    {
        #region Fields
        /// <summary>
        /// Caches the Type that CreateTask resolved for each identifier, so the reflection lookup
        /// runs once per identifier.
        /// </summary>
        private static Hashtable typeToTaskType = new Hashtable();
        #endregion

        #region Methods

        public static StiTask New(string identName)
        {
            if (string.IsNullOrEmpty(identName)) return null;
            StiTaskIdent ident;
            // Parsing ignores case; empty or unparsable names return null instead of throwing.
            if (!Enum.TryParse(identName, true, out ident)) return null;

            return New(ident);
        }

        public static StiTask New(StiTaskIdent ident)
        {
            switch (ident)
            {
                case StiTaskIdent.CommandListRun: return new StiCommandListTasks.Run();

                case StiTaskIdent.EmailSend: return new StiEmailTasks.Send();

                case StiTaskIdent.MonitorCheck: return new StiMonitorTasks.Check();
                case StiTaskIdent.MonitorRetrieveProcessors: return new StiMonitorTasks.RetrieveProcessors();
                case StiTaskIdent.MonitorSetProcessorStatus: return new StiMonitorTasks.SetProcessorStatus();

                case StiTaskIdent.QuotaCalcCycles: return new StiQuotaTasks.CalcCycles();

                case StiTaskIdent.ReportExport: return new StiReportTasks.Export();
                case StiTaskIdent.ReportExportAndTransfer: return new StiReportTasks.ExportAndTransfer();
                case StiTaskIdent.ReportRun: return new StiReportTasks.Run();
                case StiTaskIdent.ReportRunAndTransfer: return new StiReportTasks.RunAndTransfer();

                case StiTaskIdent.ReportRunMailing: return new StiReportTasks.RunMailing();


                case StiTaskIdent.SchedulerRun: return new StiSchedulerTasks.Run();
            }

            // Any identifier the switch lacks throws the exception from
            // StiNotRecognizedException.Get.
            throw StiNotRecognizedException.Get(ident);
        }

        /// <summary>
        /// Strips the first capitalized word by scanning from index 1 to the next uppercase letter.
        /// ReportExportAndTransfer becomes ExportAndTransfer, and CommandListRun becomes ListRun.
        /// </summary>
        private static string GetName(StiTaskIdent ident)
        {
            string identName = Enum.GetName(typeof(StiTaskIdent), ident);

            int startIndex = 1;
            for (; startIndex < identName.Length; startIndex++)
            {
                if (Char.IsUpper(identName[startIndex])) break;
            }

            return identName.Substring(startIndex);
        }

        /// <summary>
        /// On a cache miss, loads {assemblyName}.dll, looks up {assemblyName}.{tasksName}+{short
        /// name} as a nested type and caches it only once it is found. A missing assembly or type
        /// throws its own exception.
        /// </summary>
        private static StiTask CreateTask(StiTaskIdent ident, string tasksName, string assemblyName)
        {
            Type type = typeToTaskType[ident] as Type;
            if (type == null)
            {
                Assembly assembly = StiAssemblyFinder.GetAssembly($"{assemblyName}.dll", true);
                if (assembly == null)
                    throw new StiAssemblyNotFoundException(assemblyName);

                string typeName = $"{assemblyName}.{tasksName}+{GetName(ident)}";
                type = assembly.GetType(typeName);
                if (type == null)
                    throw new StiTypeNotFoundException(typeName);

                typeToTaskType[ident] = type;
            }

            // A type that does not derive from StiTask casts to null and is reported as an
            // unrecognized identifier.
            StiTask task = StiActivator.CreateObject(type) as StiTask;
            if (task == null)
                throw StiNotRecognizedException.Get(ident);

            return task;
        }

        #endregion
    }
}

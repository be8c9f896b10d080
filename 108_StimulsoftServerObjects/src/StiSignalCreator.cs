/*
 * Builds concrete signal objects from a StiSignalIdent, given either as an enum value or as its
 * name. In every case of the switch, the identifier's first capitalized word picks a container
 * class and the rest picks the nested class; for example, ItemDeleteProgress gives
 * StiItemSignals.DeleteProgress. A reflection path builds the same kind of nested type name at run
 * time from an assembly name and caches each resolved Type per identifier in a shared Hashtable.
 */
using System;
using System.Reflection;
using System.Collections;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    internal static class StiSignalCreator
    {
        #region Fields
        /// <summary>
        /// Maps each StiSignalIdent to the Type that CreateSignal found for it, so the assembly
        /// search and type lookup run only on the first request for an identifier.
        /// </summary>
        private static Hashtable typeToSignalType = new Hashtable();
        #endregion

        #region Methods

        public static StiSignal New(string identName)
        {
            if (string.IsNullOrEmpty(identName)) return null;
            StiSignalIdent ident;
            // Matching ignores case and also accepts numeric strings. Empty or unparsable text
            // returns null, but a number that is not a defined value parses and then fails in the
            // switch.
            if (!Enum.TryParse(identName, true, out ident)) return null;

            return New(ident);
        }

        /// <summary>
        /// Each case returns a fresh instance, so no two calls share a signal object.
        /// </summary>
        public static StiSignal New(StiSignalIdent ident)
        {
            switch (ident)
            {
                case StiSignalIdent.ConnectionDropBoxAuthComplete: return new StiConnectionSignals.DropBoxAuthComplete();

                case StiSignalIdent.ItemDelete: return new StiItemSignals.Delete();
                case StiSignalIdent.ItemDeleteComplete: return new StiItemSignals.DeleteComplete();
                case StiSignalIdent.ItemDeleteProgress: return new StiItemSignals.DeleteProgress();
                case StiSignalIdent.ItemNew: return new StiItemSignals.New();
                case StiSignalIdent.ItemRecycleBinCleaningComplete: return new StiItemSignals.RecycleBinCleaningComplete();
                case StiSignalIdent.ItemRecycleBinCleaningProgress: return new StiItemSignals.RecycleBinCleaningProgress();
                case StiSignalIdent.ItemRestoreComplete: return new StiItemSignals.RestoreComplete();
                case StiSignalIdent.ItemRestoreProgress: return new StiItemSignals.RestoreProgress();
                case StiSignalIdent.ItemTransferComplete: return new StiItemSignals.TransferComplete();
                case StiSignalIdent.ItemTransferProgress: return new StiItemSignals.TransferProgress();
                case StiSignalIdent.ItemUpdate: return new StiItemSignals.Update();

                case StiSignalIdent.MonitorDeleteTask: return new StiMonitorSignals.DeleteTask();
                case StiSignalIdent.MonitorNewCommand: return new StiMonitorSignals.NewCommand();
                case StiSignalIdent.MonitorNewLog: return new StiMonitorSignals.NewLog();
                case StiSignalIdent.MonitorNewTask: return new StiMonitorSignals.NewTask();
                case StiSignalIdent.MonitorRetrieveProcessorsComplete: return new StiMonitorSignals.RetrieveProcessorsComplete();
                case StiSignalIdent.MonitorUpdateProcessor: return new StiMonitorSignals.UpdateProcessor();
                case StiSignalIdent.MonitorUpdateTask: return new StiMonitorSignals.UpdateTask();

                case StiSignalIdent.NotificationDelete: return new StiNotificationSignals.Delete();
                case StiSignalIdent.NotificationNew: return new StiNotificationSignals.New();
                case StiSignalIdent.NotificationRefresh: return new StiNotificationSignals.Refresh();
                case StiSignalIdent.NotificationUpdate: return new StiNotificationSignals.Update();

                case StiSignalIdent.ReportExportComplete: return new StiReportSignals.ExportComplete();
                case StiSignalIdent.ReportExportProgress: return new StiReportSignals.ExportProgress();
                case StiSignalIdent.ReportFindBookmarkComplete: return new StiReportSignals.FindBookmarkComplete();
                case StiSignalIdent.ReportFindBookmarkProgress: return new StiReportSignals.FindBookmarkProgress();
                case StiSignalIdent.ReportFindHyperlinkComplete: return new StiReportSignals.FindHyperlinkComplete();
                case StiSignalIdent.ReportFindHyperlinkProgress: return new StiReportSignals.FindHyperlinkProgress();
                case StiSignalIdent.ReportFindTextComplete: return new StiReportSignals.FindTextComplete();
                case StiSignalIdent.ReportFindTextProgress: return new StiReportSignals.FindTextProgress();
                case StiSignalIdent.ReportFirstPageReady: return new StiReportSignals.FirstPageReady();
                case StiSignalIdent.ReportRunComplete: return new StiReportSignals.RunComplete();
                case StiSignalIdent.ReportRunProgress: return new StiReportSignals.RunProgress();


                case StiSignalIdent.ReportMailingComplete: return new StiReportSignals.MailingComplete();
                case StiSignalIdent.ReportMailingProgress: return new StiReportSignals.MailingProgress();


                case StiSignalIdent.SchedulerRunComplete: return new StiSchedulerSignals.RunComplete();
                case StiSignalIdent.SchedulerRunProgress: return new StiSchedulerSignals.RunProgress();
            }

            // Identifiers without a case land here and raise the exception from
            // StiNotRecognizedException.Get.
            throw StiNotRecognizedException.Get(ident);
        }

        /// <summary>
        /// Drops the identifier's first capitalized word by scanning from index 1 to the next
        /// uppercase letter. ReportRunComplete yields RunComplete and ItemDelete yields Delete,
        /// while a name with no later uppercase letter yields an empty string.
        /// </summary>
        private static string GetName(StiSignalIdent ident)
        {
            string identName = Enum.GetName(typeof(StiSignalIdent), ident);

            int startIndex = 1;
            for (; startIndex < identName.Length; startIndex++)
            {
                if (Char.IsUpper(identName[startIndex])) break;
            }

            return identName.Substring(startIndex);
        }

        /// <summary>
        /// On a cache miss, loads {assemblyName}.dll through StiAssemblyFinder and asks it for
        /// {assemblyName}.{signalsName}+{short name}, where the plus sign is the runtime's
        /// separator for a nested type. For example, assembly X, container StiItemSignals and
        /// ItemDelete give X.StiItemSignals+Delete.
        /// </summary>
        private static StiSignal CreateSignal(StiSignalIdent ident, string signalsName, string assemblyName)
        {
            Type type = typeToSignalType[ident] as Type;
            if (type == null)
            {
                Assembly assembly = StiAssemblyFinder.GetAssembly($"{assemblyName}.dll", true);
                if (assembly == null)
                    throw new StiAssemblyNotFoundException(assemblyName);

                string typeName = $"{assemblyName}.{signalsName}+{GetName(ident)}";
                type = assembly.GetType(typeName);
                if (type == null)
                    throw new StiTypeNotFoundException(typeName);

                // The type is stored only after both lookups succeed, so a failed lookup is tried
                // again on the next call.
                typeToSignalType[ident] = type;
            }

            // A type that is not a StiSignal casts to null and is reported as an unrecognized
            // identifier.
            StiSignal signal = StiActivator.CreateObject(type) as StiSignal;
            if (signal == null)
                throw StiNotRecognizedException.Get(ident);

            return signal;
        }

        #endregion
    }
}

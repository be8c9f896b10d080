/*
 * Connects the scheduler core to its WPF scheduler window. Each entry point either loads or
 * receives the saved item collection and finds an item by report GUID or by ID. It then opens the
 * window owned by the caller's window handle, either to edit that item or to create a new one.
 * Init registers an instance as the current bridge in StiTaskSchedulerSettings, which must happen
 * before the core can use it.
 */
using System;
using System.Linq;
using System.IO;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.UI;

namespace Stimulsoft.TaskScheduler
{
    public sealed class StiSchedulerBridge : IStiTaskSchedulerBridge
    {
        public void Run(IntPtr handler, string reportGuid, string reportPath)
        {
            // The path is passed on only when it is non-empty, has a report extension and exists,
            // and is then made absolute; otherwise the new-item window receives null.
            var rPath = !string.IsNullOrEmpty(reportPath) && IsCorrectPath(reportPath) && File.Exists(reportPath)
                ? Path.GetFullPath(reportPath) : null;

            var collection = new StiTaskSchedulerItemCollection();
            collection.TryLoad();

            StiTaskSchedulerItem tItem = null;
            if (!string.IsNullOrEmpty(reportGuid))
            {
                tItem = collection.FirstOrDefault(x => x.ReportGuid == reportGuid);
            }

            // An existing item for this report GUID opens for editing; otherwise a new item is
            // started with the report path and GUID. In both cases the dialog result is not used.
            if (tItem != null)
            {
                var dialog = new StiSchedulerWindow(tItem, null, null)
                {
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen
                };
                Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.SetOwner(dialog, handler);
                dialog.ShowDialog();
            }
            else
            {
                var dialog = new StiSchedulerWindow(null, rPath, reportGuid)
                {
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen
                };
                Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.SetOwner(dialog, handler);
                dialog.ShowDialog();
            }
        }

        public static StiTaskSchedulerItem New(StiTaskSchedulerItemCollection collection, IntPtr handler, string reportPath, string reportGuid)
        {
            var dialog = new StiSchedulerWindow(null, reportPath, reportGuid)
            {
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen
            };
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.SetOwner(dialog, handler);
            var dialogResult = dialog.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true counts as confirmation;
            // the new item is then added and the collection re-sorted with the scheduler comparer.
            if (dialogResult == true)
            {
                collection.Add(dialog.TaskSchedulerItem);
                collection.Sort(new StiTaskSchedulerItemCollection.StiShedulerComparison());
                return dialog.TaskSchedulerItem;
            }
            return null;
        }

        public static bool Edit(IntPtr handler, string shedulerID)
        {
            var collection = new StiTaskSchedulerItemCollection();
            collection.TryLoad();

            if (!string.IsNullOrEmpty(shedulerID))
            {
                // Lookup is by scheduler ID, not by report GUID as in Run; an empty ID or no match
                // returns false without showing anything.
                var tItem = collection.FirstOrDefault(x => x.ID == shedulerID);
                if (tItem != null)
                {
                    var dialog = new StiSchedulerWindow(tItem, null, null)
                    {
                        WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen
                    };
                    Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.SetOwner(dialog, handler);
                    var dialogResult = dialog.ShowDialog();
                    if (dialogResult == true)
                        return true;
                }
            }
            return false;
        }

        public IStiSchedulerItemsControl GetSchedulerItemsControl(IntPtr intPtr)
        {
            return new StiSchedulerItemsControl(intPtr);
        }

        private static bool IsCorrectPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            // Lower-casing makes the extension check case-insensitive, so "Report.MRT" passes
            // while "report.mrt.bak" does not.
            path = path.ToLowerInvariant();
            if (path.EndsWith(".mrt") ||
                          path.EndsWith(".mrz") ||
                          path.EndsWith(".mrx"))
                return true;

            return false;
        }

        public static void Init()
        {
            StiTaskSchedulerSettings.Current = new StiSchedulerBridge();
        }
    }
}

/*
 * Runs report tasks on pooled workers, each of which holds a separately created application
 * domain. GetWorker hands out an idle pooled worker or builds a new one, and the constructor
 * creates the domain and adds the worker to the shared static list. Do dispatches the task by its
 * type, then counts the use. Past the configured limit it unloads the domain and drops the worker
 * from the list, so the worker can't be handed out again. All access to the list and to the busy
 * flags goes through one static lock, and ReleaseWorkers unloads and empties the whole pool.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiAppDomainWorker
    {
        #region Fields
        /// <summary>
        /// Set by Load and cleared by Unload; it stays null when domain creation failed.
        /// </summary>
        private AppDomain domain;
        /// <summary>
        /// Counts every finished Do call, including failed or unsupported ones, and is never reset.
        /// </summary>
        private int domainUsageCounter = 0;
        private bool isBusy = false;
        private static object lockObject = new object();
        private static List<StiAppDomainWorker> workers = new List<StiAppDomainWorker>();
        #endregion

        #region Methods.Static
        /// <summary>
        /// Reuses the first idle worker; the list is scanned and the worker marked busy under the
        /// lock, so no other thread can take the same worker.
        /// </summary>
        public static StiAppDomainWorker GetWorker()
        {
            lock (lockObject)
            {
                foreach (var worker in workers) 
                {
                    if (!worker.isBusy)
                    {
                        worker.isBusy = true;
                        return worker;
                    }
                }
            }

            // With no idle worker, a new one is built outside the lock, and its busy flag is left
            // for Do to set.
            return new StiAppDomainWorker();
        }

        public static void ReleaseWorkers()
        {
            lock (lockObject)
            {
                // Each worker is removed from the list after Unload, even if unloading failed,
                // which is what ends this loop; the lock is re-entrant for the same thread, so the
                // nested lock inside Unload does not block.
                while (workers.Count > 0)
                {
                    var worker = workers[0];
                    worker.Unload();
                    workers.Remove(worker);
                }
            }
        }
        #endregion

        #region Methods
        private void Load()
        {
            try
            {
                var setup = new AppDomainSetup
                {
                    ShadowCopyFiles = "false",
                    ApplicationBase = AppDomain.CurrentDomain.BaseDirectory
                };

                // If this throws, the error is only logged and the worker is not added to the
                // list, so GetWorker never reuses it.
                this.domain = AppDomain.CreateDomain(StiGuidUtils.NewGuid(), AppDomain.CurrentDomain.Evidence, setup);

                lock (lockObject)
                    workers.Add(this);
            }
            catch (Exception e)
            {
                StiLog.Reports.WriteError(e);
            }
        }

        private void Unload()
        {
            try
            {
                if (this.domain != null)
                {
                    AppDomain.Unload(this.domain);
                    this.domain = null;
                }

                lock (lockObject)
                    workers.Remove(this);
            }
            catch (Exception e)
            {
                StiLog.Reports.WriteError(e);
            }
        }

        public StiTaskResult Do(StiTaskContext context)
        {
            try
            {
                lock (lockObject)
                    isBusy = true;

                // The first matching task type picks the handler; Mailing receives the whole
                // context rather than only the task.
                if (context.Task is Objects.StiReportTasks.Export)
                {
                    var appDomainObj = new StiReportInAppDomain.Export();
                    return appDomainObj.Do(context.Task as Objects.StiReportTasks.Export);
                }

                if (context.Task is Objects.StiReportTasks.Run)
                {
                    var appDomainObj = new StiReportInAppDomain.Run();
                    return appDomainObj.Do(context.Task as Objects.StiReportTasks.Run);
                }

                if (context.Task is Objects.StiReportTasks.RunMailing)
                {
                    var appDomainObj = new StiReportInAppDomain.Mailing();
                    return appDomainObj.Do(context);
                }

                throw new StiNotSupportedException();
            }
            finally
            {
                domainUsageCounter++;

                // Example: with a limit of 5, the sixth call makes the counter 6 and unloads the
                // domain, removing the worker from the pool.
                if (domainUsageCounter > StiServerConfig.Reports.MaximumDomainUsageCounter)
                    Unload();

                // The flag is cleared last, after any unload, so it is released even when the task
                // threw.
                lock (lockObject)
                    isBusy = false;
            }
        }
        #endregion

        #region Constructors
        public StiAppDomainWorker()
        {
            Load();
        }
        #endregion
    }
}

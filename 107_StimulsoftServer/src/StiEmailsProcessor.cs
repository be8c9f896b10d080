/*
 * Background processor that takes e-mail send tasks one at a time from StiEmails.Queue and sends
 * each through StiEmailAgent. Process pulls at most one task per call, and RunTask dispatches it
 * by ident and then completes it on the queue whether it succeeded or threw. A failed send is
 * recorded on the task itself. Failures outside task handling are counted in a static field shared
 * by all instances, and after six in a row the processor writes an error file and stops the server
 * agent.
 */
using System;
using Stimulsoft.Server.Objects;
using StiEmailTasks = Stimulsoft.Server.Objects.StiEmailTasks;

namespace Stimulsoft.Server
{
    /// <summary>
    /// E-mails processor for a sending e-mails.
    /// </summary>
    public class StiEmailsProcessor : StiProcessor
    {
        #region Properties

        public override string Name
        {
            get
            {
                return "Emails-Processor";
            }
        }

        protected override TimeSpan SuspendTime
        {
            get
            {
                return StiServerConfig.Processors.EmailsProcessorSuspendTime;
            }
        }

        #endregion

        #region Process

        protected override void Process()
        {
            try
            {
                ProcessEmailMessages();
                // A clean pass resets the counter and removes any earlier error file, so only
                // consecutive failures reach the limit; if the Delete itself throws, that pass
                // counts as a failure.
                failedTaskReceivingCount = 0;
                StiServerFile.EmailProcessorError.Delete();
            }
            catch (Exception e)
            {
                StiLog.QuotaMessages.WriteError(e);

                failedTaskReceivingCount++;
                // Example: failures one to five only log; the sixth raises the count to 6, which
                // passes the check and triggers the stop.
                if (failedTaskReceivingCount > 5)
                {
                    StiServerFile.EmailProcessorError.WriteError(StiExceptionConverter.ConvertToString(e));

                    StiServerAgentAssembly.Stop(Core as StiCore);
                }
            }
        }
        #endregion

        private static int failedTaskReceivingCount = 0;

        #region Ctor

        public StiEmailsProcessor(IStiCore core, int? processorIndex)
            : base(core, processorIndex)
        {
        }

        #endregion
        protected void ProcessEmailMessages()
        {
            var task = StiEmails.Queue.Receive(false);
            if (task == null)
                return;

            try
            {
                // Errors thrown by RunTask, such as an unrecognized ident, are logged under Tasks
                // here and never reach the failure counter in Process.
                RunTask(task, true);
            }
            catch (Exception e)
            {
                StiLog.Tasks.WriteError(e);
            }
        }

        #region Tasks

        /// <summary>
        /// Runs e-mail send task.
        /// </summary>
        /// <param name="task">Task for a execution.</param>
        private void RunEmailsSendTask(StiEmailTasks.Send task)
        {
            try
            {
                StiEmailAgent.SendEmail(task.Email);
            }
            catch (Exception e)
            {
                // The return skips MakeFine, so a task whose send failed is marked only as wrong.
                task.MakeWrong(e, true);
                return;
            }

            task.MakeFine(false);
        }

        #endregion

        #region Run Task

        /// <summary>
        /// Runs the specified task.
        /// </summary>
        /// <param name="task">Task for a execution.</param>
        /// <param name="taskLogAllowed">Whether the task may be logged.</param>
        public StiTask RunTask(StiTask task, bool taskLogAllowed = true)
        {
            try
            {
                if (task.Ident == StiTaskIdent.Emails_Send)
                    RunEmailsSendTask(task as StiEmailTasks.Send);
                else
                    throw StiNotRecognizedException.Get(task.Ident);

                return task;
            }
            finally
            {
                // Runs on both the success and the exception path, so each received task is passed
                // to Complete once.
                if (task != null)
                    StiEmails.Queue.Complete(task);
            }
        }

        #endregion
    }
}

/*
 * Sends an email on an un-awaited thread-pool task when StiTaskCenter.AllowThread is set, and
 * otherwise queues a Send task on StiEmails.Queue.
 */
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiEmailAgentHub
    {
        #region Send

        internal static void SendEmail(StiEmail email, StiTask task = null)
        {
            if (StiTaskCenter.AllowThread)
                Task.Run(() => StiEmailAgent.SendEmail(email, task));

            else
                StiEmails.Queue.Send(new Objects.StiEmailTasks.Send { Email = email });
        }

        #endregion
    }
}

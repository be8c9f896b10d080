/*
 * Installs a COM message filter on the calling thread so automation calls into a busy Visual
 * Studio instance are retried rather than failing at once. Register must run before the automation
 * calls and Revoke after them, which ToolBoxCreator does with a try/finally. The filter accepts
 * every incoming call and asks for default processing of pending messages. It retries a rejected
 * call every 200 ms only when the server answered retry-later, and cancels it otherwise.
 */
using System;
using System.Runtime.InteropServices;

namespace Stimulsoft.Install
{
    /// <summary>
    /// The GUID is the standard IOleMessageFilter interface identifier. PreserveSig passes each
    /// integer return straight back to COM instead of mapping it to exceptions.
    /// </summary>
    [ComImport, Guid("00000016-0000-0000-C000-000000000046"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IOleMessageFilter
    {
        [PreserveSig]
        int HandleInComingCall(
            int dwCallType,
            IntPtr hTaskCaller,
            int dwTickCount,
            IntPtr lpInterfaceInfo);

        [PreserveSig]
        int RetryRejectedCall(
            IntPtr hTaskCallee,
            int dwTickCount,
            int dwRejectType);

        [PreserveSig]
        int MessagePending(
            IntPtr hTaskCallee,
            int dwTickCount,
            int dwPendingType);
    }

    class MessageFilter : IOleMessageFilter
    {
        [DllImport("Ole32.dll")]
        private static extern int CoRegisterMessageFilter(
            IOleMessageFilter newfilter,
            out IOleMessageFilter oldfilter);

        int IOleMessageFilter.HandleInComingCall(
            int dwCallType, System.IntPtr hTaskCaller,
            int dwTickCount, System.IntPtr lpInterfaceInfo)
        {
            return 0;
        }

        int IOleMessageFilter.MessagePending(System.IntPtr hTaskCallee,
            int dwTickCount, int dwPendingType)
        {
            // Return PENDINGMSG_WAITDEFPROCESS.
            return 2;
        }

        /// <summary>
        /// Any other reject type, such as an outright rejection, returns -1, so COM cancels the
        /// call and the caller sees an error.
        /// </summary>
        int IOleMessageFilter.RetryRejectedCall(System.IntPtr hTaskCallee,
            int dwTickCount, int dwRejectType)
        {

            // Thread call was rejected, so try again.
            if (dwRejectType == 2)
                // flag = SERVERCALL_RETRYLATER.
                return 200; // Retry after 200 milliseconds

            // Too busy; cancel call.
            return -1;
        }

        public static void Register()
        {
            IOleMessageFilter newFilter = new MessageFilter();
            IOleMessageFilter oldFilter = null;
            CoRegisterMessageFilter(newFilter, out oldFilter);
        }

        /// <summary>
        /// Passing null removes the filter, so this must run on the same thread that called
        /// Register.
        /// </summary>
        public static void Revoke()
        {
            IOleMessageFilter oldFilter = null;
            CoRegisterMessageFilter(null, out oldFilter);
        }
    }
}

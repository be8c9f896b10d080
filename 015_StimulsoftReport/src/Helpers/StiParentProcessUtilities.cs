/*
 * Finds the current process's parent by taking a Toolhelp process snapshot and scanning it for the
 * entry whose id matches this process. It then opens the parent as a Process, and
 * TryGetProcessPath reads that process's executable path. Every failure along the way, thrown or
 * returned, ends in null rather than an exception. The snapshot handle is owned here and released
 * before GetParentProcess returns.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Stimulsoft.Report.Helpers
{
    internal static class StiParentProcessUtilities
    {
        /// <summary>
        /// Sequential layout keeps the fields in declared order so they marshal into the native
        /// process entry record that the Process32 calls fill.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct PROCESSENTRY32
        {
            public uint dwSize;
            public uint cntUsage;
            public uint th32ProcessID;
            public IntPtr th32DefaultHeapID;
            public uint th32ModuleID;
            public uint cntThreads;
            public uint th32ParentProcessID;
            public Int32 pcPriClassBase;
            public uint dwFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szExeFile;
        }

        private const uint TH32CS_SNAPPROCESS = 0x00000002;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr CreateToolhelp32Snapshot(uint dwFlags, uint th32ProcessID);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Process32First(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Process32Next(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hHandle);

        public static Process GetParentProcess()
        {
            IntPtr hSnapshot = IntPtr.Zero;
            try
            {
                int currentPid = Process.GetCurrentProcess().Id;

                hSnapshot = CreateToolhelp32Snapshot(TH32CS_SNAPPROCESS, 0);
                // A failed snapshot comes back as zero or as the invalid handle value -1; both
                // mean no parent can be found.
                if (hSnapshot == IntPtr.Zero || hSnapshot == new IntPtr(-1))
                    return null;

                // The native API requires dwSize to hold the structure size before Process32First
                // is called, otherwise the call fails.
                var pe32 = new PROCESSENTRY32
                {
                    dwSize = (uint)Marshal.SizeOf(typeof(PROCESSENTRY32))
                };

                if (!Process32First(hSnapshot, ref pe32))
                    return null;

                // Entries are visited one by one until the current process id matches; if the
                // snapshot runs out first, control falls through to the final null return.
                do
                {
                    if ((int)pe32.th32ProcessID == currentPid)
                    {
                        int parentPid = (int)pe32.th32ParentProcessID;
                        // A zero or negative parent id cannot name a usable process.
                        if (parentPid <= 0)
                            return null;

                        try
                        {
                            // GetProcessById throws when no process with that id is running; the
                            // catch turns that into null.
                            return Process.GetProcessById(parentPid);
                        }
                        catch
                        {
                            return null;
                        }
                    }
                }
                while (Process32Next(hSnapshot, ref pe32));
            }
            catch
            {
            }
            finally
            {
                // Runs on every exit path, including the returns inside the loop, and skips both
                // failure values so only a real handle is closed.
                if (hSnapshot != IntPtr.Zero && hSnapshot != new IntPtr(-1))
                    CloseHandle(hSnapshot);
            }

            return null;
        }

        public static string TryGetProcessPath(Process p)
        {
            if (p == null)
                return null;

            try
            {
                // Reading the main module of another process can throw; both that and a null
                // module yield null.
                return p.MainModule?.FileName;
            }
            catch
            {
                return null;
            }
        }
    }
}

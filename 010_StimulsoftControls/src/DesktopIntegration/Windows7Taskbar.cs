using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Controls.DesktopIntegration
{
    /// <summary>
    /// The taskbar of Windows 7 and later (the shell's ITaskbarList3): the progress shown on the
    /// taskbar button of a window and the tooltip of its thumbnail. On other systems it does nothing.
    /// </summary>
    public static class Windows7Taskbar
    {
        #region enum ThumbnailProgressState
        /// <summary>
        /// The kind of progress the taskbar button shows.
        /// </summary>
        public enum ThumbnailProgressState
        {
            NoProgress = 0,
            Indeterminate = 0x1,
            Normal = 0x2,
            Error = 0x4,
            Paused = 0x8
        }
        #endregion

        #region Fields
        private static ITaskbarList3 taskbarList;
        private static uint taskbarButtonCreatedMessage;
        #endregion

        #region Properties
        /// <summary>
        /// Gets whether the system has the taskbar of Windows 7 or later.
        /// </summary>
        public static bool IsWindowsVistaOrGreater =>
            Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1);

        /// <summary>
        /// Gets the message the shell sends a window once its taskbar button exists.
        /// </summary>
        public static uint TaskbarButtonCreatedMessage
        {
            get
            {
                if (taskbarButtonCreatedMessage == 0 && IsWindowsVistaOrGreater)
                    taskbarButtonCreatedMessage = RegisterWindowMessage("TaskbarButtonCreated");
                return taskbarButtonCreatedMessage;
            }
        }

        internal static ITaskbarList3 TaskbarList
        {
            get
            {
                if (taskbarList == null && IsWindowsVistaOrGreater)
                {
                    taskbarList = (ITaskbarList3)new CTaskbarList();
                    taskbarList.HrInit();
                }
                return taskbarList;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the tooltip of the thumbnail of the window.
        /// </summary>
        public static void SetThumbnailTooltip(IntPtr hwnd, string tooltip)
        {
            TaskbarList?.SetThumbnailTooltip(hwnd, tooltip);
        }

        /// <summary>
        /// Shows progress on the taskbar button of the window: a window handle, a control, or
        /// anything else for the main window of the program.
        /// </summary>
        public static void ShowTaskbarProgress(object window, ThumbnailProgressState state)
        {
            var list = TaskbarList;
            if (list == null) return;
            list.SetProgressState(GetHandle(window), state);
        }

        /// <summary>
        /// Takes the progress off the taskbar button of the main window.
        /// </summary>
        public static void HideTaskbarProgress()
        {
            TaskbarList?.SetProgressState(GetHandle(null), ThumbnailProgressState.NoProgress);
        }

        private static IntPtr GetHandle(object window)
        {
            if (window is IntPtr handle && handle != IntPtr.Zero) return handle;
            if (window is Control control && control.IsHandleCreated) return control.Handle;
            return Process.GetCurrentProcess().MainWindowHandle;
        }

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern uint RegisterWindowMessage(string lpString);
        #endregion

        #region COM
        [ComImport, Guid("56FDF344-FD6D-11d0-958A-006097C9A090"), ClassInterface(ClassInterfaceType.None)]
        private class CTaskbarList
        {
        }

        [ComImport, Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface ITaskbarList3
        {
            // ITaskbarList
            void HrInit();
            void AddTab(IntPtr hwnd);
            void DeleteTab(IntPtr hwnd);
            void ActivateTab(IntPtr hwnd);
            void SetActiveAlt(IntPtr hwnd);
            // ITaskbarList2
            void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fFullscreen);
            // ITaskbarList3
            void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal);
            void SetProgressState(IntPtr hwnd, ThumbnailProgressState tbpFlags);
            void RegisterTab(IntPtr hwndTab, IntPtr hwndMDI);
            void UnregisterTab(IntPtr hwndTab);
            void SetTabOrder(IntPtr hwndTab, IntPtr hwndInsertBefore);
            void SetTabActive(IntPtr hwndTab, IntPtr hwndMDI, uint dwReserved);
            void ThumbBarAddButtons(IntPtr hwnd, uint cButtons, [MarshalAs(UnmanagedType.LPArray)] ThumbnailButtons.ThumbButtonData[] pButtons);
            void ThumbBarUpdateButtons(IntPtr hwnd, uint cButtons, [MarshalAs(UnmanagedType.LPArray)] ThumbnailButtons.ThumbButtonData[] pButtons);
            void ThumbBarSetImageList(IntPtr hwnd, IntPtr himl);
            void SetOverlayIcon(IntPtr hwnd, IntPtr hIcon, [MarshalAs(UnmanagedType.LPWStr)] string pszDescription);
            void SetThumbnailTooltip(IntPtr hwnd, [MarshalAs(UnmanagedType.LPWStr)] string pszTip);
            void SetThumbnailClip(IntPtr hwnd, IntPtr prcClip);
        }
        #endregion
    }
}

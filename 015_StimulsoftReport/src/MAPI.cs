using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Hands a file to the e-mail program of the system as the attachment of a new message, through
    /// Simple MAPI (MAPISendMail of mapi32.dll), which opens the message for the user to complete.
    /// Where the system has no Simple MAPI (Linux, macOS) the message is opened through a mailto
    /// link, which cannot carry the attachment: the body names the file to attach.
    /// </summary>
    public static class MAPI
    {
        #region Structures
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationID;
            public int Flags;
            public IntPtr Originator;
            public int RecipCount;
            public IntPtr Recips;
            public int FileCount;
            public IntPtr Files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position = -1;
            public string PathName;
            public string FileName;
            public IntPtr FileType;
        }
        #endregion

        #region Consts
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        #endregion

        [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Opens a new message of the e-mail program with the subject, the body and the file attached.
        /// </summary>
        public static void SendEMail(string subject, string body, string fileName)
        {
            var file = new MapiFileDesc { PathName = fileName, FileName = Path.GetFileName(fileName) };
            var filePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MapiFileDesc)));
            try
            {
                Marshal.StructureToPtr(file, filePtr, false);
                var message = new MapiMessage
                {
                    Subject = subject,
                    NoteText = body,
                    FileCount = 1,
                    Files = filePtr
                };
                MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_DIALOG | MAPI_LOGON_UI, 0);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                var text = string.IsNullOrEmpty(body) ? fileName : body + Environment.NewLine + fileName;
                var link = $"mailto:?subject={Uri.EscapeDataString(subject ?? string.Empty)}&body={Uri.EscapeDataString(text)}";
                Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
            }
            finally
            {
                Marshal.DestroyStructure(filePtr, typeof(MapiFileDesc));
                Marshal.FreeHGlobal(filePtr);
            }
        }
    }
}

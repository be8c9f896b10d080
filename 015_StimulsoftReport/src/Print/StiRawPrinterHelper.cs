/*
 * Sends text to a Windows printer as raw bytes through the spooler, bypassing any driver
 * rendering. It follows the winspool sequence: open printer, start document, start page, write,
 * end page, end document, close. When a step fails, only the steps already begun are undone, in
 * reverse, and a Win32Exception is thrown. The three-argument overload first sends the configured
 * dot-matrix format sequence as its own print job, then sends the text; both are ASCII-encoded.
 */
using System;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace Stimulsoft.Report.Print
{
    /// <summary>
    /// Данный класс позволяет производить прямую печать на ленточные принтеры.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public sealed class StiRawPrinterHelper
    {
        #region Structs
        // Структура описания 1-уровня DOCINFO.
        private struct DOC_INFO_1
        {
            /// <summary>
            /// The field order has to match the native DOC_INFO_1: document name, output file, data
            /// type. pOutputFile is left null, so output goes to the printer rather than to a file.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pDataType;
        }
        #endregion

        #region Methods
        #region Imports
        /// <summary>
        /// With ExactSpelling false and CharSet.Unicode, this binds to OpenPrinterW. Passing 0 for
        /// pDefault means no PRINTER_DEFAULTS are given.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "OpenPrinter", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = false, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinter(string pPrinterName, ref IntPtr phPrinter, int pDefault);
        /// <summary>
        /// Returns the spooler job id, or 0 on failure. Level 1 tells the spooler that pDocInfo is
        /// a DOC_INFO_1.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "StartDocPrinter", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = false, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 StartDocPrinter(IntPtr hPrinter, Int32 Level, ref DOC_INFO_1 pDocInfo);
        [DllImport("winspool.drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);
        /// <summary>
        /// The data is a byte array passed through unchanged, so CharSet has no effect here.
        /// pcWritten receives the number of bytes the spooler accepted.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] data, Int32 buf, ref Int32 pcWritten);
        [DllImport("winspool.drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ClosePrinter(IntPtr hPrinter);
        #endregion

        #region SendStringToPrinter
        /// <summary>
        /// Отправляет отформатированную строку в качестве RAW-данных на указанный принтер.
        /// </summary>
        public static void SendStringToPrinter(string printerName, string docName, string text)
        {
            // A null or empty sequence is skipped. Otherwise it goes out as a separate print job
            // ahead of the text.
            if ((StiOptions.Print.DotMatrixFormatSequence != null) && (StiOptions.Print.DotMatrixFormatSequence.Length > 0))
            {
                SendStringToPrinter(printerName, docName, StiOptions.Print.DotMatrixFormatSequence, System.Text.Encoding.ASCII);
            }

            // Encoding.ASCII replaces every character above 127 with '?', for example "é" becomes
            // byte 0x3F.
            SendStringToPrinter(printerName, docName, text, System.Text.Encoding.ASCII);
        }

        public static void SendStringToPrinter(string printerName, string docName, string text, System.Text.Encoding encoding)
        {
            IntPtr hPrinter = IntPtr.Zero; 	// указатель на принтер
            DOC_INFO_1 di = new DOC_INFO_1();    // создаем структуру, с помощью которой будем работать        
            Int32 dwCount;               		     // количество реально записанных в принтер байт
            di.pDataType = "RAW";        		     // тип "печать на ленточный принтер"
            // A null document name is sent as an empty string.
            di.pDocName = docName == null ? "" : docName;       		 // имя документа - просто для информации

            // получаем указатель на принтер с заданным именем
            if (!OpenPrinter(printerName, ref hPrinter, 0))
            {
                hPrinter = IntPtr.Zero;
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // объявляем новый документ для печати
            if (StartDocPrinter(hPrinter, 1, ref di) == 0)
            {
                // The document failed to start, so only the open handle has to be released.
                ClosePrinter(hPrinter);
                hPrinter = IntPtr.Zero;
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // обозначаем, что будем печатать
            if (!StartPagePrinter(hPrinter))
            {    
                // The document is already open here, so it is ended before the handle is closed.
                EndDocPrinter(hPrinter);
                ClosePrinter(hPrinter);
                hPrinter = IntPtr.Zero;
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
                     
            // конвертируем строку в буфер
            dwCount = 0;
            byte[] data = encoding.GetBytes(text);
            
            // отправляем данные на печать
            if (!WritePrinter(hPrinter, data, data.Length, ref dwCount))
            {
                // The error code is read before the cleanup calls, because those calls can
                // overwrite the thread's last error.
                int error = Marshal.GetLastWin32Error();
                EndPagePrinter(hPrinter);
                EndDocPrinter(hPrinter);
                ClosePrinter(hPrinter);
                hPrinter = IntPtr.Zero;
                throw new Win32Exception(error);
            }
    
            // заканчиваем работу       
            EndPagePrinter(hPrinter);
            EndDocPrinter(hPrinter);
            ClosePrinter(hPrinter);
            hPrinter = IntPtr.Zero;
        }
        #endregion
        #endregion
    }
}

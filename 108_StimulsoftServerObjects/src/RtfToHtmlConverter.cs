/*
 * Converts RTF text to HTML in two stages: WPF's RichTextBox turns the RTF into XAML, and
 * HtmlFromXamlConverter turns that XAML into HTML. WPF controls have to be created on an STA
 * thread, so ConvertRtfToHtml starts a dedicated STA thread and blocks until it ends. The caller
 * and the worker share one ConvertRtfThreadData object, which carries the RTF in and the HTML out.
 */
#region Usings
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region RtfToHtmlConverter
    public class RtfToHtmlConverter
    {
        #region Consts
        private const string FlowDocumentFormat = "<FlowDocument>{0}</FlowDocument>";
        #endregion

        #region Methods
        public string ConvertRtfToHtml(string rtfText)
        {
            var thread = new Thread(ConvertRtfInSTAThread);
            var threadData = new ConvertRtfThreadData { RtfText = rtfText };

            try
            {
                // The apartment state has to be set before Start, because a started thread can no
                // longer change it.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(threadData);
                // Join blocks until the worker has stored its result, so HtmlText is final by the
                // time it is read below.
                thread.Join();
            }
            catch
            {
                // Failures to start or join the thread yield an empty string; an exception thrown
                // inside the worker thread is caught there and yields an empty string too.
                return string.Empty;
            }

            return threadData.HtmlText;
        }

        private void ConvertRtfInSTAThread(object rtf)
        {
            // Start always passes a ConvertRtfThreadData, so this cast does not produce null.
            var threadData = rtf as ConvertRtfThreadData;
            try
            {
                // The XAML is wrapped in a FlowDocument element so the HTML converter receives a
                // whole document; for null or empty RTF this yields
                // "<FlowDocument></FlowDocument>".
                var xaml = string.Format(FlowDocumentFormat, ConvertRtfToXaml(threadData.RtfText));

                threadData.HtmlText = HtmlFromXamlConverter.ConvertXamlToHtml(xaml, false);
            }
            catch
            {
                threadData.HtmlText = string.Empty;
            }
        }

        private static string ConvertRtfToXaml(string rtfText)
        {
            var richTextBox = new RichTextBox();
            // Null or empty RTF returns at once, so nothing is loaded into the RichTextBox.
            if (string.IsNullOrEmpty(rtfText))
                return "";

            // This range spans the control's whole empty document, so Load below replaces all of
            // its content.
            var textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);

            using (var rtfStream = new MemoryStream())
            using (var writer = new StreamWriter(rtfStream))
            {
                writer.Write(rtfText);
                // Flush pushes the buffered characters into the memory stream, and the rewind lets
                // Load read them from the first byte; without either step Load would see no data.
                writer.Flush();
                rtfStream.Seek(0, SeekOrigin.Begin);

                textRange.Load(rtfStream, DataFormats.Rtf);
            }

            using (var xamlStream = new MemoryStream())
            {
                // The range is built again so that it spans the document as it stands after the
                // RTF was loaded.
                textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                textRange.Save(xamlStream, DataFormats.Xaml);
                // Save leaves the position at the end of the stream, so it is rewound before
                // ReadToEnd.
                xamlStream.Seek(0, SeekOrigin.Begin);

                using (var reader = new StreamReader(xamlStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
        #endregion

        #region ConvertRtfThreadData
        /// <summary>
        /// Thread.Start accepts only one object, so input and output travel together in this
        /// holder.
        /// </summary>
        private class ConvertRtfThreadData
        {
            public string RtfText { get; set; }

            public string HtmlText { get; set; }
        }
        #endregion
    }
    #endregion
}

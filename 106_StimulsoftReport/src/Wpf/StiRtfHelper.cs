/*
 * Detects RTF content and moves rich text between strings, streams and RichTextBox controls. Each
 * conversion goes through a WPF TextRange, which loads and saves XAML or RTF. Strings are
 * converted to and from bytes with Encoding.Default, so GetRtf and SetRtf use the same encoding on
 * the same machine.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using System.Windows;

namespace Stimulsoft.Report.Wpf
{
    public class StiRtfHelper
    {
        /// <summary>
        /// Returns whether the text is rich text (RTF).
        /// </summary>
        public static bool IsRtfText(string text)
        {
            // Leading whitespace is skipped, and the prefix check is ordinal and case-sensitive.
            return text != null && text.TrimStart().StartsWith(@"{\rtf", System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns whether the bytes hold rich text (RTF).
        /// </summary>
        public static bool IsRtfBytes(byte[] bytes)
        {
            // Needs more than 4 bytes and decodes at most the first 16 as ASCII before running the
            // same prefix test.
            return bytes != null && bytes.Length > 4 && IsRtfText(System.Text.Encoding.ASCII.GetString(bytes, 0, System.Math.Min(bytes.Length, 16)));
        }

        public static string ConvertFlowDocumentToRtf(Stream stream)
        {
            // A temporary RichTextBox supplies a document for loading the XAML stream into, so it
            // can be saved back out as RTF.
            var TB1 = new RichTextBox();
            var textRange = new TextRange(TB1.Document.ContentStart, TB1.Document.ContentEnd);
            textRange.Load(stream, DataFormats.Xaml);

            var ms = new MemoryStream();
            textRange.Save(ms, DataFormats.Rtf);

            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
        
        public static void SetRtf(RichTextBox richTextBox, string str)
        {
            // A null or empty string leaves the box as it is. Otherwise loading replaces the whole
            // document content.
            if (str == null || str.Length == 0) return;
            byte[] bytes = System.Text.Encoding.Default.GetBytes(str);
            var ms = new MemoryStream(bytes);
            var tr = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
            tr.Load(ms, DataFormats.Rtf);
        }

        public static string GetRtf(RichTextBox richTextBox)
        {
            var ms = new MemoryStream();
            var tr = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
            tr.Save(ms, DataFormats.Rtf);
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
    }
}

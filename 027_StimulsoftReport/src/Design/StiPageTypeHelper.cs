/*
 * Reports which kind of page a saved report file holds, reading no further than its root element:
 * a missing file gives null, a JSON file or any root other than StiSerializer gives the StiPage
 * type name, and a StiSerializer root gives its application attribute.
 */
using System.IO;
using System.Threading;
using System.Xml;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
    public sealed class StiPageTypeHelper
    {
        public static string GetPageTypeFromFile(string fileName)
        {
            if (!File.Exists(fileName)) return null;

            var currentCulture = Thread.CurrentThread.CurrentCulture;
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
                if (StiReport.IsJsonFile(fs))
                    return nameof(StiPage);

                var xmlReader = new XmlTextReader(fs);
                xmlReader.DtdProcessing = DtdProcessing.Ignore;
                // Two Reads pass the first node, such as an XML declaration, and IsStartElement
                // then moves past whitespace to the root; the finally block restores the culture
                // and closes the stream on every return path.
                xmlReader.Read();
                xmlReader.Read();
                if (xmlReader.IsStartElement())
                {
                    return (xmlReader.Name == "StiSerializer") ? xmlReader.GetAttribute("application") : nameof(StiPage);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
                fs?.Close();
            }
            return nameof(StiPage);
        }
    }
}

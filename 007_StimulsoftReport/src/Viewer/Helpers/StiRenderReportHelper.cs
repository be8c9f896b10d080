/*
 * Reads one rendered page from an XML preview result whose root is XmlResult. It returns the
 * decoded page bytes and passes the page count and report GUID back through ref parameters.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Browser;

namespace Stimulsoft.Report.Viewer.Helpers
{
    public static class StiRenderReportHelper
    {
        /// <summary>
        /// Gets the data of one page of the rendered report.
        /// </summary>
        /// <param name="xml">The XML result of the preview.</param>
        public static byte[] PreparePreviewReportOnePage(string xml, ref int countPages, ref string reportGuid)
        {
            byte[] data = null;

            StringReader sr = new StringReader(xml);
            XDocument xdoc = XDocument.Load(sr);
            // If the root is not XmlResult, the method returns null and leaves both ref values as
            // they were.
            XElement element = xdoc.Element(XName.Get("XmlResult"));
            if (element != null)
            {
                // int.Parse throws if CountPages is not an integer.
                countPages = int.Parse(element.Element(XName.Get("CountPages")).Value);
                reportGuid = element.Element(XName.Get("ReportGuid")).Value;
                // Page holds the page bytes as base64; malformed text makes the call throw.
                data = Convert.FromBase64String(element.Element(XName.Get("Page")).Value);
            }
            sr.Close();
            sr.Dispose();
            sr = null;
            xdoc = null;

            return data;
        }
    }
}

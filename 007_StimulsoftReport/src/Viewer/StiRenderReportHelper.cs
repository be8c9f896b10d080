namespace Stimulsoft.Report.Viewer
{
    #region Using
    using System;
    using System.IO;
    using System.Xml.Linq;
    #endregion

    /// <summary>
    /// Reads the server reply that carries the page count, the report id and the first page.
    /// </summary>
    public sealed class StiRenderReportHelper
    {
        #region Methods
        /// <summary>
        /// Read xml response and return array of bytes with first page.
        /// </summary>
        /// <param name="xml">XML response.</param>
        /// <param name="countPages">Returned count pages of report.</param>
        /// <param name="reportGuid">Returned guid assigned to report.</param>
        /// <returns>Array of first page bytes.</returns>
        public static byte[] PreparePreviewReportOnePage(string xml, ref int countPages, ref string reportGuid)
        {
            byte[] firstPage = null;

            var stringReader = new StringReader(xml);
            // Invalid XML throws here. A root other than Result leaves both ref values unchanged
            // and returns null.
            var xDoc = XDocument.Load(stringReader);
            var bResult = xDoc.Element("Result");
            if (bResult != null)
            {
                // Each child must exist and parse, or a NullReferenceException, FormatException or
                // overflow exception escapes.
                countPages = int.Parse(bResult.Element("CountPages").Value);
                reportGuid = bResult.Element("ReportGuid").Value;        
                firstPage = Convert.FromBase64String(bResult.Element("Page").Value);        
            }

            stringReader.Dispose();
            stringReader = null;
            xDoc = null;

            return firstPage;
        }
        #endregion
    }
}

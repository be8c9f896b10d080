/*
 * Reads only the root element of a saved report's XML to tell which page type the file holds. It
 * returns the "application" attribute when the root is StiSerializer, "StiPage" for any other root
 * or when no start element is found, and null when the file does not exist. The culture is
 * switched to English while reading; the finally block restores it and closes the stream, even on
 * error.
 */
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed class StiWpfPageTypeHelper
    {
        #region Methods
        public static string GetPageTypeFromFile(string fileName)
        {
            if (!File.Exists(fileName)) return null;

            var cur = Application.CurrentCulture;
            FileStream inFile = null;
            try
            {
                inFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                Application.CurrentCulture = StiCultureInfo.GetEN(false);

                var xmlReader = new XmlTextReader(inFile);
                xmlReader.DtdProcessing = DtdProcessing.Ignore;
                xmlReader.Read();	//Processing Instruction
                xmlReader.Read();	//Element Root

                if (xmlReader.IsStartElement())
                {
                    if (xmlReader.Name == "StiSerializer") return xmlReader.GetAttribute("application");
                    return "StiPage"; //old version
                }

            }
            finally
            {
                Application.CurrentCulture = cur;
                inFile?.Close();
            }

            return "StiPage";
        }
        #endregion
    }
}

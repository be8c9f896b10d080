/*
 * Reports what kind of document a stream holds by reading its first XML element. It returns null
 * for a null or empty stream, the application attribute when the root is StiSerializer, "StiPage"
 * for any other root element, and "StiForm" when no start element is found. Both thread cultures
 * are set to en-US while reading and restored in the finally block.
 */
using System.Threading;
using System.Globalization;

namespace Stimulsoft.Report.SLDesign
{
	public sealed class StiSLPageTypeHelper
	{
		#region Methods

        public static string GetPageTypeFromFile(System.IO.Stream stream)
        {
            if (stream == null || stream.Length == 0)
                return null;

            CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;
            CultureInfo currentInfo = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

                var xmlReader = new System.Xml.XmlTextReader(stream);
                // IsStartElement calls MoveToContent, so whitespace between the first node and the
                // root is skipped.
                xmlReader.Read();
                xmlReader.Read();
                
                if (xmlReader.IsStartElement())
                {
                    if (xmlReader.Name == "StiSerializer")
                    {
                        return xmlReader.GetAttribute("application");
                    }
                    else
                        return "StiPage";
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = currentInfo;
                Thread.CurrentThread.CurrentUICulture = currentCulture;
            }

            return "StiForm";
        }

		#endregion
	}
}

/*
 * Finds a localization XML file for the requested name on the server and returns its text. It
 * returns an empty result when no name is given, the name is not a plain relative one, or no file
 * exists. When a sibling extension file exists, its Localization element is merged into the main
 * file's and the merged XML is returned packed.
 */
using System.IO;
using System.Xml;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Web
{
    internal class StiLocalizationHelperFx
    {
        #region Methods
        public static DorlaRelActionResult GetLocalizationResult(StiRequestParams requestParams)
        {
            if (string.IsNullOrEmpty(requestParams.Localization))
                return new DorlaRelActionResult();

            string fileName = requestParams.Localization;
            // The check is case-insensitive, so "de" becomes "de.xml" while "de.XML" is kept as
            // is.
            if (!fileName.ToLower().EndsWith(".xml")) fileName += ".xml";

            if (!IsRelativeFileName(fileName))
                return new DorlaRelActionResult();

            // Candidates are tried in order: the name as given, then mapped from the application,
            // from its Localization folder, and the same two from the site root; the first
            // existing file wins.
            string localPath = fileName;
            if (!File.Exists(localPath))
                localPath = requestParams.HttpContext.Server.MapPath(fileName);

            if (!File.Exists(localPath))
                localPath = requestParams.HttpContext.Server.MapPath(Path.Combine("Localization", fileName));

            if (!File.Exists(localPath))
                localPath = requestParams.HttpContext.Server.MapPath("/" + fileName);

            if (!File.Exists(localPath))
                localPath = requestParams.HttpContext.Server.MapPath("/" + Path.Combine("Localization", fileName));

            if (File.Exists(localPath))
            {
                // Strips the trailing "xml" and appends "ext.xml", so "Localization/de.xml" looks
                // for "Localization/de.ext.xml".
                var extFile = localPath.Substring(0, localPath.Length - 3) + "ext.xml";
                if (File.Exists(extFile))
                {
                    var xmldoc2 = new XmlDocument();
                    xmldoc2.Load(extFile);
                    XmlNode node2 = xmldoc2.GetElementsByTagName("Localization").Item(0);

                    var xmldoc1 = new XmlDocument();
                    xmldoc1.Load(localPath);
                    XmlNode node1 = xmldoc1.GetElementsByTagName("Localization").Item(0);

                    XmlNode newNode = xmldoc1.ImportNode(node2, true);
                    node1.AppendChild(newNode);

                    var packString = StiGZipHelper.Pack(xmldoc1.InnerXml);

                    return new DorlaRelActionResult(packString);
                }
                else
                {
                    var stream = new StreamReader(localPath);
                    var res = stream.ReadToEnd();
                    stream.Close();

                    return DorlaRelActionResult.StringResult(requestParams, res);
                }
            }

            return new DorlaRelActionResult();
        }

        private static bool IsRelativeFileName(string fileName)
        {
            // Rejects invalid path characters, any colon and rooted paths; the loop below also
            // rejects ".." segments split on either slash, even when padded with spaces.
            if (fileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || fileName.IndexOf(':') >= 0 || Path.IsPathRooted(fileName))
                return false;

            foreach (var part in fileName.Split('/', '\\'))
            {
                if (part.Trim() == "..") return false;
            }

            return true;
        }
        #endregion
    }
}

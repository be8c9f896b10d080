/*
 * Creates and stores a thumbnail for a stored report. The resource is fetched with the item and
 * session keys, loaded, and rendered if needed. The page range built from 0 is exported as PNG,
 * and those bytes are saved back as the item's thumbnail.
 */
using System.Collections;
using System.IO;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Client.Web
{
    internal class StiShareHelper
    {
        #region Events

        internal static void SaveReportThumbnail(Hashtable param, Hashtable callbackResult)
        {
            // Any exception is swallowed, including one caused by a null command result, so a
            // failure leaves no thumbnail and reports nothing.
            try
            {
                string itemKey = param["itemKey"] as string;
                string sessionKey = param["sessionKey"] as string;

                StiItemResourceCommands.Get cmdGet = new StiItemResourceCommands.Get() { ItemKey = itemKey, SessionKey = sessionKey };
                cmdGet = StiCommandToServer.RunCommand(cmdGet) as StiItemResourceCommands.Get;

                // A missing or empty resource skips the export entirely.
                if (cmdGet.ResultResource != null && cmdGet.ResultResource.Length != 0)
                {
                    var stiReport = new StiReport();
                    stiReport.Load(cmdGet.ResultResource);

                    // Templates are rendered first; an already rendered report or a document is
                    // exported as loaded.
                    if (!stiReport.IsRendered && !stiReport.IsDocument)
                        stiReport.Render(false);

                    var pngSettings = new StiPngExportSettings { PageRange = new StiPagesRange(0) };
                    using (var stream = new MemoryStream())
                    {
                        stiReport.ExportDocument(StiExportFormat.ImagePng, stream, pngSettings);
                        StiCommandToServer.RunCommand(new StiReportCommands.SaveThumbnail { ItemKey = itemKey, Content = stream.ToArray() });
                    }
                }
            }
            catch{}
        }

        #endregion
    }
}

/*
 * Maps REST calls on developer files to server commands. Delete, FetchAll and Save fill their
 * commands from header and body JSON and return whatever StiCommandToServer yields. Get instead
 * splits a combined key into file and session keys and asks the server for the file. When access
 * is granted, it streams the resource bytes straight into the current ASP.NET response as a
 * download, in chunks of up to 1 MB, and then ends the response. Failures are written to the
 * response through StiNavigatorFileActions.ResponseError and are also returned as a wrong-result
 * command.
 */
using System;
using System.IO;
using System.Web;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Meters;
using Stimulsoft.Client.Web.NavigatorActions;
using Stimulsoft.Report;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestDevelopersFileCommands
    {
        internal static StiCommand Delete(string key, string headerData)
        {
            var command = new StiDeveloperFileCommands.Delete();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            // A non-null route key overrides any FileKey from the header, even when the key is an
            // empty string.
            if (key != null) command.FileKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Get(string key)
        {
            StiDeveloperFileCommands.Get get = null;
            // The key is a 32-character file key followed directly by the session key; e.g. a
            // 40-character key gives a 32-character FileKey and an 8-character SessionKey. A key
            // shorter than 32 characters makes Substring throw here, before the try block.
            var fileKey = key.Substring(0, 32);
            var sessionKey = key.Substring(32);

            try
            {
                get = new StiDeveloperFileCommands.Get { FileKey = fileKey, SessionKey = sessionKey };
                var result = StiCommandToServer.RunCommand(get) as StiDeveloperFileCommands.Get;
                if (result.ResultSuccess && result.ResultFile != null)
                {
                    // A missing size counts as 0, and then the copy loop below writes nothing.
                    var size = StiDeveloperFiles.Resource.GetSize(fileKey) ?? 0;

                    var fileName = !string.IsNullOrEmpty(result.ResultFile.Name) ? result.ResultFile.Name : "file";
                    fileName += "." + result.ResultFile.Extension;

                    // Buffering is turned on and any earlier content and headers are cleared, so
                    // only the download headers and the file bytes reach the client.
                    HttpContext.Current.Response.BufferOutput = true;
                    HttpContext.Current.Response.ClearContent();
                    HttpContext.Current.Response.ClearHeaders();
                    HttpContext.Current.Response.ContentType = "application/octet-stream; charset=utf-8";
                    HttpContext.Current.Response.AddHeader("Content-Disposition", $"attachment; filename=\"{fileName}\"");

                    using (var writer = new BinaryWriter(HttpContext.Current.Response.OutputStream))
                    {
                        // The chunk size is capped at 1 MB and shrunk to the file size for smaller
                        // files.
                        long sizeBuff = 1024 * 1024;
                        if (size < sizeBuff) sizeBuff = size;

                        long position = 0;

                        while (position < size)
                        {
                            // Each read asks for a full chunk or the remainder; e.g. a 2.5 MB file
                            // is read as 1 MB, 1 MB, then 0.5 MB. The position advances by the
                            // number of bytes actually returned.
                            var buff = StiDeveloperFiles.Resource.Get(fileKey, position, position + sizeBuff < size ? sizeBuff : size - position);
                            position += buff.Length;
                            writer.Write(buff);
                        }
                    }

                    if (StiOptions.Web.AllowUseResponseFlush) HttpContext.Current.Response.Flush();
                    // Ending the response in ASP.NET aborts the thread with a
                    // ThreadAbortException, which the catch below lets pass without reporting an
                    // error.
                    HttpContext.Current.Response.End();
                }
                else
                {
                    StiNavigatorFileActions.ResponseError(HttpContext.Current, "Access Denied!", true);
                    return get.MakeWrongResult("Access Denied!");
                }

                StiNavigatorFileActions.ResponseError(HttpContext.Current, result.ResultNotice, true);
                return get.MakeWrongResult(result.ResultNotice);
            }
            catch (Exception ex)
            {
                // A ThreadAbortException comes from ending the response and is not reported; it
                // falls through to the null return.
                if (!(ex is System.Threading.ThreadAbortException))
                {
                    StiNavigatorFileActions.ResponseError(HttpContext.Current, ex.StackTrace, true);
                    return get.MakeWrongResult(ex.StackTrace);
                }
            }

            return null;
        }

        internal static StiCommand FetchAll(string headerData)
        {
            var command = new StiDeveloperFileCommands.FetchAll();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Save(string key, string headerData, string postData)
        {
            var command = new StiDeveloperFileCommands.Save();
            // The body is applied after the header, so body fields win when both set the same
            // field.
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, command);

            return StiCommandToServer.RunCommand(command);
        }
    }
}

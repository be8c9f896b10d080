/*
 * Uploads a stream to the server in 500000-byte chunks under a single generated key. It uses
 * either a save path or a create-then-put path, chosen by the resource permissions. Progress can
 * stop the upload, and having neither path allowed throws StiNotSupportedException.
 */
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    internal static class StiUploadHelper
    {
        internal static void UploadFromStream(string elementKey, Stream contentStream, StiUploadGetPermissionsDelegate getPermissions, StiUploadCreateDelegate create, StiUploadSaveDelegate save, StiUploadPutDelegate put, StiProgressDelegate progress = null)
        {
            string key = StiKeyHelper.GenerateKey();

            // With no permission delegate, every permission is assumed, so the save path is used.
            var permissions = getPermissions != null ? getPermissions() : StiResourcePermissions.All;

            bool needSave = (permissions & StiResourcePermissions.Save) > 0 && (permissions & StiResourcePermissions.Write) > 0;
            bool needPut = (permissions & StiResourcePermissions.Put) > 0 && (permissions & StiResourcePermissions.Post) > 0;
            // When both paths are allowed, save wins and put is skipped.
            if (needSave) needPut = false;
            
            if (needSave || needPut)
            {
                long bytesRemains = contentStream.Length;
                int offset = 0;
                int iterationCount = 0;

                if (needPut && create != null)
                {
                    create(elementKey, key, contentStream.Length);
                }

                // Disposing the BinaryReader also closes the caller's stream.
                using (var reader = new BinaryReader(contentStream))
                {
                    do
                    {
                        var buffer = reader.ReadBytes(500000);

                        if (needSave && save != null)
                        {
                            // The first chunk starts a new resource, and each later chunk appends
                            // to it.
                            save(elementKey, key, buffer, iterationCount == 0 ? StiResourceSaveType.New : StiResourceSaveType.Append);
                        }

                        if (needPut && put != null)
                        {
                            put(elementKey, key, buffer, offset);
                        }

                        // Progress is measured before this chunk is subtracted. For 1200000 bytes
                        // it reports 0, about 0.417 and about 0.833. A true return aborts, and the
                        // length check avoids dividing by zero.
                        if (contentStream.Length > 0 && progress != null && progress(1f - (float)bytesRemains / contentStream.Length))
                        {
                            throw new StiStopProgressException();
                        }

                        offset += 500000;
                        bytesRemains -= 500000;
                        iterationCount = 1;
                    }
                    while (bytesRemains > 0);
                }
            }
            else
            {
                throw new StiNotSupportedException();
            }
        }
    }
}

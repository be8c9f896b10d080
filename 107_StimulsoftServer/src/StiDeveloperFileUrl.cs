/*
 * Builds a file's download URL under the server's core URL at service/file/downloaddeveloperfile.
 * Both keys are URL-escaped, and a null key is sent as empty.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Server;

namespace Stimulsoft.Server
{
	public static class StiDeveloperFileUrl
	{
        public static string Create(string fileKey, string sessionKey)
        {
            return StiUrl.Combine(StiServerConfig.Web.CoreUrl, "service", "file", $"downloaddeveloperfile?filekey={Uri.EscapeDataString(fileKey ?? string.Empty)}&sessionkey={Uri.EscapeDataString(sessionKey ?? string.Empty)}");
        }
    }
}

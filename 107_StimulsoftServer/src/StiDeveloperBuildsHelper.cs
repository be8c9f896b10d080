/*
 * Downloads a JSON build list through the configured proxy with the process's default credentials.
 * It decodes the bytes as UTF-8 and loads them into a new StiDeveloperBuilds through
 * StiJsonHelper.
 */
using System.Text;
using System.Net;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
	public static class StiDeveloperBuildsHelper
	{
		public static StiDeveloperBuilds FetchAll()
		{
			using (var client = new WebClient())
			{
				client.Proxy = StiProxy.GetProxy();
				client.Credentials = CredentialCache.DefaultCredentials;

				const string buildsUrl = "https://admin.vendor.example//install//builds.json";

				var jsonBytes = client.DownloadData(buildsUrl);

				var jsonContent = Encoding.UTF8.GetString(jsonBytes);

				var builds = new StiDeveloperBuilds();
				StiJsonHelper.LoadFromJsonString(jsonContent, builds);

				return builds;
			}
		}
	}
}

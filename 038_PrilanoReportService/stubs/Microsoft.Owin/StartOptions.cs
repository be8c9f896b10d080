// Stand-in for Microsoft.Owin.Hosting's start options (not served by NuGet in a version that restores): the addresses
// the service is started at.
using System.Collections.Generic;

namespace Microsoft.Owin.Hosting
{
    public class StartOptions
    {
        public StartOptions()
        {
        }

        public StartOptions(string url)
        {
            if (url != null)
                Urls.Add(url);
        }

        public IList<string> Urls { get; } = new List<string>();
    }
}

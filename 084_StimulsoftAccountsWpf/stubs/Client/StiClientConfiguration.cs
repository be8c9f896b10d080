// Stand-in: the settings of the cloud's web client (Stimulsoft.Client, which no part holds) that the AI commands read: the
// security protocol of their requests.
using System.Net;

namespace Stimulsoft.Client
{
    public static class StiClientConfiguration
    {
        public static SecurityProtocolType SecurityProtocol { get; set; } = SecurityProtocolType.Tls12;
    }
}

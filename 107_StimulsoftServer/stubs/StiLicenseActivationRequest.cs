// Stand-in: the request that the server's licence activation posts to the vendor's activation
// server, which is not reached. It carries the values the server sets; its bytes are its JSON.
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;

namespace Stimulsoft.Server
{
    internal class StiLicenseActivationRequest : StiObject
    {
        public string MachineOSVersion { get; set; }
        public string MachineUserDomainName { get; set; }
        public string MachineName { get; set; }
        public string MachineUserName { get; set; }
        public string MachineAddress { get; set; }
        public string MachineGuid { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SessionKey { get; set; }
        public string Version { get; set; }
        public StiActivationType Type { get; set; }
        public string DeviceId { get; set; }

        public byte[] EncryptToBytes()
        {
            return Encoding.UTF8.GetBytes(SaveToString());
        }
    }
}

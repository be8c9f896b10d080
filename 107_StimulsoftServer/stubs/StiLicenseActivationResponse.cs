// Stand-in: the answer of the vendor's licence activation server, which is not reached. It always
// refuses: no licence key comes back, whatever the answer holds.
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;

namespace Stimulsoft.Server
{
    internal class StiLicenseActivationResponse
    {
        public bool ResultSuccess => false;

        public StiNotice ResultNotice => StiNotice.AccessDenied("The licence server is not reached.");

        public StiLicenseKey LicenseKey => null;

        public static StiLicenseActivationResponse Get(string text)
        {
            return new StiLicenseActivationResponse();
        }
    }
}

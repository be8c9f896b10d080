// Stand-in: the cloud client's quotas of the signed-in account (Stimulsoft.Client, in no part). The cloud is not
// reached and no one is signed in: the account has no file quota (0 bytes), so every upload is refused with the
// quota's notice.
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Client.Items
{
    public static class StiQuotaHelper
    {
        public static int GetMaxFileSize()
        {
            return 0;
        }

        public static string GetQuotaMaximumFileSizeExceededText(int maxFileSize)
        {
            return StiLocalization.Get("Notices", "QuotaMaximumFileSizeExceeded");
        }
    }
}

// Stand-in: the cloud client's upload of a report template (Stimulsoft.Client, in no part). The cloud is not
// reached: the upload refuses (not signed in) and reports no progress.
using Stimulsoft.Accounts.Wpf;
using Stimulsoft.Base;
using System;
using System.Threading.Tasks;

namespace Stimulsoft.Client.Items
{
    public static class StiItemsHelper
    {
        public static Task UploadReportTemplateAsync(string itemKey, byte[] data, string description, StiProgressDelegate progress)
        {
            return Task.FromException(new StiServerException("Not signed in."));
        }
    }
}

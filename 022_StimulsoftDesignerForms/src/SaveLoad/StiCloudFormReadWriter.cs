using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Stimulsoft.Accounts.Wpf;
using Stimulsoft.Form.Items;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Designer.Forms.SaveLoad
{
    /// <summary>
    /// A form in a report item of the cloud, by the item's key: read and written through the account's server
    /// connection (a write carries the description of the changes where the user is asked for one). Without a signed-in
    /// account the connection finds no item.
    /// </summary>
    internal sealed class StiCloudFormReadWriter : StiFormReadWriterBase
    {
        private readonly IStiCloudFormChangeDescriptionProvider formChangeDescriptionProvider;

        internal string FormCloudItemKey { get; }

        public override async Task<StiForm> ReadFormOrDefaultAsync()
        {
            var item = await StiUserInfo.Connection.Items.GetByKeyAsync(FormCloudItemKey) as StiResourceItem;
            if (item == null)
                return null;

            CurrentFormName = item.Name;
            var form = new StiForm();
            form.LoadFromString(Encoding.UTF8.GetString(await item.DownloadToArrayAsync()));
            return form;
        }

        public override async Task<bool> WriteFormAsync(StiForm form)
        {
            string changeDescription = null;
            if (formChangeDescriptionProvider.ShouldAskForChangeDescription &&
                !formChangeDescriptionProvider.TryGetFormChangeDescription(out changeDescription))
                return false;

            var item = await StiUserInfo.Connection.Items.GetByKeyAsync(FormCloudItemKey) as StiResourceItem;
            if (item == null)
                return false;

            await item.UploadFromArrayAsync(form.SaveToByteArray(), null, changeDescription);
            return true;
        }

        /// <summary>
        /// A report of the cloud without a form opens in the report designer.
        /// </summary>
        public override string GetReportCommandLineParameterOrDefault()
        {
            return $"-cloudreport={FormCloudItemKey}";
        }

        /// <summary>
        /// The key of the item's newest version, or null.
        /// </summary>
        internal static async Task<string> FetchKeyOfLatestVersion(string itemKey)
        {
            var item = await StiUserInfo.Connection.Items.GetByKeyAsync(itemKey) as StiResourceItem;
            if (item == null)
                return null;

            var versions = await item.FetchVersionsAsync();
            return versions?.OrderByDescending(v => v.Created).FirstOrDefault()?.Key;
        }

        internal StiCloudFormReadWriter(string reportKey, IStiCloudFormChangeDescriptionProvider formChangeDescriptionProvider, string formName = null)
        {
            FormCloudItemKey = reportKey;
            this.formChangeDescriptionProvider = formChangeDescriptionProvider;

            if (!string.IsNullOrEmpty(formName))
                CurrentFormName = formName;
        }
    }
}

using System.Threading.Tasks;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Designer.Forms.SaveLoad
{
    /// <summary>
    /// A new form made from a template of the report store (its report file, as JSON): not saved yet.
    /// </summary>
    internal sealed class StiNewFormFromReportStoreReadWriter : StiNewFormReadWriter
    {
        private readonly string json;
        private readonly string reportKey;

        public override Task<StiForm> ReadFormOrDefaultAsync()
        {
            var form = new StiForm();
            form.LoadFromString(json);
            return Task.FromResult(form);
        }

        /// <summary>
        /// A template without a form opens in the report designer from the store.
        /// </summary>
        public override string GetReportCommandLineParameterOrDefault()
        {
            return $"-storereport={reportKey}";
        }

        public StiNewFormFromReportStoreReadWriter(string json, string reportKey, string formName)
        {
            this.json = json;
            this.reportKey = reportKey;
            if (!string.IsNullOrEmpty(formName))
                CurrentFormName = formName + ".mrt";
        }
    }
}

using System.Threading.Tasks;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Designer.Forms.SaveLoad
{
    /// <summary>
    /// What the read-writers share: the form's name and the suggestion to save into the cloud, which stands
    /// until the user declines it.
    /// </summary>
    internal abstract class StiFormReadWriterBase : IStiFormReadWriter
    {
        public virtual string CurrentFormName { get; protected set; } = "Form.mrt";

        public bool ShouldSuggestSavingIntoCloud { get; private set; } = true;

        public void DontFurtherSuggestSavingIntoCloud()
        {
            ShouldSuggestSavingIntoCloud = false;
        }

        public abstract Task<StiForm> ReadFormOrDefaultAsync();

        public abstract Task<bool> WriteFormAsync(StiForm form);

        public virtual string GetReportCommandLineParameterOrDefault()
        {
            return null;
        }
    }
}

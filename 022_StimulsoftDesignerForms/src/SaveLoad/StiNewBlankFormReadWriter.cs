using System.Threading.Tasks;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Designer.Forms.SaveLoad
{
    /// <summary>
    /// A new blank form: one empty page.
    /// </summary>
    internal sealed class StiNewBlankFormReadWriter : StiNewFormReadWriter
    {
        public override Task<StiForm> ReadFormOrDefaultAsync()
        {
            return Task.FromResult(StiForm.GetEmpty());
        }
    }
}

using System.Threading.Tasks;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Designer.Forms.SaveLoad
{
    /// <summary>
    /// A new form that has not been saved: it has no place to be written to, so writing answers false and
    /// the designer opens Save As.
    /// </summary>
    internal abstract class StiNewFormReadWriter : StiFormReadWriterBase
    {
        public override Task<bool> WriteFormAsync(StiForm form)
        {
            return Task.FromResult(false);
        }
    }
}

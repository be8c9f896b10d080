using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The base of the report's signature components: the electronic signature and the PDF digital signatures. The
    /// designer's toolbox groups them in its signatures category by it.
    /// </summary>
    public abstract class StiSignature : StiComponent
    {
        protected StiSignature() : this(RectangleD.Empty)
        {
        }

        protected StiSignature(RectangleD rect) : base(rect)
        {
        }
    }
}

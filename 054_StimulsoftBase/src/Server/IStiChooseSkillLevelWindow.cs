/*
 * Contract for a modal dialog that carries a nullable designer specification, shown with or
 * without an owner handle and centre point.
 */
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Server
{
    public interface IStiChooseSkillLevelWindow
    {
        StiDesignerSpecification? DesignerSpecification { get; set; }

        bool? ShowDialog();

        bool? ShowDialog(nint intPtr, PointD centerOwner);

        bool? ShowDialog(nint intPtr);
    }
}

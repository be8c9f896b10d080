/*
 * Contract for a modal dialog holding a nullable designer specification, shown through three
 * ShowDialog overloads returning nullable results.
 */
using Stimulsoft.Base.Drawing;
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiСhooseSkillLevelWindow
    {
        StiDesignerSpecification? DesignerSpecification { get; set; }

        bool? ShowDialog();

        bool? ShowDialog(IntPtr intPtr, PointD centerOwner);

        bool? ShowDialog(IntPtr intPtr);
    }
}

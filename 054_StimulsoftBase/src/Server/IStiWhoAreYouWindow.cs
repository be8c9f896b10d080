/*
 * Declares a dialog contract carrying a nullable designer specification, plus two ShowDialog
 * overloads returning nullable results.
 */
using Stimulsoft.Base.Drawing;
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiWhoAreYouWindow
    {
        StiDesignerSpecification? DesignerSpecification { get; set; }

        bool? ShowDialog();
        bool? ShowDialog(IntPtr intPtr, PointD centerOwner);
    }
}

/*
 * Common in-place designer base for dashboard elements; it only forwards the designer host.
 */
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Dashboard.Design.Designers;

public abstract class StiElementDesigner : StiInplaceDesigner
{
	public StiElementDesigner(IStiDesignerBase designer)
		: base(designer)
	{
	}
}

/*
 * Rebuilds a flowchart collate shape from the stored Direction. ConvertFrom passes that field to
 * the shape constructor, so set Direction before calling it.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiFlowchartCollateShapeTypeInfo : StiShapeTypeInfo
	{		
		#region Fields
		/// <summary>
		/// Read at each ConvertFrom call, so the value held at that moment goes straight into the
		/// new shape.
		/// </summary>
		public Components.ShapeTypes.StiShapeDirection Direction;
		#endregion

		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiFlowchartCollateShapeType(Direction);
		}
		#endregion

		static StiFlowchartCollateShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiFlowchartCollateShapeTypeInfo));
		}
    }
}

/*
 * Rebuilds an off-page connector shape from the stored Direction, which ConvertFrom hands to the
 * shape constructor; assign Direction before converting.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiFlowchartOffPageConnectorShapeTypeInfo : StiShapeTypeInfo
	{		
		#region Fields
		/// <summary>
		/// Read at each ConvertFrom call, so changing it later does not alter shapes already
		/// created.
		/// </summary>
		public Components.ShapeTypes.StiShapeDirection Direction;
		#endregion

		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiFlowchartOffPageConnectorShapeType(Direction);
		}
		#endregion

		static StiFlowchartOffPageConnectorShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiFlowchartOffPageConnectorShapeTypeInfo));
		}
    }
}

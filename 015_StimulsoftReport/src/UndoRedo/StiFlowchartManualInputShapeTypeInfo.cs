/*
 * Every ConvertFrom call returns a new flowchart manual input shape type, after a one-time license
 * validation in the static constructor.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiFlowchartManualInputShapeTypeInfo : StiShapeTypeInfo
	{		
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiFlowchartManualInputShapeType();
		}
		#endregion

		static StiFlowchartManualInputShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiFlowchartManualInputShapeTypeInfo));
		}
    }
}

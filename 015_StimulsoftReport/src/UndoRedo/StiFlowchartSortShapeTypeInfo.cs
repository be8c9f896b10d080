/*
 * Each ConvertFrom call returns a new flowchart sort shape type; the license is validated once,
 * when the type initializes.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiFlowchartSortShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiFlowchartSortShapeType();
		}
		#endregion

		static StiFlowchartSortShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiFlowchartSortShapeTypeInfo));
		}
    }
}

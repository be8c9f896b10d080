/*
 * Rebuilds a flowchart preparation shape. ConvertFrom creates it with the parameterless
 * constructor and then copies the stored Direction onto it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiFlowchartPreparationShapeTypeInfo : StiShapeTypeInfo
	{		
		#region Fields
		public Components.ShapeTypes.StiShapeDirection Direction;
		#endregion

		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			Components.ShapeTypes.StiFlowchartPreparationShapeType shape = new Components.ShapeTypes.StiFlowchartPreparationShapeType();
			// This step is needed because the constructor takes no direction; without it the shape
			// keeps its constructor default.
			shape.Direction = this.Direction;
			return shape;
		}
		#endregion

		static StiFlowchartPreparationShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiFlowchartPreparationShapeTypeInfo));
		}
    }
}

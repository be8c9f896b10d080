/*
 * Each ConvertFrom call yields a new flowchart decision shape type and copies no settings from
 * this object.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiFlowchartDecisionShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiFlowchartDecisionShapeType();
		}
		#endregion

		/// <summary>
		/// Runs once per type before first use; a validation failure blocks the type.
		/// </summary>
		static StiFlowchartDecisionShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiFlowchartDecisionShapeTypeInfo));
		}
    }
}

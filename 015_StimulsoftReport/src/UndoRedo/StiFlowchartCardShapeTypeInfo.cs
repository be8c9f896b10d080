/*
 * ConvertFrom creates a new flowchart card shape type on each call; this class declares no fields
 * to carry over.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiFlowchartCardShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiFlowchartCardShapeType();
		}
		#endregion

		/// <summary>
		/// If validation throws here, the type stays unusable.
		/// </summary>
		static StiFlowchartCardShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiFlowchartCardShapeTypeInfo));
		}
    }
}

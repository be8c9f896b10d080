/*
 * Every ConvertFrom call creates a separate left-and-right line shape type; this class declares no
 * fields, so nothing is copied over.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiLeftAndRightLineShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiLeftAndRightLineShapeType();
		}
		#endregion

		static StiLeftAndRightLineShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiLeftAndRightLineShapeTypeInfo));
		}
    }
}

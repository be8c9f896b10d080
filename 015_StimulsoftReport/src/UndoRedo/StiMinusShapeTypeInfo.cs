/*
 * Converts to a new minus shape type on each ConvertFrom call, after a one-time license check.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiMinusShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiMinusShapeType();
		}
		#endregion

		static StiMinusShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiMinusShapeTypeInfo));
		}
    }
}

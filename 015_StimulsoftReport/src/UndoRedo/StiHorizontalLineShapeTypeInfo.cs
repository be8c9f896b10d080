/*
 * Produces a new horizontal line shape type on each ConvertFrom call; the static constructor
 * validates the license first, once per type.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiHorizontalLineShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiHorizontalLineShapeType();
		}
		#endregion

		static StiHorizontalLineShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiHorizontalLineShapeTypeInfo));
		}
    }
}

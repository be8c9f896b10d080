/*
 * Builds a new parallelogram shape type on each ConvertFrom call; the license is checked once,
 * before the class is first used.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiParallelogramShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiParallelogramShapeType();
		}
		#endregion

		static StiParallelogramShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiParallelogramShapeTypeInfo));
		}
    }
}

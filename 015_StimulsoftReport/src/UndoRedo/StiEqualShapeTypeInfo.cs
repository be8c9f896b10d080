/*
 * Turns this info object into a new equal-sign shape type on every ConvertFrom call.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiEqualShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiEqualShapeType();
		}
		#endregion

		/// <summary>
		/// The license check runs once, before the first member access or instance creation.
		/// </summary>
		static StiEqualShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiEqualShapeTypeInfo));
		}
    }
}

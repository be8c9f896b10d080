/*
 * ConvertFrom returns a new multiply shape type every time; this class declares no fields.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiMultiplyShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiMultiplyShapeType();
		}
		#endregion

		/// <summary>
		/// License validation happens once per type load.
		/// </summary>
		static StiMultiplyShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiMultiplyShapeTypeInfo));
		}
    }
}

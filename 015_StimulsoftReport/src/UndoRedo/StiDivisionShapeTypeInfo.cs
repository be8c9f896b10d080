/*
 * Each ConvertFrom call builds a new division shape type, so no two calls return the same object.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiDivisionShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiDivisionShapeType();
		}
		#endregion

		/// <summary>
		/// Validated once when the type loads; a thrown license exception blocks all later use of
		/// the type.
		/// </summary>
		static StiDivisionShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiDivisionShapeTypeInfo));
		}
    }
}

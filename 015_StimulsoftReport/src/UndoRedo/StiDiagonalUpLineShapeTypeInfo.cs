/*
 * Each ConvertFrom call returns a new diagonal-up line shape type, and a license check runs once
 * before that.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiDiagonalUpLineShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiDiagonalUpLineShapeType();
		}
		#endregion

		/// <summary>
		/// Runs once, before the type is first used; if validation throws, every later use of this
		/// type fails.
		/// </summary>
		static StiDiagonalUpLineShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiDiagonalUpLineShapeTypeInfo));
		}
    }
}

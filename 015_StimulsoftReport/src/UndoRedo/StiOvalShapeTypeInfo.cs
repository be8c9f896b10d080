/*
 * Each ConvertFrom call hands back a new oval shape type instance.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiOvalShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiOvalShapeType();
		}
		#endregion

		/// <summary>
		/// A failing validation here makes every later use of this type throw.
		/// </summary>
		static StiOvalShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiOvalShapeTypeInfo));
		}
    }
}

/*
 * ConvertFrom maps this info object to a new frame shape type each time it is called.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Report.UndoRedo
{
	[LicenseProvider(typeof(Stimulsoft.Report.StiLicenseProvider))]
	public class StiFrameShapeTypeInfo : StiShapeTypeInfo
	{
		#region Methods
		public override Components.ShapeTypes.StiShapeTypeService ConvertFrom()
		{
			return new Components.ShapeTypes.StiFrameShapeType();
		}
		#endregion

		/// <summary>
		/// If validation throws, the type cannot be used afterwards.
		/// </summary>
		static StiFrameShapeTypeInfo()
		{
			LicenseManager.Validate(typeof(StiFrameShapeTypeInfo));
		}
    }
}

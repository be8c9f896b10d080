/*
 * Holds a decimal placement box; the watermark parser truncates Width and Height to int to size
 * its bitmaps.
 */
using Stimulsoft.Form.Pdf.Import.Elements;

namespace Stimulsoft.Form.Pdf.Import.Utils
{
	internal class StiPdfImportGeometry
	{
		#region Properties
		internal decimal X
		{
			get;
			set;
		}
		
		internal decimal Y
		{
			get;
			set;
		}
		
		internal decimal Width
		{
			get;
			set;
		}
		
		internal decimal Height
		{
			get;
			set;
		}
		#endregion
	}
}

/*
 * Holds a text position as a pair of decimal X and Y coordinates.
 */
using Stimulsoft.Form.Pdf.Import.Elements;

namespace Stimulsoft.Form.Pdf.Import.Utils
{
	internal class StiPdfImportTextPosition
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
		#endregion
	}
}

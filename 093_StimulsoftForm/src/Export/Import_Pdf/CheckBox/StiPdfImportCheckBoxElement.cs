/*
 * Adds the checked state to the shared import element fields; StiPdfCheckBoxParser sets isChecked
 * true for the AS value 0 and false for Off.
 */
namespace Stimulsoft.Form.Export.Import_Pdf.CheckBox
{
	#region Using


	using Stimulsoft.Form.Export.Import_Pdf.Fonts;
	using Stimulsoft.Form.Export.Import_Pdf.Elements;
	using Stimulsoft.Form.Export.Import_Pdf.Alphabet;
	#endregion

	internal class StiPdfImportCheckBoxElement : StiPdfImportElement
	{
		#region Properties

		/// <summary>
		/// Checking if checkbox is checked
		/// </summary>
		internal bool isChecked { get; set; }

		#endregion
	}
}

namespace Stimulsoft.Form.Export.Import_Pdf.Button
{
	#region Using


	using Stimulsoft.Form.Export.Import_Pdf.Fonts;
	using Stimulsoft.Form.Export.Import_Pdf.Elements;
	using Stimulsoft.Form.Export.Import_Pdf.Alphabet;
	#endregion

	internal class StiPdfImportButtonElement : StiPdfImportElement
	{
		#region Properties

		/// <summary>
		/// Button text
		/// </summary>
		internal string Text { get; set; }

		/// <summary>
		/// Submitting form using button
		/// </summary>
		internal bool IsSendForm { get; set; }

		/// <summary>
		/// Clearing form using button
		/// </summary>
		internal bool IsClearForm { get; set; }

		//Info extractions format.
		internal bool IsSendFDF { get; set; }

		/// <summary>
		/// Set when the submit Flags value includes 512.
		/// </summary>
		internal bool IsDateStandartFormat { get; set; }

		/// <summary>
		/// Set when the remaining submit flags equal 256.
		/// </summary>
		internal bool IsSendAllPdf { get; set; }

		/// <summary>
		/// Set when the remaining submit flags equal 4.
		/// </summary>
		internal bool IsSendHtml { get; set; }

		/// <summary>
		/// Set when the remaining submit flags equal 32.
		/// </summary>
		internal bool IsSendXFDF { get; set; }

		/// <summary>
		/// URL to submit
		/// </summary>
		internal string URL { get; set; }

		#endregion
	}
}

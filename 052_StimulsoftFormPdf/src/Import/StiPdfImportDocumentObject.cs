/*
 * Carries a reference to a StiPdfImportDocument, set by its constructor, on top of the base import
 * object's ID, type, properties and lines.
 */
using Stimulsoft.Form.Pdf.Import.Document;

namespace Stimulsoft.Form.Pdf.Import
{
	internal class StiPdfImportDocumentObject : StiPdfImportObject
	{
		#region Properties
		internal StiPdfImportDocument Document
		{
			get;
			set;
		}
		#endregion

		internal StiPdfImportDocumentObject(StiPdfImportDocument document) : base()
		{
			this.Document = document;
		}
	}
}

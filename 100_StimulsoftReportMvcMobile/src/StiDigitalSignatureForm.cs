/*
 * Builds the export dialog form for digital signature settings. The constructor puts one group box
 * into the inherited inner container, holding two check boxes and a subject-name text box, and
 * then tags the form with the names of those three controls. The names listed in the attribute
 * match the names given to the controls inside the group box.
 */
using Stimulsoft.Base.Localization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MvcMobile
{
	internal class StiDigitalSignatureForm : StiForm
	{
		#region Abstract methods
        public override string FormName
        {
            get
            {
				return "DigitalSignatureForm";
            }
        }
        public override string FormCaption
        {
            get
            {
				return StiLocalization.Get("Export", "DigitalSignature");
            }
        }
        #endregion

		#region Methods
		/// <summary>
		/// Stores the form's control names as one comma-separated ControlsCollection attribute
		/// value with no spaces. A control added to the group box needs its name appended here as
		/// well.
		/// </summary>
		private void AddContolsCollections()
		{
			this.Attributes.Add("ControlsCollection",
				"UseDigitalSignature," +
				"GetCertificateFromCryptoUI," +
				"SubjectNameString");
		}

        private Table DigitalSignatureGroupBox()
		{
            StiExportGroupBox gbDigitalSignature = new StiExportGroupBox(options, "DigitalSignatureGroupBox", StiLocalization.Get("Export", "DigitalSignature"));

			gbDigitalSignature.AddCell(new StiExportCheckBox(options, "UseDigitalSignature", StiLocalization.Get("Export", "UseDigitalSignature"), false, true));
			gbDigitalSignature.AddCell(new StiExportCheckBox(options, "GetCertificateFromCryptoUI", StiLocalization.Get("Export", "GetCertificateFromCryptoUI"), true, false));

			TableCell tcSubjectNameString = gbDigitalSignature.AddCell(new StiExportTextBox(options, "SubjectNameString", StiLocalization.Get("Export", "labelSubjectNameString"), 150, "", false));
			// The 4px bottom padding goes only on the last cell, the subject-name text box, which
			// closes off the group box.
			tcSubjectNameString.Style.Add("padding", "0 0 4px 0");

			return gbDigitalSignature;
		}
		#endregion

		public StiDigitalSignatureForm(StiMvcMobileViewerOptions options)
			: base(options)
		{
			InnerContainer.Controls.Add(DigitalSignatureGroupBox());
			AddContolsCollections();
		}
	}
}

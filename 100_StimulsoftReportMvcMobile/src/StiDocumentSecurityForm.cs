/*
 * Builds the export dialog form for document security options. The constructor places one group
 * box into the inherited inner container and then records the names of its controls in a
 * ControlsCollection attribute. The box holds two password text boxes, four permission check boxes
 * and a key-length drop-down. The seven names in the attribute match, in the same order, the names
 * passed to those controls.
 */
using Stimulsoft.Base.Localization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MvcMobile
{
	internal class StiDocumentSecurityForm : StiForm
	{
		#region Abstract methods
        public override string FormName
        {
            get
            {
				return "DocumentSecurityForm";
            }
        }
        public override string FormCaption
        {
            get
            {
				return StiLocalization.Get("Export", "DocumentSecurity");
            }
        }
        #endregion

		#region Methods
		/// <summary>
		/// Each name ends with a comma except the last, so the concatenation yields a single
		/// comma-separated value.
		/// </summary>
		private void AddContolsCollections()
		{
			this.Attributes.Add("ControlsCollection",
				"UserPassword," +
				"OwnerPassword," +
				"AllowPrintDocument," +
				"AllowModifyContents," +
				"AllowCopyTextAndGraphics," +
				"AllowAddOrModifyTextAnnotations," +
				"EncryptionKeyLength");

		}

        private Table DocumentSecurityGroupBox()
		{
            StiExportGroupBox gbDocumentSecurity = new StiExportGroupBox(options, "DocumentSecurityGroupBox", StiLocalization.Get("Export", "DocumentSecurity"));

			gbDocumentSecurity.AddCell(new StiExportTextBox(options, "UserPassword", StiLocalization.Get("Export", "labelUserPassword"), 150, "", true));
			gbDocumentSecurity.AddCell(new StiExportTextBox(options, "OwnerPassword", StiLocalization.Get("Export", "labelOwnerPassword"), 150, "", true));
			gbDocumentSecurity.AddCell(new StiExportCheckBox(options, "AllowPrintDocument", StiLocalization.Get("Export", "AllowPrintDocument"), true, true));
			gbDocumentSecurity.AddCell(new StiExportCheckBox(options, "AllowModifyContents", StiLocalization.Get("Export", "AllowModifyContents"), true, true));
			gbDocumentSecurity.AddCell(new StiExportCheckBox(options, "AllowCopyTextAndGraphics", StiLocalization.Get("Export", "AllowCopyTextAndGraphics"), true, true));
			gbDocumentSecurity.AddCell(new StiExportCheckBox(options, "AllowAddOrModifyTextAnnotations", StiLocalization.Get("Export", "AllowAddOrModifyTextAnnotations"), true, true));

			// Each row pairs the display text with the submitted value. For example, row 0 shows
			// "40 bit" and submits "Bit40". The drop-down reads exactly two columns per row.
			string[,] items = new string[,] { { "40 bit", "Bit40" }, { "128 bit", "Bit128" } };
			// Default index 0 selects the 40-bit row. The 70-pixel width is narrower than the
			// 150-pixel password boxes.
			TableCell tcEncriptionKeyLength = gbDocumentSecurity.AddCell(new StiExportDropDownList(options, "EncryptionKeyLength", StiLocalization.Get("Export", "labelEncryptionKeyLength"), 70, items, 0, true));
			// Only the last cell of the group box gets bottom padding.
			tcEncriptionKeyLength.Style.Add("padding", "0 0 4px 0");

			return gbDocumentSecurity;
		}
		#endregion

		public StiDocumentSecurityForm(StiMvcMobileViewerOptions options)
			: base(options)
		{
			InnerContainer.Controls.Add(DocumentSecurityGroupBox());
			AddContolsCollections();
		}
	}
}

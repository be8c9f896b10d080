/*
 * Builds the digital signature section of the export dialog as a Web Forms control tree. The
 * constructor adds one localized group box to the inherited inner container, then tags the form
 * with a ControlsCollection attribute that names the same controls. The form keeps no state of its
 * own, and each control is created from the inherited options member.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using System.Web.UI.WebControls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Mvc
{
    #region StiDigitalSignatureForm
    internal class StiDigitalSignatureForm : StiForm
    {
        #region Properties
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
                // The caption is looked up through localization each time it is read, while
                // FormName stays a fixed identifier.
                return StiLocalization.Get("Export", "DigitalSignature");
            }
        }
        #endregion

        #region Methods
        private void AddContolsCollections()
        {
            // The comma-separated names match the IDs given to the controls in
            // DigitalSignatureGroupBox, so a control added there also needs its name added here.
            this.Attributes.Add("ControlsCollection", "UseDigitalSignature,GetCertificateFromCryptoUI,SubjectNameString");
        }

        private Table DigitalSignatureGroupBox()
        {
            var gb = new StiExportGroupBox(options, "DigitalSignatureGroupBox", StiLocalization.Get("Export", "DigitalSignature"));
            gb.AddCell(new StiExportCheckBox(options, "UseDigitalSignature", StiLocalization.Get("Export", "UseDigitalSignature"), false, true, StiLocalization.Get("HelpViewer", "DigitalSignature")));
            gb.AddCell(new StiExportCheckBox(options, "GetCertificateFromCryptoUI", StiLocalization.Get("Export", "GetCertificateFromCryptoUI"), true, false, StiLocalization.Get("HelpViewer", "GetCertificateFromCryptoUI")));            
            // The 4px bottom padding goes only on the cell returned for this last control, which
            // spaces the end of the group.
            gb.AddCell(new StiExportTextBox(options, "SubjectNameString", StiLocalization.Get("Export", "labelSubjectNameString"), 150, "", false, StiLocalization.Get("HelpViewer", "SubjectNameString"))).Style.Add("padding", "0 0 4px 0");
            return gb;
        }
        #endregion

        #region ctor
        public StiDigitalSignatureForm(StiMvcViewerOptions options)
            :base(options)
        {
            // The controls read the inherited options member, so they are created in the
            // constructor body, after base(options) has run.
            InnerContainer.Controls.Add(DigitalSignatureGroupBox());

            AddContolsCollections();
        }
        #endregion
    }
    #endregion
}

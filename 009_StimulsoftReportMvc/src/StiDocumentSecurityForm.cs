/*
 * Builds the document security section of the export dialog. It holds two password boxes, four
 * permission check boxes and an encryption key length list, all placed in one localized group box.
 * The constructor adds that group box to the inherited inner container and then tags the form with
 * a ControlsCollection attribute that names the same controls. FormName returns a fixed
 * identifier, while FormCaption is looked up through localization each time it is read.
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
    #region StiDocumentSecurityForm
    internal class StiDocumentSecurityForm : StiForm
    {
        #region Properties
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
        private void AddContolsCollections()
        {
            // These are seven names, one for each control created in DocumentSecurityGroupBox,
            // spelled exactly as the control IDs and listed in the order the controls are added. A
            // control added or renamed there must be changed here too.
            this.Attributes.Add("ControlsCollection", "UserPassword,OwnerPassword,AllowPrintDocument,AllowModifyContents,AllowCopyTextAndGraphics,AllowAddOrModifyTextAnnotations,EncryptionKeyLength");
        }

        private Table DocumentSecurityGroupBox()
        {
            var gb = new StiExportGroupBox(options, "DocumentSecurityGroupBox", StiLocalization.Get("Export", "DocumentSecurity"));
            // Both password boxes start with an empty string as their value.
            gb.AddCell(new StiExportTextBox(options, "UserPassword", StiLocalization.Get("Export", "labelUserPassword"), 150, "", true, StiLocalization.Get("HelpViewer", "UserPassword")));
            gb.AddCell(new StiExportTextBox(options, "OwnerPassword", StiLocalization.Get("Export", "labelOwnerPassword"), 150, "", true, StiLocalization.Get("HelpViewer", "OwnerPassword")));
            gb.AddCell(new StiExportCheckBox(options, "AllowPrintDocument", StiLocalization.Get("Export", "AllowPrintDocument"), true, true, StiLocalization.Get("HelpViewer", "AllowPrintDocument")));
            gb.AddCell(new StiExportCheckBox(options, "AllowModifyContents", StiLocalization.Get("Export", "AllowModifyContents"), true, true, StiLocalization.Get("HelpViewer", "AllowModifyContents")));
            gb.AddCell(new StiExportCheckBox(options, "AllowCopyTextAndGraphics", StiLocalization.Get("Export", "AllowCopyTextAndGraphics"), true, true, StiLocalization.Get("HelpViewer", "AllowCopyTextAndGraphics")));
            gb.AddCell(new StiExportCheckBox(options, "AllowAddOrModifyTextAnnotations", StiLocalization.Get("Export", "AllowAddOrModifyTextAnnotations"), true, true, StiLocalization.Get("HelpViewer", "AllowAddOrModifyTextAnnotations")));
            // Each row of the two-column array pairs the text shown in the list with its value
            // string, so "40 bit" goes with Bit40. As the last control in the group, its returned
            // cell gets 4px of bottom padding.
            gb.AddCell(new StiExportDropDownList(options, "EncryptionKeyLength", StiLocalization.Get("Export", "labelEncryptionKeyLength"), 70, new string[,] {
                    { "40 bit", "Bit40" },
                    { "128 bit", "Bit128" }
                }, 0, true, StiLocalization.Get("HelpViewer", "EncryptionKeyLength"))).Style.Add("padding", "0 0 4px 0");
            return gb;
        }
        #endregion

        #region ctor
        public StiDocumentSecurityForm(StiMvcViewerOptions options)
            : base(options)
        {
            // The controls read the inherited options member, so they are created in the
            // constructor body, after base(options) has run. The attribute is set after the group
            // box has been added.
            InnerContainer.Controls.Add(DocumentSecurityGroupBox());

            AddContolsCollections();
        }
        #endregion
    }
    #endregion
}

/*
 * Fills the print drop-down with localized entries chosen by the viewer's print destination.
 * PopupWindow lists all three entries, Default lists only the PDF entry, and Direct lists only the
 * with-preview and without-preview entries. Each entry's key is the command name and its value the
 * caption.
 */
#region Using directives

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using Stimulsoft.Report.Web;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;

#endregion

namespace Stimulsoft.Report.Web
{
	internal sealed class StiPrintMenu : StiDropDownMenu
    {
        public StiPrintMenu(DorlaRelViewer viewer)
            : base(viewer)
        {
            this.ID = "Print";
            this.Caption = viewer.GetLocalization("A_WebViewer", "PrintReport");
            this.IsImagesUsed = true;

            this.Items.Clear();
            // A destination other than PopupWindow, Default or Direct adds no entries, which
            // leaves the menu empty after the Clear above.
            if (viewer.PrintDestination == StiPrintDestination.PopupWindow || viewer.PrintDestination == StiPrintDestination.Default)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("PrintPdf", viewer.GetLocalization("A_WebViewer", "PrintToPdf")));
            }
            if (viewer.PrintDestination == StiPrintDestination.PopupWindow || viewer.PrintDestination == StiPrintDestination.Direct)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("PrintWithPreview", viewer.GetLocalization("A_WebViewer", "PrintWithPreview")));
                this.Items.Add(
                    new System.Collections.DictionaryEntry("PrintWithoutPreview", viewer.GetLocalization("A_WebViewer", "PrintWithoutPreview")));
            }
        }
    }
}

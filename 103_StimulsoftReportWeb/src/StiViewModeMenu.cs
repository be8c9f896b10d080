/*
 * Fills the view-mode drop-down with the one-page and whole-report entries, with captions taken
 * from localization.
 */
using System.Collections;

namespace Stimulsoft.Report.Web
{
	internal sealed class StiViewModeMenu : StiDropDownMenu
    {
        public StiViewModeMenu(DorlaRelViewer viewer)
            : base(viewer)
        {
            this.ID = "ViewMode";
            this.IsImagesUsed = true;

            // The caption names the current mode. OnePage shows the one-page text, and any other
            // ViewMode value shows the whole-report text. Both entries are listed either way.
            if (viewer.ViewMode == DorlaRelViewMode.OnePage)
            {
                this.Caption = viewer.GetLocalization("A_WebViewer", "OnePage");
            }
            else
            {
                this.Caption = viewer.GetLocalization("A_WebViewer", "WholeReport");
            }

            this.Items.Clear();
            this.Items.Add(
                new System.Collections.DictionaryEntry("ViewModeOnePage", viewer.GetLocalization("A_WebViewer", "OnePage")));
            this.Items.Add(
                new System.Collections.DictionaryEntry("ViewModeWholeReport", viewer.GetLocalization("A_WebViewer", "WholeReport")));            
        }
    }
}

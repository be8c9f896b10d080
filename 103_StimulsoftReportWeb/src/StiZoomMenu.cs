/*
 * Fills the zoom drop-down with six fixed levels from 25% to 200%, without images.
 */
using System.Collections;

namespace Stimulsoft.Report.Web
{
	internal sealed class StiZoomMenu : StiDropDownMenu
    {
        public StiZoomMenu(DorlaRelViewer viewer)
            : base(viewer)
        {
            this.ID = "Zoom";
            // The caption shows the viewer's current percent even when it is not one of the listed
            // levels: for example, 120 gives "120%" with no matching entry.
            this.Caption = viewer.ZoomPercent.ToString() + "%";
            this.IsImagesUsed = false;            

            this.Items.Clear();
            // Keys are Zoom followed by the percent, for example Zoom75 for 75%.
            this.Items.Add(
                new System.Collections.DictionaryEntry("Zoom25", "25%"));
            this.Items.Add(
                new System.Collections.DictionaryEntry("Zoom50", "50%"));
            this.Items.Add(
                new System.Collections.DictionaryEntry("Zoom75", "75%"));
            this.Items.Add(
                new System.Collections.DictionaryEntry("Zoom100", "100%"));
            this.Items.Add(
                new System.Collections.DictionaryEntry("Zoom150", "150%"));
            this.Items.Add(
                new System.Collections.DictionaryEntry("Zoom200", "200%"));
        }
    }
}

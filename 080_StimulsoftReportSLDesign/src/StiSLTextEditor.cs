/*
 * Opens text editor windows without waiting for them and applies their results in Closed handlers.
 * EditText stores the component in the window's Tag. When that window closes with DialogResult
 * true, the edited text is copied into the StiText and the current page is redrawn. EditSystemText
 * reports a change in the designer's selection only if the user accepted. Either way, it then
 * resets the designer's focus.
 */
using Stimulsoft.Report;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.SL;
using System;

namespace Stimulsoft.Report.SLDesign
{
	public sealed class StiSLTextEditor
	{
		public static void EditText(StiReport report, ref string text, StiComponent component, StiCodeEditorMode mode)
		{
			StiSLTextEditorWindow window = new StiSLTextEditorWindow(report, text, mode);
			window.Tag = component;
			window.Closed += new EventHandler(textEditorWindow_Closed);
			window.Show();
		}

        public static void EditSystemText(StiReport report, StiText textComp)
        {
            StiSLSystemTextEditorWindow window = new StiSLSystemTextEditorWindow(report, textComp);
            window.Closed += new EventHandler(systemTextEditorWindow_Closed);
            window.Show();
        }

		private static void textEditorWindow_Closed(object sender, EventArgs e)
		{
			StiSLTextEditorWindow window = sender as StiSLTextEditorWindow;
            // A cancelled edit changes nothing. The designer is found through the component's
            // Report.Designer, so the component must belong to a report in the designer.
            if (!window.DialogResult) return;

            StiText c = window.Tag as StiText;
            c.Text.Value = window.TextValue;
            StiSLDesignerControl designerControl = (StiSLDesignerControl)c.Report.Designer;
            designerControl.PageView.GetCurrentPageView().pageVisual.UpdatePageContent();
		}

        private static void systemTextEditorWindow_Closed(object sender, EventArgs e)
        {
            StiSLSystemTextEditorWindow window = sender as StiSLSystemTextEditorWindow;
            StiSLDesignerControl designerControl = (StiSLDesignerControl)window.Report.Designer;
            if (window.DialogResult) designerControl.InvokeSelectedObjectsChanged();
            // Focus is reset whether the edit was accepted or cancelled.
            designerControl.ResetFocus();
        }
	}
}

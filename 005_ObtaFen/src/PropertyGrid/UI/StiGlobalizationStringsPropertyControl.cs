/*
 * Shows a fixed caption for the report's globalization strings and opens the globalization editor
 * for the whole report from its button. An undo point is saved under the editor's localized title
 * before the editor opens. The window is modeless, so focus returns to the designer right after it
 * opens and again when it closes. Any exception from this sequence is shown through the exception
 * provider instead of being passed on.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Events;
using ObtaFen.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiGlobalizationStringsPropertyControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiGlobalizationStringsPropertyControl : UserControl
    {
        #region Fields
        StiPropertyState propertyState;
        StiPropertyDetails property;
        object[] objs;
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            try
            {
                var control = this.propertyState.Shell.designerControl;
                // The undo point is saved before the editor is created, so the recorded state
                // comes before any edit made in it.
                control.UndoRedoSave(StiLocalization.Get("FormGlobalizationEditor", "title"));

                var window = new StiGlobalizationEditorWindow(control, control.Report) 
                {
                    Owner = control.Parameters.GetRootWindow()
                };

                window.Closed += Window_Closed;

                // Show returns at once, so the focus reset below runs while the editor is still
                // open.
                window.Show();

                this.propertyState.Shell.DesignerResetFocus();
            }
            catch (Exception ex)
            {
                Stimulsoft.Base.StiExceptionProvider.Show(ex);
            }
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            this.propertyState.Shell.DesignerResetFocus();
        }
        #endregion

        #region Builder
        public StiGlobalizationStringsPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            // The caption never depends on the selected objects; it only names the property.
            this.textBox.Text = "(" + StiLocalization.Get("PropertyMain", "GlobalizationStrings") + ")";

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
        #endregion
    }
}

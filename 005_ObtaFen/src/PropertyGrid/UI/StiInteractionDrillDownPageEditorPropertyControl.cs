/*
 * Shows which StiPage a drill-down property points to across the selected objects and lets the
 * user pick another page in a modal selection window. The control only reads the property. The
 * window receives the first selected object, and when it returns true UpdateHeader reads every
 * object again. The box then shows either the shared page's name, a bracketed "not assigned" text
 * when no object has a page, or nothing for a mixed selection.
 */
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;

namespace ObtaFen.PropertyGrid.UI
{
    #region StiInteractionDrillDownPageEditorPropertyControl

    /// <summary>
    /// Interaction logic for StiInteractionDrillDownPageEditorPropertyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiInteractionDrillDownPageEditorPropertyControl
    {
        #region Fields
        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;
        #endregion

        public StiInteractionDrillDownPageEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.UpdateHeader();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        #region Methods
        /// <summary>
        /// Keeps the page only when every object holds the same one; the loop stops at the first
        /// mismatch, so emptyCounter counts nulls only up to that point.
        /// </summary>
        private void UpdateHeader()
        {
            var emptyCounter = 0;
            var actualValue = objs[0].GetType().GetProperty(this.property.Name).GetValue(objs[0]) as StiPage;
            if (actualValue == null) emptyCounter++;

            if (objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    var value = objs[index].GetType().GetProperty(this.property.Name).GetValue(objs[index]) as StiPage;

                    if (value == null) emptyCounter++;
                    if (actualValue != value)
                    {
                        actualValue = null;
                        break;
                    }
                }
            }

            // For example, two objects without a page show the bracketed text, one page and one
            // null show an empty box, and one shared page shows its Name.
            if (emptyCounter == this.objs.Length) this.textBox.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
            else if (actualValue == null) this.textBox.Text = "";
            else this.textBox.Text = actualValue.Name;
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Only objs[0] is handed to the window, though the header refresh afterwards reads all
            // objects.
            var settingsForm = new StiInteractionDrillDownPageSelectWindow(this.propertyState.Shell.designerControl, objs[0]);
            settingsForm.Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow();
            if (settingsForm.ShowDialog() == true)
            {
                this.UpdateHeader();
            }
            // Runs after both an accepted and a cancelled dialog, so the designer gets focus back
            // either way.
            this.propertyState.Shell.DesignerResetFocus();
        }
        #endregion
    }
    #endregion
}

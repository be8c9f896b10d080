/*
 * Shows which component a property of the selected objects refers to, and opens a band dialog to
 * change it. UpdateHeader fills the read-only text from the current values. The open button shows
 * StiBandWindow modally on the first selected object, or on its chart. When the dialog closes with
 * a positive result, the header is rebuilt, and designer focus is reset either way.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Chart;
using ObtaFen.Components;
using Stimulsoft.Report.Components;
using System;
using System.Windows;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiMasterComponentPropertyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiMasterComponentPropertyControl : System.Windows.Controls.UserControl
    {
        #region class Fields
        private PropertyGrid.StiPropertyState propertyState;
        private PropertyGrid.StiPropertyDetails property;
        private System.Object[] objs;
        #endregion

        public StiMasterComponentPropertyControl(
            PropertyGrid.StiPropertyState propertyState, PropertyGrid.StiPropertyDetails property, System.Object[] objs)
        {
            this.InitializeComponent();

            // Save properties
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.UpdateHeader();
            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        #region Methods
        /// <summary>
        /// Text is a localized "[NotAssigned]" when every value is null, blank when values differ,
        /// otherwise the shared component's name. The loop breaks at the first mismatch, so the
        /// null count can stop short. For values null, A, null the count is 1 of 3, which gives a
        /// blank. For three nulls the count reaches 3, which gives NotAssigned.
        /// </summary>
        private void UpdateHeader()
        {
            int countOfNullComponents = 0;
            StiComponent component = objs[0].GetType().GetProperty(property.Name).GetValue(objs[0], null) as StiComponent;
            if (component == null) countOfNullComponents++;
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    StiComponent nextComponent = objs[index].GetType().GetProperty(property.Name).GetValue(objs[index], null) as StiComponent;
                    if (nextComponent == null) countOfNullComponents++;

                    if (component != nextComponent)
                    {
                        component = null;
                        break;
                    }
                }
            }

            if (countOfNullComponents == objs.Length)
            {
                this.textBox.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
            }
            else if (component == null)
            {
                this.textBox.Text = "";
            }
            else
            {
                this.textBox.Text = component.Name;
            }
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The dialog works on objs[0] only. If it is not a StiComponent but a StiChartCommon,
            // its Chart is used; otherwise null is passed.
            StiComponent component = objs[0] as StiComponent;
            if (component == null)
            {
                StiChartCommon commonchart = objs[0] as StiChartCommon;
                if (commonchart != null)
                {
                    component = commonchart.Chart;
                }
            }
            var bandForm = new StiBandWindow(this.propertyState.Shell.designerControl, 
                component, StiDataSelectionControl.StartTab.MasterComponent);

            // The designer's root window is set as Owner, and the Closed handler is attached
            // before ShowDialog blocks.
            bandForm.Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow();
            bandForm.Closed += new EventHandler(Window_Closed);
            bandForm.ShowDialog();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            StiBandWindow window = (StiBandWindow)sender;
            // The header is rebuilt only when the dialog reports success.
            if (window.WindowDialogResult) this.UpdateHeader();
            this.propertyState.Shell.DesignerResetFocus();
        }
        #endregion
    }
}

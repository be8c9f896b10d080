/*
 * Modal editor for a chart element's condition list that works on copies until the user confirms.
 * The constructor clones the element's conditions, reverses the copy list and builds one condition
 * control per copy inside the zone container. The add, remove and move buttons then change only
 * those controls. After each change, UpdateState re-enables the toolbar buttons from the focused
 * control's position, and UpdateStateGroupLines shows separators only when more than one control
 * exists. Only the Ok handler writes back, so Cancel, Escape or closing the window leave the
 * element's conditions as they were.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Editor;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Editors.Chart
{
    public partial class StiChartElementConditionEditorForm : Form, IStiChartElementConditionEditorForm
    {
        #region IStiChartElementConditionEditorForm.Membres
        /// <summary>
        /// Lets callers that hold only the interface open the form modally; the result is OK only
        /// after the Ok handler has saved.
        /// </summary>
        DialogResult IStiChartElementConditionEditorForm.ShowDialog()
        {
            return ShowDialog();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Cloned conditions used to build the initial controls, so edits never touch the element's
        /// own list before Ok.
        /// </summary>
        private List<StiChartElementCondition> cloneChartConditions;
        /// <summary>
        /// The constructor casts its argument to this type, and the cast throws if the object is
        /// not a StiChartElement.
        /// </summary>
        private StiChartElement chartElement;
        #endregion

        #region This
        public StiChartElementConditionEditorForm(IStiChartElement chartElement)
        {
            this.DoubleBuffered = true;
            this.InitializeComponent();

            // In the designer no element is set up, so initialization stops once the layout is
            // built.
            if (this.DesignMode) return;
            // The help button appears only when the option is on and the culture name is "ru".
            if (StiOptions.Appearance.ShowFormsHelp && StiLocalization.CultureName == "ru")
                this.HelpButton = true;

            this.chartElement = (StiChartElement)chartElement;
            this.cloneChartConditions = this.chartElement.ChartConditions.ConvertAll(item => (StiChartElementCondition)((StiChartElementCondition)item).Clone());
            // Reversing the copies sets the order in which Build adds controls: conditions A, B, C
            // reach the container as C, B, A.
            this.cloneChartConditions.Reverse();

            this.DoScaling();
            this.Localize();
            this.Build();

            this.ShowIcon = false;
        }
        #endregion

        #region Methods
        private void DoScaling()
        {
            this.buttonAdd.Image = StiImageResizer.GetImage(this.buttonAdd.Image);
            this.buttonRemove.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Normal);
        }

        private void Localize()
        {
            Text = StiLocalization.Get("PropertyMain", "Conditions");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.buttonAdd.Text = StiLocalization.Get("Chart", "AddCondition");
            this.buttonRemove.Text = StiLocalization.Get("Chart", "RemoveCondition");
        }

        private void Build()
        {
            // Clearing first keeps a repeated Build from stacking duplicate controls.
            this.panelConditions.Controls.Clear();
            foreach (StiChartElementCondition condition in this.cloneChartConditions)
            {
                this.AddLevel(condition);
            }

            this.UpdateState();
            this.UpdateStateGroupLines();
        }

        private StiMeterItemImage GetNodeImageKey(StiChartSeriesType seriesType)
        {
            // Parses the series type name with a "Series" prefix, ignoring case, so a type named
            // Pie becomes "SeriesPie"; a name with no matching image falls back to the clustered
            // column image.
            if (Enum.TryParse($"Series{seriesType}", true, out StiMeterItemImage nodeImage))
                return nodeImage;

            return StiMeterItemImage.SeriesClusteredColumn;
        }

        private void UpdateState()
        {
            // The move buttons need both a non-empty container and a focused control.
            if (this.panelConditions.Controls.Count > 0 && this.panelConditions.FocusedControl != null)
            {
                StiZoneControl focusedControl = this.panelConditions.FocusedControl;
                int index = this.panelConditions.Controls.IndexOf(focusedControl);

                // Index 0 disables move-down and the last index disables move-up; with three
                // controls and focus on index 2, only move-down stays enabled.
                this.buttonMoveDown.Enabled = index != 0;
                this.buttonMoveUp.Enabled = index != this.panelConditions.Controls.Count - 1;
            }
            else
            {
                this.buttonMoveUp.Enabled = false;
                this.buttonMoveDown.Enabled = false;
            }

            // Remove acts on the focused control, so it stays disabled without one.
            this.buttonRemove.Enabled = this.panelConditions.FocusedControl != null;
        }

        private void AddLevel(StiChartElementCondition condition)
        {
            // Each control gets the element and the condition it edits; SaveConditions later reads
            // the edited condition back from it.
            StiChartElementConditionControl chartElementConditionControl = new StiChartElementConditionControl(this.chartElement, condition);
            this.panelConditions.Controls.Add(chartElementConditionControl);
        }

        private void SaveConditions()
        {
            List<StiChartElementCondition> conditionsNew = new List<StiChartElementCondition>();
            // The foreach casts every container control to StiChartElementConditionControl, so a
            // control of any other type would throw here; the saved order is the container order.
            foreach (StiChartElementConditionControl chartElementCondition in panelConditions.Controls)
            {
                conditionsNew.Add(chartElementCondition.GetChartElementCondition());
            }

            // Assigns a new list that replaces the old one instead of editing it in place.
            this.chartElement.ChartConditions = conditionsNew.ConvertAll(c => (IStiChartElementCondition)c);
        }

        private void UpdateStateGroupLines()
        {
            foreach (StiChartElementConditionControl chartElementCondition in panelConditions.Controls)
            {
                // Group lines separate conditions, so a single control shows none.
                chartElementCondition.groupLine.Visible = this.panelConditions.Controls.Count > 1;
            }
        }

        private void ZoneContainerColors_ChangeFocusedControl(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            // A new default condition is appended at the end of the container.
            var condition = new StiChartElementCondition();
            AddLevel(condition);
            UpdateState();
            UpdateStateGroupLines();
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            this.panelConditions.RemoveFocused();
            UpdateState();
            UpdateStateGroupLines();
        }

        private void PanelConditions_ChangeFocusedControl(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // With KeyPreview set, the form sees Escape first, and marking it handled keeps
                // child controls from also reacting to it.
                e.Handled = true;
                // Closing a modal form without setting a result yields Cancel, so nothing is
                // saved.
                this.Close();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // Saving must come before the DialogResult assignment, because setting it closes the
            // modal form.
            SaveConditions();
            DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            // Closes without saving, as Escape does; the designer also sets this button's result
            // to Cancel.
            this.Close();
        }

        private void ButtonMoveUp_Click(object sender, EventArgs e)
        {
            // The focused control's index changes, so the move buttons are refreshed; the group
            // lines stay as they were because the count is unchanged.
            this.panelConditions.MoveUpFocused();
            UpdateState();
        }

        private void ButtonMoveDown_Click(object sender, EventArgs e)
        {
            this.panelConditions.MoveDownFocused();
            UpdateState();
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Opens the conditions topic of the user manual.
            StiHelpProvider.ShowHelpViewer("user-manual/dashboards_conditions.htm");
        }
        #endregion
    }
}

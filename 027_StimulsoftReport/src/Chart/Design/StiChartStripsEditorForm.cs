/*
 * Dialog that edits a chart's strip lines on copies. The constructor finds the designer through
 * the chart's report, fills the list with clones of chart.Strips, and hooks the designer's
 * property grid so that edits repaint the list. Selecting an entry shows it in the grid, and Add
 * Strip Line appends a strip styled from the chart. OK saves an undo step, replaces chart.Strips
 * with the list contents and reapplies the chart style. Cancel or Escape only closes, which drops
 * the copies. On close the grid is pointed back at the chart and the handler is removed.
 */
using System;
using Stimulsoft.Report.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using System.Linq;

namespace Stimulsoft.Report.Chart.Design
{
    public partial class StiChartStripsEditorForm : StiInplaceToolForm
    {
        #region Properties
        public override bool AllowResize
        {
            get
            {
                return false;
            }
        }

        private StiReport Report => chart?.Report;

        private StiDesignerControl Designer { get; set; }

        /// <summary>
        /// Resolved from Designer on each access. The constructor subscribes through it and
        /// OnFormClosed unsubscribes through it.
        /// </summary>
        private StiReportPropertyGrid PropertyGrid => StiPropertiesPanelHelper.GetPropertyGrid(Designer);
        #endregion

        #region Methods
        /// <summary>
        /// Lists copies of the chart's strip objects, so property-grid edits reach the chart only
        /// on OK. A null collection leaves the list empty. The first entry is selected so the
        /// grid shows it at once.
        /// </summary>
        private void Build()
        {
            if (chart.Strips == null)
                return;

            int number = 1;
            foreach (StiStrips item in chart.Strips)
            {
                listBoxItems.Items.Add((StiStrips)item.Clone());
                number++;
            }
            if (listBoxItems.Items.Count > 0) listBoxItems.SelectedIndex = 0;
        }

        public override void DoScaling()
        {
            this.listBoxItems.ItemHeight = StiScaleUI.I(24);
        }

        public override void Localize()
        {
            this.Text = StiLocalization.Get("Chart", "StripsEditorForm");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.buttonAddStrip.Text = StiLocalization.Get("Chart", "AddStrip");
            // The width is recomputed from the localized caption, so a longer translation is not
            // cut off.
            this.buttonAddStrip.Width = TextRenderer.MeasureText(this.buttonAddStrip.Text, this.buttonAddStrip.Font).Width + StiScaleUI.I8;
        }
        #endregion

        #region Handlers
        private void ButtonAddStrip_Click(object sender, EventArgs e)
        {
            var item = new StiStrips();
            // The new strip starts from the chart's current style rather than plain defaults.
            item.Core.ApplyStyle(chart.Style);
            listBoxItems.Items.Add(item);
            // Selecting the item raises SelectedIndexChanged, which shows the new strip in the
            // property grid straight away.
            listBoxItems.SelectedItem = item;
            listBoxItems.Focus();
        }

        private void ListBoxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxItems.SelectedItem != null)
                StiPropertiesPanelHelper.ActivatePanel(Designer, listBoxItems.SelectedItem);
        }

        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Any grid edit repaints the list, so entries are redrawn with the values just
            // changed.
            listBoxItems.Invalidate();
        }
        #endregion

        #region Override methods
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // The shared lock and the IsFormClosed flag make the cleanup below run only once for
            // this form.
            lock (StiInplaceEditorForm.FormClosingObject)
            {
                if (IsFormClosed)
                    return;

                IsFormClosed = true;

                // While the dialog was open the grid showed a list copy, so it goes back to the
                // chart itself.
                this.PropertyGrid.SelectedObject = chart;
                this.PropertyGrid.PropertyValueChanged -= PropertyGrid_PropertyValueChanged;
            }
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // The undo snapshot is taken before Strips changes, so undo restores the earlier set.
            Designer.UndoRedoSave(Loc.Get("PropertyMain", "Strips"), true);
            
            // The chart's strips are replaced, not merged. Entries missing from the list are
            // dropped, and the chart then holds the list's own objects. For example, 2 strips plus
            // 1 added gives 3.
            chart.Strips.Clear();
            chart.Strips.AddRange(listBoxItems.Items.Cast<StiStrips>().ToArray());
            // Style is reapplied so the chart's style is applied across the replaced strip set.
            chart.ApplyStyle();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Fields
        private StiChart chart;
        #endregion

        public StiChartStripsEditorForm(StiChart chart)
        {
            Stimulsoft.Controls.StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            InitializeComponent();

            // When hosted in a forms designer, the chart wiring below is skipped.
            if (this.DesignMode)
                return;

            this.chart = chart;
            this.Designer = this.Report?.Designer?.DesignerControl as StiDesignerControl;
            this.DoScaling();
            Build();
            Localize();
            this.ShowIcon = false;
            this.PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
        }
    }
}

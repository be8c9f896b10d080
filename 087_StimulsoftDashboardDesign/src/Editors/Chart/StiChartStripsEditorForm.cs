using System;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Panels;

namespace Stimulsoft.Dashboard.Design.Editors.Chart
{
    /// <summary>
    /// The strips of a chart element in a list beside the property grid, which edits the selected strip (as the constant
    /// lines form does); OK writes the list back to the chart's Strips.
    /// </summary>
    public class StiChartStripsEditorForm : StiInplaceToolForm
    {
        #region Fields
        private readonly StiChartElement chart;
        private readonly StiChartStripListBox listBoxItems = new StiChartStripListBox { Dock = DockStyle.Fill };
        private readonly StiButton buttonAddStrip = new StiButton { Dock = DockStyle.Top };
        private readonly StiButton buttonOk = new StiButton { Dock = DockStyle.Right };
        private readonly StiButton buttonCancel = new StiButton { Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };

        private StiDesignerControl Designer => chart?.Report?.Designer?.DesignerControl as StiDesignerControl;
        #endregion

        #region Methods
        public override void Localize()
        {
            Text = Loc.GetMain("Strips");
            buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            buttonAddStrip.Text = StiLocalization.Get("Chart", "AddStrip");
            StiPropertiesPanelService.SetDisplayValue(Designer, Loc.GetMain("Strips"));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            StiPropertiesPanelService.SetDisplayValue(Designer, null);
            StiPropertiesPanelHelper.SetPropertyGrid(Designer, chart);
            var grid = StiPropertiesPanelHelper.GetPropertyGrid(Designer);
            if (grid != null) grid.PropertyValueChanged -= PropertyGrid_PropertyValueChanged;
        }
        #endregion

        #region Handlers
        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) => listBoxItems.Invalidate();

        private void ButtonAddStrip_Click(object sender, EventArgs e)
        {
            var item = new StiChartStrips();
            listBoxItems.Items.Add(item);
            listBoxItems.SelectedStrip = item;
            listBoxItems.Focus();
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            Designer?.UndoRedoSave(Loc.Get("PropertyMain", "Strips"), true);
            chart.Strips.Clear();
            chart.Strips.AddRange(listBoxItems.Items.Cast<StiChartStrips>());
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        public StiChartStripsEditorForm(StiChartElement chart)
        {
            this.chart = chart;

            var buttons = new Panel { Dock = DockStyle.Bottom, Height = StiScaleUI.I(40), Padding = new Padding(StiScaleUI.I8) };
            buttons.Controls.AddRange(new Control[] { buttonOk, buttonCancel });
            Controls.AddRange(new Control[] { listBoxItems, buttonAddStrip, buttons });
            ClientSize = new System.Drawing.Size(StiScaleUI.I(300), StiScaleUI.I(450));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowIcon = ShowInTaskbar = MaximizeBox = MinimizeBox = false;
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            listBoxItems.ItemHeight = StiScaleUI.I(24);

            buttonAddStrip.Click += ButtonAddStrip_Click;
            buttonOk.Click += ButtonOk_Click;
            buttonCancel.Click += (s, e) => Close();
            listBoxItems.SelectedIndexChanged += (s, e) => StiPropertiesPanelHelper.ActivatePanel(Designer, listBoxItems.SelectedItem);

            var grid = StiPropertiesPanelHelper.GetPropertyGrid(Designer);
            if (grid != null) grid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;

            Localize();
            listBoxItems.Items.AddRange(chart.Strips.Cast<object>().ToArray());
            if (listBoxItems.Items.Count > 0)
                listBoxItems.SelectedIndex = 0;
        }
    }
}

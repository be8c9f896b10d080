/*
 * Edits a data source's parameters in a dialog that works on clones, so nothing changes until Ok
 * is pressed. The constructor stores the source, fills the list box with clones, locks the
 * designer's properties panel refreshing and subscribes to the property grid so the list repaints
 * as a parameter is edited. Selecting a list item shows it in the designer's properties panel. Ok
 * saves an undo point and replaces the source's parameters with the list contents. Any close
 * unlocks the panel, puts the data source back into the grid and unsubscribes.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Report.Design.Panels;

namespace Stimulsoft.Report.Design.Dictionary
{
    public partial class StiDataParametersEditorForm : StiInplaceToolForm
    {
        #region Fields
        /// <summary>
        /// Source whose Parameters are read by Build and replaced on Ok; Report, Designer and
        /// PropertyGrid are all reached through it.
        /// </summary>
        private StiDataSource dataSource;
        #endregion

        #region Properties
        public override bool AllowResize => false;

        /// <summary>
        /// Yields null when the source, its dictionary or its report is missing.
        /// </summary>
        private StiReport Report => this.dataSource?.Dictionary?.Report;

        private StiDesignerControl Designer => this.Report?.Designer?.DesignerControl as StiDesignerControl;

        private StiReportPropertyGrid PropertyGrid => StiPropertiesPanelHelper.GetPropertyGrid(this.Designer);
        #endregion

        #region Methods
        private void Build()
        {
            if (this.dataSource.Parameters == null)
                return;

            foreach (StiDataParameter parameter in this.dataSource.Parameters)
            {
                // Clones are listed so edits in the property grid touch copies; closing without Ok
                // discards them because nothing is written back.
                this.listBoxItems.Items.Add((StiDataParameter)parameter.Clone());
            }

            // Selecting the first item raises SelectedIndexChanged, which shows it in the
            // properties panel at once.
            if (this.listBoxItems.Items.Count > 0)
                this.listBoxItems.SelectedIndex = 0;
        }

        #endregion

        #region IStiScalable override
        public override void DoScaling()
        {
            this.listBoxItems.ItemHeight = StiScaleUI.I(24);
        }
        #endregion

        #region IStiLocalization override
        public override void Localize()
        {
            this.Text = Loc.GetMain("Parameters");

            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.buttonNewParameter.Text = StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew");
            // Fits the button to the localized text plus a scaled margin.
            this.buttonNewParameter.Width = TextRenderer.MeasureText(this.buttonNewParameter.Text, this.buttonNewParameter.Font).Width + StiScaleUI.I8;

            this.listBoxItems.Invalidate();

            StiPropertiesPanelService.SetDisplayValue(this.Designer, Loc.GetMain("Parameters"));
        }
        #endregion

        #region Handlers
        private void ButtonAddParameter_Click(object sender, EventArgs e)
        {
            var parameter = new StiDataParameter();

            // The suffix starts at 2 and grows until no listed parameter has the name; if the
            // default name and Parameter2 are both taken, the loop tries Parameter2 and then
            // settles on Parameter3.
            var index = 2;
            while (this.listBoxItems.Items.Cast<StiDataParameter>().Any(p => p.Name == parameter.Name))
            {
                parameter.Name = "Parameter" + index++;
            }

            this.listBoxItems.Items.Add(parameter);
            this.listBoxItems.SelectedItem = parameter;
            this.listBoxItems.Focus();
        }

        private void ListBoxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBoxItems.SelectedItem != null)
                StiPropertiesPanelHelper.ActivatePanel(this.Designer, this.listBoxItems.SelectedItem);
        }

        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Repaints so a renamed parameter shows its new text in the list immediately.
            this.listBoxItems.Invalidate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // Reverses the display value and refresh lock set up by Localize and the constructor.
            StiPropertiesPanelService.SetDisplayValue(this.Designer, null);
            StiPropertiesPanelService.UnlockRefreshing(this.Designer);

            this.PropertyGrid.SelectedObject = this.dataSource;
            this.PropertyGrid.PropertyValueChanged -= this.PropertyGrid_PropertyValueChanged;
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without writing back, the same as Cancel.
            if (e.KeyCode is Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // The undo point is saved before the collection changes so the previous parameters can
            // be restored.
            this.Designer.UndoRedoSave(Loc.GetMain("Parameters"), true);

            // Clear followed by AddRange replaces the collection wholesale, so the list's order
            // and added items carry over.
            this.dataSource.Parameters.Clear();
            this.dataSource.Parameters.AddRange(this.listBoxItems.Items.Cast<StiDataParameter>().ToArray());

            DialogResult = DialogResult.OK;
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Constructor
        public StiDataParametersEditorForm(StiDataSource dataSource)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            this.InitializeComponent();

            // In design mode no data source is stored and no panel wiring happens.
            if (this.DesignMode)
                return;

            this.dataSource = dataSource;

            this.DoScaling();

            this.Build();
            this.Localize();

            // Stays locked until OnFormClosed unlocks it.
            StiPropertiesPanelService.LockRefreshing(this.Designer);
            this.ShowIcon = false;

            this.PropertyGrid.PropertyValueChanged += this.PropertyGrid_PropertyValueChanged;
        }
        #endregion
    }
}

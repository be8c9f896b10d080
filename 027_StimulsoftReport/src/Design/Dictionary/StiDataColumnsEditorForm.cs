/*
 * Edits the column list of one data source through working copies shown in a list box. The
 * constructor stores the data source, fills the list with clones, localizes, locks
 * properties-panel refreshing and subscribes to the property grid's value-changed event. Selecting
 * a list item hands it to the designer's properties panel, and each grid edit repaints the list.
 * OK saves an undo point and swaps the list contents into the data source, while every close
 * unlocks refreshing, clears the panel caption, gives the data source back to the grid and
 * unsubscribes.
 */
namespace Stimulsoft.Report.Design.Dictionary
{
    #region Using

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Controls;
    using Stimulsoft.Report.Design.Panels;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Base;
    using Stimulsoft.Report.Design.Inplace;
    using Stimulsoft.Report.Design.Controls;
    using Stimulsoft.Report.Design.PropertyGrid;

    #endregion

    public class StiDataColumnsEditorForm : StiInplaceToolForm
    {
        #region Fields
        /// <summary>
        /// Set once in the constructor; OK replaces its columns, and on close it is put back into
        /// the property grid.
        /// </summary>
        private StiDataSource dataSource;

        private IContainer components;
        private StiButtonPanel stiGroupLine1;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiDataColumnListBox listBoxItems;
        private StiButton buttonNewColumn;
        private StiToolButton separatorButtons;
        #endregion

        #region Properties
        public override bool AllowResize
        {
            get
            {
                return false;
            }
        }

        private StiReport Report => dataSource?.Dictionary?.Report;

        /// <summary>
        /// The as-cast yields null when the designer control is not a StiDesignerControl, and that
        /// null flows into the panel helper calls.
        /// </summary>
        private StiDesignerControl Designer => this.Report?.Designer?.DesignerControl as StiDesignerControl;

        private StiReportPropertyGrid PropertyGrid => StiPropertiesPanelHelper.GetPropertyGrid(this.Designer);
        #endregion

        #region Methods
        private void Build()
        {
            if (dataSource.Columns == null)
                return;

            // The list holds copies of the data source's columns, so property-grid edits reach
            // the data source only when OK is pressed.
            foreach (StiDataColumn column in this.dataSource.Columns)
            {
                this.listBoxItems.Items.Add((StiDataColumn)column.Clone());
            }

            // The SelectedIndexChanged handler is already attached by InitializeComponent, so this
            // also shows the first column in the properties panel when the form opens.
            if (this.listBoxItems.Items.Count > 0)
                this.listBoxItems.SelectedIndex = 0;
        }

        public override void DoScaling()
        {
            this.listBoxItems.ItemHeight = StiScaleUI.I(24);
        }

        public override void Localize()
        {
            this.Text = Loc.GetMain("Columns");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.buttonNewColumn.Text = StiLocalization.Get("FormDictionaryDesigner", "ColumnNew");
            // Sizes the button to the localized text plus eight scaled pixels, so longer
            // translations are not clipped.
            this.buttonNewColumn.Width = TextRenderer.MeasureText(this.buttonNewColumn.Text, this.buttonNewColumn.Font).Width + StiScaleUI.I8;

            this.listBoxItems.Invalidate();

            // Captions the properties panel while the form is open; OnFormClosed clears it.
            StiPropertiesPanelService.SetDisplayValue(this.Designer, Loc.GetMain("Columns"));
        }
        #endregion

        #region Event Handlers
        private void ButtonAddColumn_Click(object sender, EventArgs e)
        {
            var column = new StiDataColumn();

            // If the new column's default name is taken, the loop tries Column2, Column3 and so
            // on; with both the default name and Column2 in use, it ends as Column3. Names are
            // compared by exact string equality.
            var index = 2;

            while (this.listBoxItems.Items.Cast<StiDataColumn>().Any(c => c.Name == column.Name))
                column.Name = $"Column{index++}";

            this.listBoxItems.Items.Add(column);
            this.listBoxItems.SelectedItem = column;
            this.listBoxItems.Focus();
        }

        private void ListBoxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBoxItems.SelectedItem != null)
                StiPropertiesPanelHelper.ActivatePanel(this.Designer, this.listBoxItems.SelectedItem);
        }

        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Repaints so a renamed column shows its new name in the list at once.
            this.listBoxItems.Invalidate();
        }
        #endregion

        #region Overrides
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // Undoes what the constructor set up: the caption, the refresh lock and the event
            // subscription, and hands the grid back the data source instead of a column copy.
            StiPropertiesPanelService.SetDisplayValue(this.Designer, null);

            StiPropertiesPanelService.UnlockRefreshing(this.Designer);

            this.PropertyGrid.SelectedObject = this.dataSource;
            this.PropertyGrid.PropertyValueChanged -= this.PropertyGrid_PropertyValueChanged;
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without applying, the same as Cancel.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // The undo point is saved before the columns change, so undo restores the previous
            // set.
            this.Designer.UndoRedoSave(Loc.GetMain("Columns"), true);

            // The list order becomes the column order, and the edited copies replace the original
            // column objects.
            this.dataSource.Columns.Clear();
            this.dataSource.Columns.AddRange(this.listBoxItems.Items.Cast<StiDataColumn>().ToArray());

            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
        
        public StiDataColumnsEditorForm(StiDataSource dataSource)
        {
            this.InitializeNetCoreFont();
            this.DoubleBuffered = true;

            InitializeComponent();
            // In design mode the form stops here, leaving dataSource null and nothing locked or
            // subscribed.
            if (this.DesignMode) return;

            this.dataSource = dataSource;
            this.DoScaling();
            Build();
            Localize();

            // Paired with UnlockRefreshing in OnFormClosed.
            StiPropertiesPanelService.LockRefreshing(Designer);

            base.ShowIcon = false;
            this.PropertyGrid.PropertyValueChanged += this.PropertyGrid_PropertyValueChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.stiGroupLine1 = new StiButtonPanel();
            this.buttonCancel = new StiButton();
            this.buttonOk = new StiButton();
            this.buttonNewColumn = new StiButton();
            this.listBoxItems = new StiDataColumnListBox();
            this.separatorButtons = new StiToolButton();
            this.stiGroupLine1.SuspendLayout();
            base.SuspendLayout();

            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = DockStyle.Bottom;
            this.stiGroupLine1.Location = new Point(0, 808);
            this.stiGroupLine1.Margin = new Padding(6, 6, 6, 6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new Size(612, 100);
            this.stiGroupLine1.TabIndex = 2;

            // 
            // buttonCancel
            //
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(438, 24);
            this.buttonCancel.Margin = new Padding(6, 6, 6, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += this.This_CancelClick;

            //
            // buttonOk
            //
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(272, 24);
            this.buttonOk.Margin = new Padding(6, 6, 6, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += this.This_OkClick;

            //
            // buttonNewColumn
            //
            this.buttonNewColumn.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.buttonNewColumn.FixedHeight = true;
            this.buttonNewColumn.Location = new Point(24, 27);
            this.buttonNewColumn.Margin = new Padding(6, 6, 6, 6);
            this.buttonNewColumn.Name = "buttonNewColumn";
            this.buttonNewColumn.Size = new Size(226, 52);
            this.buttonNewColumn.TabIndex = 0;
            this.buttonNewColumn.Text = "New Column";
            this.buttonNewColumn.UseVisualStyleBackColor = true;
            this.buttonNewColumn.Click += this.ButtonAddColumn_Click;

            //
            // listBoxItems
            // 
            this.listBoxItems.AllowDrop = true;
            this.listBoxItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxItems.BackColor = Color.FromArgb(255, 255, 255);
            this.listBoxItems.Location = new Point(24, 96);
            this.listBoxItems.Margin = new Padding(6, 6, 6, 0);
            this.listBoxItems.Name = "listBoxItems";
            this.listBoxItems.Size = new Size(564, 690);
            this.listBoxItems.TabIndex = 1;
            this.listBoxItems.SelectedIndexChanged += this.ListBoxItems_SelectedIndexChanged;


            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(422, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.ListSeparator;
            this.separatorButtons.TabIndex = 11;

            // 
            // Form
            // 
            base.AcceptButton = this.buttonOk;
            this.AllowDrop = true;
            base.AutoScaleDimensions = new SizeF(12F, 25F);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new Size(612, 908);
            base.Controls.Add(this.buttonNewColumn);
            base.Controls.Add(this.listBoxItems);
            base.Controls.Add(this.stiGroupLine1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MinimumSize = new Size(554, 656);
            base.Margin = new Padding(6, 6, 6, 6);
            base.Name = nameof(StiDataColumnsEditorForm);
            this.Text = "Columns";
            base.KeyDown += this.This_KeyDown;
            this.stiGroupLine1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}

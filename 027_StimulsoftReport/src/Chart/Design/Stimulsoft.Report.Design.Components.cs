/*
 * Provides the chart designer's editing for constant lines and the choice between the simple and
 * the advanced chart editor. A property-grid type editor opens a form that works on clones of the
 * chart's constant lines. Each selected line is shown in the designer's property panel, and the
 * list repaints whenever a property changes. Only OK saves an undo point and replaces the chart's
 * collection with the list contents; closing the form hands the property grid back to the chart.
 * The chart designer picks the editor per chart, creating the simple one as an in-place form and
 * showing the advanced one as a modal dialog.
 */
#region Referenced Libraries
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Chart.Editor;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Styles;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components.ShapeTypes;
using Newtonsoft.Json;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.PropertyGrid;
#endregion

namespace Stimulsoft.Report.Chart.Design
{
	public class StiChartConstantLinesEditor : System.Drawing.Design.UITypeEditor
	{
		#region Public methods
        /// <summary>
        /// The modal editor is offered only when the grid supplies an instance; otherwise the base
        /// style is used.
        /// </summary>
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }
        #region EditValue
        /// <summary>
        /// If the instance is not a chart, the base editor returns the value unchanged. Otherwise
        /// the chart's own collection is returned, which the form's OK handler edits in place, so
        /// the reference is the same whether or not anything changed.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var chart = context.Instance as StiChart;
            if (chart == null)
                return base.EditValue(context, provider, value);

            StiPropertiesPanelHelper.ShowAtGrid(new StiChartConstantLinesEditorForm(chart), chart, null, true, false);
            return chart.ConstantLines;
        }
        #endregion
        #endregion
    }

    public class StiChartConstantLinesEditorForm : StiInplaceToolForm
    {
        #region Fields
        /// <summary>
        /// The chart being edited; its constant lines are written only by the OK handler.
        /// </summary>
        private StiChart chart;
        #endregion

        #region Properties
        public override bool AllowResize
        {
            get
            {
                return false;
            }
        }

        private StiReport Report
        {
            get
            {
                return chart?.Report;
            }
        }

        /// <summary>
        /// Resolved once in the constructor from the chart's report; PropertyGrid is looked up from
        /// it on every access.
        /// </summary>
        private StiDesignerControl Designer { get; set; }

        private Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid PropertyGrid
        {
            get
            {
                return StiPropertiesPanelHelper.GetPropertyGrid(this.Designer);
            }
        }
        #endregion

        public StiChartConstantLinesEditorForm(StiChart chart)
        {
            Stimulsoft.Controls.StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            this.InitializeComponent();

            // In design mode the form stops here, so no chart is bound and no handlers are
            // attached.
            if (DesignMode) return;

            // The chart must be set before Designer is read, because Report reads it through the
            // chart.
            this.chart = chart;
            this.Designer = this.Report?.Designer?.DesignerControl as StiDesignerControl;
            DoScaling();
            this.Build();
            this.Localize();
            this.ShowIcon = false;

            // This subscription is on the designer's shared property grid and is removed in
            // OnFormClosed; without that, the grid would keep calling into a closed form.
            this.PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
            // Runs after Build so CheckNoField sees the final item count.
            BuildNoField();
        }

        #region Methods
        private void Build()
        {
            // A null collection leaves the list empty, so the placeholder is shown instead.
            if (chart.ConstantLines == null) return;

            foreach (StiConstantLines constantLines in chart.ConstantLines)
            {			
                // Clones keep edits away from the chart until OK; Cancel or Escape simply drops
                // them.
                this.listBoxItems.Items.Add(constantLines.Clone());
            }

            // Selecting the first item raises SelectedIndexChanged, which shows it in the property
            // panel.
            if (this.listBoxItems.Items.Count > 0)
                this.listBoxItems.SelectedIndex = 0;
        }
        public override void DoScaling()
        {
            this.listBoxItems.ItemHeight = StiScaleUI.I(24);
        }

        public override void Localize()
        {
            this.Text = StiLocalization.Get("Chart", "ConstantLinesEditorForm");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.buttonAddConstantLine.Text = StiLocalization.Get("Chart", "AddConstantLine");
            // The button is sized to its localized text plus StiScaleUI.I8, so longer translations
            // are not cut off.
            this.buttonAddConstantLine.Width = TextRenderer.MeasureText(this.buttonAddConstantLine.Text, this.buttonAddConstantLine.Font).Width + StiScaleUI.I8;
            this.listBoxItems.Invalidate();
        }

        private void AddConstantLine()
        {
            // A new line is not cloned; it becomes one of the chart's own items if OK is pressed.
            var constantLine = new StiConstantLines();
            this.listBoxItems.Items.Add(constantLine);
            // Selecting it raises SelectedIndexChanged, which shows it in the property panel and
            // makes the list visible again.
            this.listBoxItems.SelectedItem = constantLine;
            this.listBoxItems.Focus();
        }
        
        private void BuildNoField()
        {
            // The panel has the same bounds as the list and is added after it, so it sits behind
            // the list and is seen only while the list is hidden.
            var panel = new StiPanelBox();
            panel.Location = new Point(this.listBoxItems.Location.X, this.listBoxItems.Location.Y);
            panel.Size = new Size(this.listBoxItems.Width, this.listBoxItems.Height);

            var image = ImageHelper.CreateGrayScaleImage(Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.NewConstantLine(StiImageSize.Large, false));
            var text = Loc.GetReport("ClickHereToCreateNewField");
            // The placeholder is inset one scaled pixel on each side: it is two scaled pixels
            // narrower and shorter than the panel and placed at one scaled pixel.
            var noField = new StiNoFieldControl(panel.Size.Width - StiScale.I2, panel.Size.Height - StiScale.I2, true, image, text, null);
            noField.Location = new Point(StiScale.I1, StiScale.I1);
            
            noField.CreateNewFieldLabelClicked += NoField_CreateNewFieldLabelClicked;
            panel.Controls.Add(noField);

            this.Controls.Add(panel);
            this.CheckNoField();
        }
        
        private void CheckNoField()
        {
            // Only the list's visibility is toggled; hiding it exposes the placeholder panel
            // behind it.
            if (this.listBoxItems.Items.Count == 0)
            {
                this.listBoxItems.Visible = false;
            }
            else
            {
                this.listBoxItems.Visible = true;
            }
        }
        #endregion

        #region Handlers

        private void ButtonAddConstantLine_Click(object sender, System.EventArgs e)
        {
            this.AddConstantLine();
        }

        private void ListBoxItems_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The selection can be null when it is cleared; the property panel is then left as it
            // is.
            if (this.listBoxItems.SelectedItem != null)
            {
                StiPropertiesPanelHelper.ActivatePanel(this.Designer, this.listBoxItems.SelectedItem);
            }
            this.CheckNoField();
        }

        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Repaints the list so its items reflect values just edited in the grid.
            this.listBoxItems.Invalidate();
        }
        
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The shared lock and the IsFormClosed flag make this cleanup run once, even if the
            // close path is reached twice. It gives the chart back to the grid and detaches the
            // handler.
            lock (StiInplaceEditorForm.FormClosingObject)
            {
                if (IsFormClosed) return;

                IsFormClosed = true;
                this.PropertyGrid.SelectedObject = chart;
                this.PropertyGrid.PropertyValueChanged -= PropertyGrid_PropertyValueChanged;
            }
        }
        #endregion

        #region Handle Events
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Marking the key handled stops further processing; closing without OK discards
                // the edits.
                e.Handled = true;
                this.Close();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {        
            // The undo point is saved before the collection changes, so undo restores the previous
            // lines.
            this.Designer.UndoRedoSave(Loc.Get("PropertyMain", "ConstantLines"), true);

            // Clear then AddRange makes the chart's lines exactly the list's objects, in list
            // order.
            this.chart.ConstantLines.Clear();
            this.chart.ConstantLines.AddRange(this.listBoxItems.Items.Cast<StiConstantLines>().ToArray());

            // The style is applied again with the new lines in place.
            this.chart.ApplyStyle();
            
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            // Nothing is written back, so the clones are dropped.
            Close();
        }

        private void NoField_CreateNewFieldLabelClicked(object sender, EventArgs e)
        {
            // The placeholder link takes the same path as the Add button.
            this.AddConstantLine();
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.stiGroupLine1 = new StiButtonPanel();
            this.buttonCancel = new StiButton();
            this.buttonOk = new StiButton();
            this.buttonAddConstantLine = new Stimulsoft.Controls.StiButton();
            this.listBoxItems = new Stimulsoft.Report.Chart.Design.StiConstantLineListBox();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 807);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(612, 100);
            this.stiGroupLine1.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(438, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(272, 24);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // buttonAddConstantLine
            // 
            this.buttonAddConstantLine.AutoWidth = true;
            this.buttonAddConstantLine.FixedHeight = true;
            this.buttonAddConstantLine.Location = new System.Drawing.Point(24, 23);
            this.buttonAddConstantLine.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonAddConstantLine.Name = "buttonAddConstantLine";
            this.buttonAddConstantLine.Size = new System.Drawing.Size(237, 52);
            this.buttonAddConstantLine.TabIndex = 0;
            this.buttonAddConstantLine.Text = "Add Constant Line";
            this.buttonAddConstantLine.UseVisualStyleBackColor = true;
            this.buttonAddConstantLine.Click += new System.EventHandler(this.ButtonAddConstantLine_Click);
            // 
            // listBoxItems
            // 
            this.listBoxItems.AllowDrop = true;
            this.listBoxItems.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.listBoxItems.Location = new System.Drawing.Point(24, 94);
            this.listBoxItems.Margin = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.listBoxItems.Name = "listBoxItems";
            this.listBoxItems.Size = new System.Drawing.Size(564, 690);
            this.listBoxItems.TabIndex = 1;
            this.listBoxItems.SelectedIndexChanged += new System.EventHandler(this.ListBoxItems_SelectedIndexChanged);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(422, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Splitter;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiChartConstantLinesEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(612, 907);
            this.Controls.Add(this.buttonAddConstantLine);
            this.Controls.Add(this.listBoxItems);
            this.Controls.Add(this.stiGroupLine1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MinimumSize = new System.Drawing.Size(554, 656);
            this.Name = "StiChartConstantLinesEditorForm";
            this.Text = "Constants Lines";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private StiButtonPanel stiGroupLine1;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiConstantLineListBox listBoxItems;
        private Stimulsoft.Controls.StiButton buttonAddConstantLine;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        #endregion
    }

	public class StiChartDesigner : StiInplaceDesigner
	{
		/// <summary>
		/// Gets or sets the predefined type of a new series.
		/// </summary>
		public static StiChartSeriesType PredefinedSeriesType { get; set; }
	    /// <summary>
	    /// Builds the enum name from the runtime type name by dropping the namespace, the first
	    /// three characters and "Series". For a type named StiPieSeries this gives "StiPieSeries",
	    /// then "PieSeries", then "Pie". Enum.Parse throws if no member has that name, and null
	    /// yields ClusteredColumn.
	    /// </summary>
	    internal static StiChartSeriesType ConvertSeriesToChartSeriesType(StiSeries series)
        {
            if (series == null)
                return StiChartSeriesType.ClusteredColumn;

            var typeName = series.GetType().ToString();
            var index = typeName.LastIndexOf(".") + 1;
            typeName = typeName.Substring(index).Substring(3).Replace("Series", "");
            return (StiChartSeriesType)Enum.Parse(typeof(StiChartSeriesType), typeName);
        }

        /// <summary>
        /// The chart's own EditorType wins; when unset, the designer option decides. Anything that
        /// is not a chart, null included, counts as simple.
        /// </summary>
        public static bool IsSimpleEditor(StiComponent component)
        {
            var chart = component as StiChart;
            if (chart != null)
            {
                return (chart.EditorType ?? (StiOptions.Designer.Editors.ChartEditor.SimpleEditorByDefault ? StiChartEditorType.Simple : StiChartEditorType.Advanced)) == StiChartEditorType.Simple;
            }
            return true;
        }

        /// <summary>
        /// Centering is allowed only for charts that use the advanced editor.
        /// </summary>
        public override bool IsAllowCenterWindow(object component)
        {
            return !IsSimpleEditor(component as StiChart);
        }

		#region Methods
		/// <summary>
		/// The chart's EditorType is fixed here on first use, so later IsSimpleEditor calls no
		/// longer depend on the option.
		/// </summary>
		public override DialogResult Design(StiComponent component)
		{
			var chart = component as StiChart;
		    if (chart.EditorType == null)
                chart.EditorType = StiOptions.Designer.Editors.ChartEditor.SimpleEditorByDefault 
                    ? StiChartEditorType.Simple 
                    : StiChartEditorType.Advanced;

            // The undo point is saved only on the first run, before any editor touches the chart.
            if (this.FirstRun)
                base.Designer.UndoRedoSave(component.LocalizedName, true);

            // The advanced form is a dialog of its own (OK keeps the edited copy, Cancel drops it), not an in-place editor.
            if (!IsSimpleEditor(chart))
                using (var form = new StiCloudChartForm(chart))
                    return form.ShowDialog();

		    // The simple editor goes through the base in-place flow, which gets its form from
		    // CreateEditorForm.
		    return base.Design(component);
		}

        protected override StiInplaceEditorForm CreateEditorForm(object component)
        {
            var chart = component as StiChart;

            if (IsSimpleEditor(chart))
            {
                var chartWizard = new StiChartEditorFormV2(chart);
                // None means no preset; any other value sets the series type the form starts from.
                if (PredefinedSeriesType != StiChartSeriesType.None)
                    chartWizard.OldSeriesType = PredefinedSeriesType;

                return chartWizard;
            }
            else
            {
                // Design opens the advanced form as a dialog: it has no in-place form.
                return null;
            }
        }

        #endregion

        /// <summary>
        /// All state is kept by the base designer; this constructor only passes the host designer
        /// on.
        /// </summary>
        public StiChartDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
	}
}

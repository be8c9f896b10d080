/*
 * Provides chart and barcode design-time helpers: a meter that pairs a chart series and series
 * type with a data-column expression, and two property-grid editors. The format editor shows a
 * drop-down list of format strings and returns the picked one. The barcode-type editor opens an
 * editor form on the barcode itself and then reports the barcode's current type as the property
 * value. Both editors choose their edit style only when the grid supplies a context with an
 * instance.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;

#pragma warning disable 1591

namespace Stimulsoft.Report.Chart.Design
{
    /// <summary>
    /// Represents a data column meter.
    /// </summary>
    public class StiDataColumnMeter
    {
        #region Properties
        /// <summary>
        /// Gets or sets a chart series.
        /// </summary>
        public StiSeries Series { get; set; } = null;

        /// <summary>
        /// Gets or sets name of column in the data source.
        /// </summary>        
        public string DataColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a series type.
        /// </summary>
        public Stimulsoft.Report.Dashboard.StiChartSeriesType SeriesType { get; set; } = Stimulsoft.Report.Dashboard.StiChartSeriesType.ClusteredColumn;
        #endregion

        #region Methods
        /// <summary>
        /// Returns a list with this object.
        /// </summary>
        public List<StiDataColumnMeter> ToList()
        {
            // Each call builds a fresh one-item list, so callers may change it without affecting
            // other lists.
            return new List<StiDataColumnMeter> { this };
        }
        #endregion

        #region Constructor
        public StiDataColumnMeter()
        {
        }

        public StiDataColumnMeter(string expression)
        {
            this.DataColumn = expression;
        }

        public StiDataColumnMeter(Base.IStiAppDataCell cell)
        {
            // A dictionary column is named with its data source as a prefix, so source "Orders"
            // and column "Price" give "Orders.Price". Any other cell's name goes through
            // Funcs.ToExpression instead.
            if (cell is Dictionary.StiDataColumn stiDataColumn)
            {
                this.DataColumn = stiDataColumn.DataSource.Name + "." + stiDataColumn.Name;
            }
            else
            {
                this.DataColumn = Stimulsoft.Data.Functions.Funcs.ToExpression(cell.GetName());
            }
        }
        #endregion
    }
}

namespace Stimulsoft.Report.Chart.Design
{
    public class StiFormatEditor : UITypeEditor
    {
        #region IWindowsFormsEditorService implementation
        /// <summary>
        /// EditValue sets this field before showing the list, and the click handlers use it to
        /// close the drop-down.
        /// </summary>
        IWindowsFormsEditorService edSvc;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // With no context or no instance the base style is used, so no drop-down is offered.
            if ((context != null) && (context.Instance != null))
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }

        internal void OnDoubleClick(object sender, EventArgs e)
        {

            // Closing the drop-down makes the blocking DropDownControl call in EditValue return,
            // which lets EditValue read the selection.
            edSvc.CloseDropDown();

        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            var listBox = new StiListBox
            {
                Width = StiScaleUI.I(100),
                BorderStyle = BorderStyle.None
            };

            listBox.Items.Add("");
            listBox.Items.Add("N");
            listBox.Items.Add("N2");
            listBox.Items.Add("C");
            listBox.Items.Add("C2");
            listBox.Items.Add("P");
            listBox.Items.Add("P2");
            listBox.Items.Add("E");
            listBox.Items.Add("E2");
            listBox.Items.Add("F");
            listBox.Items.Add("F2");
            listBox.Items.Add("MM/dd/yyyy");
            listBox.Items.Add("MMMM dd");
            listBox.Items.Add("yyyy MMMM");
            listBox.Items.Add("F2");

            // The height fits every item plus a small margin: with an item height of 15 and the 15
            // items added above it is 225 plus the margin. It is then capped at a scaled 300.
            listBox.Height = listBox.ItemHeight * listBox.Items.Count + StiScaleUI.I5;
            if (listBox.Height > StiScaleUI.I(300))
            {
                listBox.Height = StiScaleUI.I(300);
            }
            listBox.SelectedItem = value;

            listBox.DoubleClick += new EventHandler(OnDoubleClick);
            // Single clicks are wired to the same handler, so one click both selects an item and
            // closes the list.
            listBox.Click += new EventHandler(OnDoubleClick);

            // This call blocks until the drop-down is closed by a click or by the grid.
            edSvc.DropDownControl(listBox);

            // Whatever is selected when the drop-down closes becomes the new property value; with
            // nothing selected the value is kept.
            if (listBox.SelectedItem == null) return value;
            return listBox.SelectedItem;
        }
        #endregion
    }
}

namespace Stimulsoft.Report.BarCodes.Design
{
    public class StiBarCodeTypeServiceEditor : System.Drawing.Design.UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // A modal editor is offered only when the grid supplies an instance to edit.
            if (context == null || context.Instance == null)
                return base.GetEditStyle(context);

            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            var barCode = context.Instance as StiBarCode;
            // Instances that are not barcodes fall back to the base editor behaviour.
            if (barCode == null) return base.EditValue(context, provider, value);

            Report.Design.Panels.StiPropertiesPanelHelper.ShowAtGrid(new Report.Design.Components.StiBarCodeEditorForm(barCode),
                barCode, Base.Localization.Loc.GetMain("BarCodeType"), true, false);

            // The result is read back from the component after ShowAtGrid returns, so the property
            // reports whatever type the barcode now holds rather than the incoming value.
            return barCode.BarCodeType;
        }
    }
}

#pragma warning restore 1591

/*
 * Builds the property-grid editor for a chart table taken from the first selected object.
 * Initialize stacks check boxes, color buttons and two collapsible sections, one for the header
 * and one for the data cells. The grid-line and text color rows appear only while AllowApplyStyle
 * is false, and toggling that check box calls Initialize again so the whole panel is rebuilt with
 * or without them. Each collapsible section stores its target object in its Tag, and its handler
 * builds the rows on the first expansion change and then unsubscribes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Export;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Represents a properties grid used for displaying a ChartTable component properties.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiChartTableProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// The table being edited. It is reassigned each time Initialize runs, including rebuilds
        /// triggered by AllowApplyStyle.
        /// </summary>
        private IStiChartTable defaultValue;
        #endregion

        #region Methods
        private void Initialize()
        {
            // Objs[0] must implement IStiChartTable, or this cast throws.
            this.defaultValue = (IStiChartTable)Objs[0];
            var panel = new StackPanel();

            // AllowApplyStyleChanged is handed to AddCheckBox as this row's callback, and it
            // rebuilds the whole panel.
            this.AddCheckBox(ref panel, this.defaultValue, "AllowApplyStyle", this.defaultValue.AllowApplyStyle, this.AllowApplyStyleChanged);
            // While AllowApplyStyle is true, the grid-line color row is left out; the same test
            // guards the TextColor row below.
            if (!this.defaultValue.AllowApplyStyle) 
                this.AddColorButton(ref panel, this.defaultValue, "GridLineColor", this.defaultValue.GridLineColor.ToWpfColor());
            this.AddCheckBox(ref panel, this.defaultValue, "GridLinesHor", this.defaultValue.GridLinesHor);
            this.AddCheckBox(ref panel, this.defaultValue, "GridLinesVert", this.defaultValue.GridLinesVert);
            this.AddCheckBox(ref panel, this.defaultValue, "GridOutline", this.defaultValue.GridOutline);
            this.AddCheckBox(ref panel, this.defaultValue, "MarkerVisible", this.defaultValue.MarkerVisible);
            if (!this.defaultValue.AllowApplyStyle)
                this.AddColorButton(ref panel, this.defaultValue, "TextColor", this.defaultValue.TextColor.ToWpfColor());
            this.AddCheckBox(ref panel, this.defaultValue, "Visible", this.defaultValue.Visible);
            // Header and DataCells are added last as collapsed sections whose rows are created
            // only when they are opened.
            this.AddTableHeader(ref panel, this.defaultValue.Header);
            this.AddDataCells(ref panel, this.defaultValue.DataCells);

            // Replacing Content discards the previous panel, so a rebuild leaves no duplicate
            // rows.
            Content = panel;
        }

        /// <summary>
        /// To add a table header.
        /// </summary>
        /// <param name="panel">Panel, where we attach a table header.</param>
        /// <param name="chartHeader">A header table.</param>
        private void AddTableHeader(ref StackPanel panel, IStiChartTableHeader chartHeader)
        {
            // The Tag carries the header object so that OnHeaderExpandedChanged can read it back
            // from the sender alone.
            var expander = new PropertyGridV2Expander
            {
                Tag = new PropertyGridV2Details(null, chartHeader, "Header"),
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty("Header"),
            };
            expander.ExpandedChanged += this.OnHeaderExpandedChanged;

            panel.Children.Add(expander);
        }

        /// <summary>
        /// To add a data cells.
        /// </summary>
        /// <param name="panel">Panel, where we attach a data cells.</param>
        /// <param name="dataCell">A data cell.</param>
        private void AddDataCells(ref StackPanel panel, IStiChartTableDataCells dataCell)
        {
            var expander = new PropertyGridV2Expander
            {
                Tag = new PropertyGridV2Details(null, dataCell, "DataCells"),
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty("DataCells"),
            };
            expander.ExpandedChanged += this.OnDataCellsExpandedChanged;

            panel.Children.Add(expander);
        }

        #region Handlers
        /// <summary>
        /// Rebuilds from scratch, re-reading AllowApplyStyle so the color rows are added or dropped
        /// to match.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }

        /// <summary>
        /// Headers.
        /// </summary>
        private void OnHeaderExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // Unsubscribing at once means the rows are built on the first expansion change only.
            // Later toggles show the same content.
            expander.ExpandedChanged -= this.OnHeaderExpandedChanged;

            var data = (PropertyGridV2Details)expander.Tag;

            // Value is the header object stored in the Tag by AddTableHeader.
            var chartHeader = (IStiChartTableHeader)data.Value;
            var panel = new StackPanel();

            this.AddBrushControl(ref panel, chartHeader, "Brush", chartHeader.Brush);
            this.AddFontControl(ref panel, chartHeader, "Font", chartHeader.Font);
            this.AddColorButton(ref panel, chartHeader, "TextColor", chartHeader.TextColor.ToWpfColor());
            this.AddCheckBox(ref panel, chartHeader, "WordWrap", chartHeader.WordWrap);

            expander.Content = panel;
        }

        /// <summary>
        /// DataCells.
        /// </summary>
        private void OnDataCellsExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // Follows the same one-shot pattern as the header section, so the data-cell rows are
            // built once.
            expander.ExpandedChanged -= this.OnDataCellsExpandedChanged;

            var data = (PropertyGridV2Details)expander.Tag;

            // Value is the data-cells object stored in the Tag by AddDataCells.
            var chartDataCell = (IStiChartTableDataCells)data.Value;
            var panel = new StackPanel();

            this.AddFontControl(ref panel, chartDataCell, "Font", chartDataCell.Font);
            this.AddColorButton(ref panel, chartDataCell, "TextColor", chartDataCell.TextColor.ToWpfColor());
            this.AddCheckBox(ref panel, chartDataCell, "ShrinkFontToFit", chartDataCell.ShrinkFontToFit);
            this.AddTextBoxFloat(ref panel, chartDataCell, "ShrinkFontToFitMinimumSize", chartDataCell.ShrinkFontToFitMinimumSize);

            expander.Content = panel;
        }

        #endregion
        #endregion

        public StiChartTableProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Table")
        {
            // The panel is built in the constructor rather than deferred to Loaded.
            this.Initialize();
        }
    }
}

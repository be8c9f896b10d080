/*
 * Shows the Legend of a chart as a collapsible group in the property grid, with editor rows
 * created only when the group expands. Initialize takes the legend of the first selected chart
 * into defaultValue and places an empty expander under the localized header. On expansion, the
 * handler builds a StackPanel through CreateEditor. CreateEditor adds one row per legend setting
 * and gives each row the legend object, the setting's name and its current value. The base
 * receives "Legend" as the property name, with updatePage false, updateOnlyComponents true and
 * updatePropertyGrid false.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using System.Drawing;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using SyWriter = System.Windows.Media;
using DrColor = System.Drawing.Color;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiLegendProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// The legend of the first selected chart, held by reference; the other selected charts are
        /// not read.
        /// </summary>
        private StiLegend defaultValue;
        #endregion

        #region Events
        private void expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridExpander)sender;
            // The handler detaches itself on its first call whatever the expander's state, so only
            // the first expansion change can build the content. IsBuild also prevents the same
            // expander from being built twice.
            expander.ExpandedChanged -= new RoutedEventHandler(expander_ExpandedChanged);

            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;            
            // Rows are created here rather than in Initialize, so a collapsed legend costs only
            // the expander.
            var content = new StackPanel();
            CreateEditor(content);
            expander.Content = content;
        }
        #endregion

        #region Methods
       /// <summary>
       /// The order of the calls is the order of the rows. A new setting needs a call to the helper
       /// matching its kind: check box, color button, brush, integer, size or string text box, enum
       /// combo box with the enum type, or font control.
       /// </summary>
       private void CreateEditor(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent,
                        defaultValue,
                        "AllowApplyStyle",
                        this.defaultValue.AllowApplyStyle);

            AddColorButton(ref expanderContent,
                defaultValue,
                "BorderColor",
                this.defaultValue.BorderColor);

            AddBrushControl(ref expanderContent,
                        defaultValue,
                        "Brush",
                        this.defaultValue.Brush);

            AddTextBoxInt(ref expanderContent,
                defaultValue,
                "Columns",
                this.defaultValue.Columns);

            AddComboBoxEnum(ref expanderContent,
                defaultValue,
                "Direction",
                typeof(StiLegendDirection),
                this.defaultValue.Direction);

            AddFontControl(ref expanderContent,
                defaultValue,
                "Font",
                this.defaultValue.Font);

            AddCheckBox(ref expanderContent,
                        defaultValue,
                        "HideSeriesWithEmptyTitle",
                        this.defaultValue.HideSeriesWithEmptyTitle);

            AddComboBoxEnum(ref expanderContent,
                defaultValue,
                "HorAlignment",
                typeof(StiLegendHorAlignment),
                this.defaultValue.HorAlignment);
            
            AddTextBoxInt(ref expanderContent,
                defaultValue,
                "HorSpacing",
                this.defaultValue.HorSpacing);

            AddColorButton(ref expanderContent,
                defaultValue,
                "LabelsColor",
                this.defaultValue.LabelsColor);

            AddComboBoxEnum(ref expanderContent,
                defaultValue,
                "MarkerAlignment",
                typeof(StiMarkerAlignment),
                this.defaultValue.MarkerAlignment);

            AddTextBoxSizeInt(ref expanderContent,
                defaultValue,
                "MarkerSize",
                this.defaultValue.MarkerSize);

            AddCheckBox(ref expanderContent,
               defaultValue,
               "MarkerBorder",
               this.defaultValue.MarkerBorder);

            AddTextBoxString(ref expanderContent,
                defaultValue,
                "Title",
                this.defaultValue.Title);

            AddColorButton(ref expanderContent,
                defaultValue,
                "TitleColor",
                this.defaultValue.TitleColor);

            AddFontControl(ref expanderContent,
                defaultValue,
                "TitleFont",
                this.defaultValue.TitleFont);

            AddComboBoxEnum(ref expanderContent,
                defaultValue,
                "VertAlignment",
                typeof(StiLegendVertAlignment),
                this.defaultValue.VertAlignment);

            AddTextBoxInt(ref expanderContent,
                defaultValue,
                "VertSpacing",
                this.defaultValue.VertSpacing);

            AddCheckBox(ref expanderContent,
                        defaultValue,
                        "Visible",
                        this.defaultValue.Visible);            
        }

        private void Initialize()
        {
            // The cast requires the first object to be an StiChart. The as conversion gives null
            // when Legend is not an StiLegend, and CreateEditor then reads its members on first
            // expansion.
            this.defaultValue = ((StiChart)this.objs[0]).Legend as StiLegend;

            // Stretch lets the expander fill the full width of the row.
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;

            #region Expander
            var expander = new PropertyGridExpander();
            expander.Margin = new Thickness(0, 1, 2, 1);            

            expander.Header = StiPropertyGridHelper.GetLocalizeProperty(propertyName);
            expander.ExpandedChanged += new RoutedEventHandler(expander_ExpandedChanged);
            #endregion

            this.Content = expander;
        }
        #endregion

        #region StiLegendProperty
        public StiLegendProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Legend", false, true, false)
        {
            Initialize();
        }
        #endregion
    }
}

/*
 * Presents a chart trend line setting as a combo box of four localized names. SelectedTrendLines
 * translates between the runtime type of Value and those names, and TrendLines supplies the names
 * in the same order. The constructor binds the combo box's items and selected value to these two
 * properties on this object and refreshes the grid on each selection change.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System.Windows.Data;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiTrendLinesProperty : StiExpandableProperty
    {
        #region Fields
        /// <summary>
        /// Backs IsExpanded; it starts collapsed and is changed only through the property.
        /// </summary>
        private bool isExpanded = false;
        #endregion

        #region Properties
        public Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridComboBoxV1 ComboBox { get; set; }

        public override bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }
            set
            {
                this.isExpanded = value;
            }
        }

        /// <summary>
        /// Maps the type of Value to its localized label; null or any other type gives an empty
        /// string, which matches no list entry.
        /// </summary>
        public string SelectedTrendLines
        {
            get
            {
                if (Value is Stimulsoft.Report.Chart.StiTrendLineNone) 
                    return StiLocalization.Get("Chart", "LabelsNone");
                
                else if (Value is Stimulsoft.Report.Chart.StiTrendLineLinear) 
                    return StiLocalization.Get("PropertyMain", "Linear");
                
                else if (Value is Stimulsoft.Report.Chart.StiTrendLineExponential) 
                    return StiLocalization.Get("PropertyMain", "Exponential");
                
                else if (Value is Stimulsoft.Report.Chart.StiTrendLineLogarithmic) 
                    return StiLocalization.Get("PropertyMain", "Logarithmic");

                else
                    return "";
            }
            // Does nothing when the label or Value is null. A label that matches none of the four
            // names leaves Value as it is. A match always assigns a new trend line object, even
            // when the kind is unchanged.
            set
            {
                if ((value != null) && (Value != null))
                {
                    if (value == StiLocalization.Get("Chart", "LabelsNone"))
                        Value = new Stimulsoft.Report.Chart.StiTrendLineNone();
                    else if (value == StiLocalization.Get("PropertyMain", "Linear"))
                        Value = new Stimulsoft.Report.Chart.StiTrendLineLinear();
                    else if (value == StiLocalization.Get("PropertyMain", "Exponential"))
                        Value = new Stimulsoft.Report.Chart.StiTrendLineExponential();
                    else if (value == StiLocalization.Get("PropertyMain", "Logarithmic"))
                        Value = new Stimulsoft.Report.Chart.StiTrendLineLogarithmic();
                }
            }
        }           
        
        /// <summary>
        /// Builds a new list on each read from the current localization strings, in the same order
        /// as the getter above.
        /// </summary>
        public List<string> TrendLines
        {
            get
            {
                return new List<string>() {
                    StiLocalization.Get("Chart", "LabelsNone"),
                    StiLocalization.Get("PropertyMain", "Linear"),
                    StiLocalization.Get("PropertyMain", "Exponential"),
                    StiLocalization.Get("PropertyMain", "Logarithmic") };
            }
        }
        #endregion

        public StiTrendLinesProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            this.ComboBox = new Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridComboBoxV1();
            this.ComboBox.Width = 100;

            #region Events
            // Every selection change asks the grid to refresh.
            this.ComboBox.SelectionChanged += (sender, e) =>
            {
                this.RefreshPropertyGrid();
            };
            #endregion

            // Both bindings use this object as their source. SelectedValue binds two-way by
            // default, so picking an item goes through the SelectedTrendLines setter.
            var trendLinesBinding = new Binding("TrendLines");
            trendLinesBinding.Source = this;
            this.ComboBox.SetBinding(ItemsControl.ItemsSourceProperty, trendLinesBinding);

            var trendDestinationBinding = new Binding("SelectedTrendLines");
            trendDestinationBinding.Source = this;
            this.ComboBox.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, trendDestinationBinding);
        }
    }
}

/*
 * Shows a series' chart filters as one property-grid row with localized summary text and a "..."
 * button that opens the filter editor. The series comes from the first edited object, and its
 * Filters collection is read when the button is clicked. A true dialog result writes that
 * collection back as the value and refreshes the text, which also follows each value change
 * reported by the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Report.Chart;
using System.Windows;
using Stimulsoft.Report.Wpf;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Provides a way to display and edit the value of properties, on which view - chart's filters available.
    /// </summary>
    public class StiChartFiltersProperty : StiProperty
    {
        #region Properties
        /// <summary>
        /// Summary text shown in the row; it binds two ways by default and a change affects measure
        /// and render.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiChartFiltersProperty),
                new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Gets a string value which show the count of chart's filters.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private Stimulsoft.Report.Wpf.PropertyGridButton button;
        /// <summary>
        /// Gets a button to call enumerator's filters.
        /// </summary>
        public Stimulsoft.Report.Wpf.PropertyGridButton Button
        {
            get
            {
                return button;
            }
            set
            {
                button = value;
            }
        }
        #endregion

        #region Methods
        protected override void OnValueChanged()
        {
            this.UpdateText();
        }

        /// <summary>
        /// An empty filters collection gives "[" + the localized NoFilters text + "]". A non-empty
        /// collection, or any other value including null, gives the "(Filters)" form.
        /// </summary>
        private void UpdateText()
        {
            if (this.Value is StiChartFiltersCollection)
            {
                if (((StiChartFiltersCollection)this.Value).Count == 0)
                {
                    this.Text = "[" + StiLocalization.Get("Chart", "NoFilters") + "]";
                    return;
                }
            }
            this.Text = "(" + StiLocalization.Get("PropertyMain", "Filters") + ")";
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Creates a new object of the type StiChartFiltersProperty.
        /// </summary>
        /// <param name="values">Instances of object.</param>
        /// <param name="properties">Array of property descriptors for this Property.</param>
        public StiChartFiltersProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // Only values[0] is used, and it is cast to a series; the Filters collection is read
            // inside the handler, at click time.
            var series = values[0] as StiSeries;

            button = new PropertyGridButton();
            button.Click += (param0, param1) =>
            {
                var collection = series.Filters;

                var window = new StiChartFiltersCollectionWindow(collection, series) { Owner = StiWindowHelper.FindWindow(this.button) };

                // A null or false dialog result leaves the value unchanged.
                if (window.ShowDialog().GetValueOrDefault())
                {
                    // Assigns the same collection object back so the property value is set again
                    // after editing.
                    this.Value = collection;
                    UpdateText();
                }
            };
            
            button.Margin = new Thickness(1);
            button.Width = 18;
            button.HorizontalAlignment = HorizontalAlignment.Right;
            button.HorizontalContentAlignment = HorizontalAlignment.Center;
            button.Content = "...";
            button.IsTabStop = false;
            button.Focusable = false;
            
            UpdateText();
        }
        #endregion
    }
}

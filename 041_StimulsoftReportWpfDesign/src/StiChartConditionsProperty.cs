/*
 * Shows chart conditions as one property-grid row with localized summary text and a "..." button
 * that opens the condition editor. The constructor takes the collection from the first edited
 * object, which can be a series or series labels, and the button's dialog edits that collection.
 * When the dialog returns true, the collection is written back as the property value and the text
 * is refreshed. The text also updates whenever the base class reports a value change.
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
    /// Provides a way to display and edit the value of properties, on which view - chart's conditions available.
    /// </summary>
    public class StiChartConditionsProperty : StiProperty
    {
        #region Properties
        /// <summary>
        /// Summary text shown in the row; it binds two ways by default and a change affects measure
        /// and render.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiChartConditionsProperty),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Gets a string value which show the count of chart's conditions
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private Stimulsoft.Report.Wpf.PropertyGridButton button;
        /// <summary>
        /// Gets a button to call enumerator's conditions.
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
        /// An empty conditions collection gives "[" + the localized NoConditions text + "]". A
        /// non-empty collection, or any other value including null, gives the "(Conditions)" form.
        /// </summary>
        private void UpdateText()
        {
            if (this.Value is StiChartConditionsCollection)
            {
                if (((StiChartConditionsCollection)this.Value).Count == 0)
                {
                    this.Text = "[" + StiLocalization.Get("Chart", "NoConditions") + "]";
                    return;
                }
            }
            this.Text = "(" + StiLocalization.Get("PropertyMain", "Conditions") + ")";
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Creates a new object of the type StiChartConditionsProperty.
        /// </summary>
        /// <param name="values">Instances of object.</param>
        /// <param name="properties">Array of property descriptors for this Property.</param>
        public StiChartConditionsProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // Only values[0] is consulted, even when several objects are edited together.
            StiChartConditionsCollection conditions = null;
            
            var series = values[0] as StiSeries;
            if (series != null)
            {
                conditions = series.Conditions;
            }

            // For series labels their own conditions are used and series stays null, so the window
            // then receives null for the series.
            var labels = values[0] as StiSeriesLabels;
            if (labels != null)
            {
                conditions = labels.Conditions;
            }

            button = new PropertyGridButton();
            button.Click += (param0, param1) =>
            {
                var window = new StiChartConditionsCollectionWindow(conditions, series) { Owner = StiWindowHelper.FindWindow(this.button) };

                // ShowDialog returns a nullable bool; GetValueOrDefault treats null and false
                // alike as cancelled, leaving Value unchanged.
                if (window.ShowDialog().GetValueOrDefault())
                {
                    // Assigns the same collection object back so the property value is set again
                    // after editing.
                    this.Value = conditions;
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
            
            this.UpdateText();
        }
        #endregion
    }
}

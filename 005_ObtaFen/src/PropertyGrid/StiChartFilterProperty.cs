/*
 * Property grid row for a chart's "Filters" property. It shows a read-only text box holding a
 * bracketed localized caption, plus an editor button. The caption uses the "Filters" text only
 * when exactly one object is selected and its property holds a non-empty
 * StiChartFiltersCollection. Otherwise it uses the no-filters text.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Localization;
using System.Reflection;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiChartFilterProperty : StiProperty
    {
        #region Methods
        private bool CheckValue()
        {
            // With several objects selected, the row always shows the no-filters caption.
            if (this.Objs.Length == 1)
            {
                // The property is looked up by name through reflection. The "as" cast turns a
                // value of another type into null, which counts as no filters.
                var prop = this.Objs[0].GetType().GetProperty(this.PropertyName);
                this.filters = prop.GetValue(this.Objs[0], null) as StiChartFiltersCollection;
                // The collection read here stays in the filters field.
                if (this.filters != null && this.filters.Count > 0) return true;
            }
            return false;
        }

        private void Initialize()
        {
            // For example, a chart with two filters shows the localized "Filters" text wrapped in
            // square brackets.
            string str = this.CheckValue() ? StiLocalization.Get("PropertyMain", "Filters") : StiLocalization.Get("FormBand", "NoFilters");
            
            this.textBox = new PropertyGridV2TextBox
            {
                Text = "[" + str + "]",
                IsReadOnly = true,
                Margin = new Thickness(3, 0, 2, 0)
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            
            var editorB = new PropertyGridV2Button();
            editorB.SetValue(Grid.ColumnProperty, 1);
            editorB.Click += this.OnEditorClick;

            // The row grid comes from the base class with a height of 26, and both controls are
            // added to it.
            var grid = this.CreateGrid(null, 26);
            grid.Children.Add(this.textBox);
            grid.Children.Add(editorB);            
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region Controls
        private PropertyGridV2TextBox textBox;
        #endregion

        #region Fields
        private StiChartFiltersCollection filters;
        #endregion

        /// <summary>
        /// Creates the property.
        /// </summary>
        /// <param name="propertyGrid">Current property grid.</param>
        /// <param name="objs">Components used by this property.</param>
        public StiChartFilterProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Filters")
        {
            // Initialize runs at once, so the caption reflects the filters present when the row is
            // created.
            this.Initialize();
        }
    }
}

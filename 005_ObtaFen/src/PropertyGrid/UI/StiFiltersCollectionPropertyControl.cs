/*
 * Shows a read-only summary of a filters collection and opens a modal band window on its Filters
 * tab to edit it. The summary says whether the single selected object has any filters and stays
 * blank when several objects are selected. It is built in the constructor and rebuilt only after
 * the window closes with a positive result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Events;
using ObtaFen.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using ObtaFen.Chart;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiFiltersCollectionPropertyControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiFiltersCollectionPropertyControl : UserControl
    {
        #region Fields
        StiPropertyState propertyState;
        StiPropertyDetails property;
        object[] objs;
        #endregion

        #region Methods
        /// <summary>
        /// With one object, shows a bracketed no-filters label for an empty collection and a
        /// parenthesized filters label otherwise.
        /// </summary>
        private void UpdateHeader()
        {
            if (objs.Length > 1)
            {
                this.textBox.Text = "";
                return;
            }

            var filters = (StiFiltersCollection)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            if (filters.Count == 0)
                this.textBox.Text = "[" + StiLocalization.Get("Chart", "NoFilters") + "]";
            else
                this.textBox.Text = $"({StiLocalization.Get("PropertyMain", "Filters")})";
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Chart-level settings are not components themselves, so the chart that owns them is
            // passed to the window instead.
            StiComponent component = objs[0] as StiComponent;
            if (component == null)
            {
                StiChartCommon commonValue = objs[0] as StiChartCommon;
                if (commonValue != null)
                    component = commonValue.Chart;
            }

            var window = new StiBandWindow(propertyState.Shell.designerControl, component, StiDataSelectionControl.StartTab.Filters)
            {
                Owner = propertyState.Shell.designerControl.Parameters.GetRootWindow()
            };

            window.Closed += Window_Closed;

            // ShowDialog blocks until the window closes, so Window_Closed runs before this handler
            // returns.
            window.ShowDialog();
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            var window = (StiBandWindow)sender;

            // The header is refreshed only when the window reports a positive result.
            if (window.WindowDialogResult)
                UpdateHeader();

            // Focus goes back to the designer whether or not the filters were accepted.
            this.propertyState.Shell.DesignerResetFocus();
        }
        #endregion

        #region Builder
        public StiFiltersCollectionPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            UpdateHeader();
            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
        #endregion
    }
}

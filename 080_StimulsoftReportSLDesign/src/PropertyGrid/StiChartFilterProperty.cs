/*
 * Shows a chart series' Filters collection as read-only bracketed text, and opens a collection
 * window to edit it. CheckValue reads the collection from the single selected object into filters
 * and returns true only when it holds at least one filter; that choice picks between the filters
 * caption and the no-filters caption. The button gives the window the filters and the first object
 * cast to StiSeries, and the caption is recomputed after the window closes with a positive result.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.SLDesign.Chart;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiChartFilterProperty : StiProperty
    {
        #region Fields
        private PropertyGridTextBox textBox;
        /// <summary>
        /// Set by CheckValue, which Initialize runs before the button exists. It is handed to the
        /// window, and with several objects selected it stays null.
        /// </summary>
        private StiChartFiltersCollection filters;
        #endregion

        #region Handlers
        private void ButtonOpenEditorClick(object sender, RoutedEventArgs e)
        {
            StiChartFiltersCollectionWindow window = new StiChartFiltersCollectionWindow(filters, (StiSeries)objs[0]);
            window.Closed += WindowClosed;
            window.Show();
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            if (!((StiWindow)sender).DialogResult) return;
            // Recomputing also reads filters from the object again, so the caption reflects what
            // the window left behind.
            string title = CheckValue() ? StiLocalization.Get("PropertyMain", "Filters") : StiLocalization.Get("FormBand", "NoFilters");
            this.textBox.Text = "[" + title + "]";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true only for a single selected object whose value is a
        /// StiChartFiltersCollection with Count above zero. Several objects, a null value or an
        /// empty collection all give false.
        /// </summary>
        private bool CheckValue()
        {
            if (objs.Length == 1)
            {
                Type type = objs[0].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);

                filters = pi.GetValue(objs[0], null) as StiChartFiltersCollection;
                if (filters != null && filters.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void Initialize()
        {
            Grid rootGrid = CreateGrid(22);

            this.textBox = new PropertyGridTextBox();
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.Margin = new System.Windows.Thickness(3, 0, 2, 0);
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.IsReadOnly = true;

            string title = CheckValue() ? StiLocalization.Get("PropertyMain", "Filters") : StiLocalization.Get("FormBand", "NoFilters");
            this.textBox.Text = "[" + title + "]";

            PropertyGridButton rbOpenEditor = new PropertyGridButton();
            rbOpenEditor.SetValue(Grid.ColumnProperty, 1);
            rbOpenEditor.Click += ButtonOpenEditorClick;


            rootGrid.Children.Add(this.textBox);
            rootGrid.Children.Add(rbOpenEditor);
        }
        #endregion

        public StiChartFilterProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Filters")
        {
            this.Initialize();
        }

    }
}

/*
 * Shows a read-only text box that reports whether the edited object has any filters, with a "..."
 * button that opens the band window on its Filters tab. The editor is built once, on the first
 * Loaded event. The same localized label is computed again after the dialog closes with a positive
 * result. The dialog therefore edits the filters directly, and this control only refreshes its
 * summary text.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Chart;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;


namespace ObtaFen.PropertyGrid
{
	[DesignTimeVisible(false)]
    public sealed class StiFilterProperty : StiProperty
    {
        #region Fields
        private StiTextBox textBox;
        #endregion

        #region Methods
        /// <summary>
        /// Reads the property named by PropertyName through reflection and returns true only when a
        /// single object is selected and its value is a non-empty StiFiltersCollection; with
        /// several objects selected it returns false, so the label shows the no-filters text.
        /// </summary>
        private bool CheckValue()
        {
            if (Objs.Length == 1)
            {
                PropertyInfo info = Objs[0].GetType().GetProperty(this.PropertyName);
                StiFiltersCollection filters = info.GetValue(Objs[0], null) as StiFiltersCollection;
                if (filters != null && filters.Count > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The button is attached as the text box's AdditionalData rather than added to the grid,
        /// and the text box goes into grid column 1, next to the label column built by CreateGrid.
        /// </summary>
        private void Initialize()
        {
            var grid = CreateGrid();

            var buttonEditor = new StiButton3 { Width = 20, Height = 20, Content = "..." };
            buttonEditor.Click += OnEditorClick;
            var text = CheckValue() ? 
                "[" + StiLocalization.Get("PropertyMain", "Filters") + "]" :
                "[" + StiLocalization.Get("FormBand", "NoFilters") + "]";
            this.textBox = new StiTextBox
            {
                AdditionalData = buttonEditor,
                VerticalAlignment = VerticalAlignment.Center,
                Text = text,
                IsReadOnly = true
            };
            textBox.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(this.textBox);
        }

        /// <summary>
        /// Only the first selected object is edited; chart elements that are not components are
        /// mapped to their owning chart so the band window can open. Marking the event handled
        /// keeps the click from bubbling to parent elements.
        /// </summary>
        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiComponent component = this.Objs[0] as StiComponent;
            if (component == null)
            {
                StiChartCommon common = this.Objs[0] as StiChartCommon;
                if (common != null)
                    component = common.Chart;
            }
            var form = new StiBandWindow(this.Shell.designerControl, component, StiDataSelectionControl.StartTab.Filters)
            {
                Owner = this.Shell.designerControl.Parameters.GetRootWindow()
            };
            // Closed is subscribed before the modal ShowDialog call so the refresh runs when the
            // dialog ends.
            form.Closed += new EventHandler(this.Window_Closed);
            form.ShowDialog();
        }

        /// <summary>
        /// The label is refreshed only when the dialog was confirmed; focus is returned to the
        /// designer in every case.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            var window = sender as StiBandWindow;
            if (window.WindowDialogResult)
            {
                var text = CheckValue() ?
                    "[" + StiLocalization.Get("PropertyMain", "Filters") + "]" :
                    "[" + StiLocalization.Get("FormBand", "NoFilters") + "]";
                textBox.Text = text;
            }

            DesignerResetFocus();
        }

        /// <summary>
        /// Unsubscribing first makes Initialize run once, even if the control is loaded again.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            this.Initialize();
        }
        #endregion

        public StiFilterProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Filters")
        {
            this.Loaded += this.This_Loaded;
        }
    }
}

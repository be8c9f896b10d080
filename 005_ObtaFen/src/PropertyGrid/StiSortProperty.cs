/*
 * Shows whether a component's "Sort" property holds any sort entries, as "[Sort]" or "[NoSort]"
 * text in a read-only box. The box has a "..." button that opens the band window on its Sort tab.
 * CheckValue reads the property by reflection as a string array, both when the control is built
 * and after the window closes with a positive result. The sort editing itself happens inside that
 * window; this control only refreshes its label afterwards.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiSortProperty : StiProperty
    {
        #region Fields
        private StiTextBox textBox;
        #endregion

        #region Methods
        /// <summary>
        /// Returns true only when exactly one object is selected and its property yields a non-null
        /// string[] with at least one element. For example, an array of two entries gives true. A
        /// null value, an empty array, a value that is not a string[], or several selected objects
        /// all give false.
        /// </summary>
        private bool CheckValue()
        {
            if (Objs.Length == 1)
            {
                PropertyInfo property = Objs[0].GetType().GetProperty(PropertyName);
                string[] values = property.GetValue(Objs[0], null) as string[];
                if (values != null && values.Length > 0)
                    return true;
            }
            return false;
        }

        private void Initialize()
        {
            // The text is computed before the box exists and is set through the initializer, so
            // CheckValue does not touch textBox here.
            string valueName = CheckValue() ? StiLocalization.Get("PropertyMain", "Sort") : StiLocalization.Get("FormBand", "NoSort");

            var button = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            button.Click += OnOpenEditorClick;

            textBox = new StiTextBox
            {
                AdditionalData = button,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true,
                Text = $"[{valueName}]"
            };
            textBox.SetValue(Grid.ColumnProperty, 1);

            var mainGrid = CreateGrid(null, 32);
            mainGrid.Children.Add(textBox);
        }

        private void OnOpenEditorClick(object sender, RoutedEventArgs e)
        {
            // A selected StiChartCommon is not itself a StiComponent, so its Chart is used
            // instead. For any other object, component stays null and is passed as null.
            StiComponent component = Objs[0] as StiComponent;
            if (component == null)
            {
                var chart = Objs[0] as ObtaFen.Chart.StiChartCommon;
                if (chart != null)
                    component = chart.Chart;
            }

            var window = new ObtaFen.Components.StiBandWindow(
                Shell.designerControl,
                component,
                ObtaFen.Components.StiDataSelectionControl.StartTab.Sort)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };

            // The handler is attached before ShowDialog, because ShowDialog blocks until the
            // window has closed.
            window.Closed += Window_Closed;
            window.ShowDialog();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            var window = (ObtaFen.Components.StiBandWindow)sender;
            // The label is re-read only when the window reports a positive result; otherwise it
            // keeps its old text. Focus is reset in both cases.
            if (window.WindowDialogResult)
            {
                string valueName = CheckValue() ? StiLocalization.Get("PropertyMain", "Sort") : StiLocalization.Get("FormBand", "NoSort");
                textBox.Text = $"[{valueName}]";
            }
            DesignerResetFocus();
        }
        #endregion

        public StiSortProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Sort")
        {
            // Unlike the string and text properties, this control builds its UI directly in the
            // constructor rather than waiting for Loaded.
            Initialize();
        }
    }
}

/*
 * Shows the master component of one selected object as a read-only, bracketed name, with a button
 * that opens the band editor on its master-component tab. When several objects are selected or no
 * component is assigned, the localized not-assigned text is shown instead. After the editor closes
 * with a positive result, the property is read again and the text refreshed. Focus is returned to
 * the designer either way.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using ObtaFen.Chart;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiMasterComponentProperty : StiProperty
    {
        #region Fields
        private StiTextBox textBox;
        #endregion

        #region Methods
        /// <summary>
        /// Returns true and sets title to the component's Name only when exactly one object is
        /// selected and its property holds a StiComponent. Otherwise title is left unchanged.
        /// </summary>
        private bool CheckValue(ref string title)
        {
            if (Objs.Length == 1)
            {
                PropertyInfo objProp = Objs[0].GetType().GetProperty(this.PropertyName);
                var value = objProp.GetValue(Objs[0], null) as StiComponent;
                if (value != null)
                {
                    title = value.Name;
                    return true;
                }
            }

            return false;
        }

        private void Initialize()
        {
            var grid = CreateGrid();
            string value = string.Empty;
            if (!CheckValue(ref value))
                value = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "NotAssigned");

            // The button is handed to the text box through AdditionalData instead of being added
            // to the grid itself.
            var editorEdit = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            editorEdit.Click += this.OnEditorClick;

            textBox = new StiTextBox 
            {
                AdditionalData = editorEdit,
                VerticalAlignment = global::System.Windows.VerticalAlignment.Center,
                IsReadOnly = true,
                Text = $"[{value}]"
            };
            textBox.SetValue(Grid.ColumnProperty, 1);
           
            grid.Children.Add(textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            // A selected object that is not a component but is a chart falls back to its Chart.
            // Otherwise component stays null when passed to the window.
            var component = Objs[0] as StiComponent;
            if (component == null)
            {
                var chart = Objs[0] as StiChartCommon;
                if (chart != null) 
                    component = chart.Chart;
            }

            var window = new StiBandWindow(Shell.designerControl, component, StiDataSelectionControl.StartTab.MasterComponent)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            window.Closed += this.Window_Closed;
            window.ShowDialog();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            var window = (StiBandWindow)sender;
            // Only a positive result re-reads the property. The focus reset below runs whatever
            // the result.
            if (window.WindowDialogResult)
            {
                string value = string.Empty;
                if (!this.CheckValue(ref value))
                    value = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "NotAssigned");
                this.textBox.Text = $"[{value}]";
            }
            this.DesignerResetFocus();
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            Initialize();
        }
        #endregion

        #region Ctor
        public StiMasterComponentProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "MasterComponent")
        {
            // Building the controls waits for the first Loaded event, and This_Loaded detaches
            // itself so it runs once.
            this.Loaded += this.This_Loaded;
        }
        #endregion
    }
}

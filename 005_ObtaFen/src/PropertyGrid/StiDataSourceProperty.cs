/*
 * Shows the selected object's DataSource value in a property-grid row as a read-only name in
 * square brackets, next to a "..." button that opens a modal data selection window on its data
 * source tab. The row is built on the first Loaded event only. OnEditorClick opens the window, and
 * after the window closes, Window_Closed calls CheckValue again so the displayed name matches the
 * value the window may have changed.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiDataSourceProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// Succeeds only for a single edited object whose PropertyName property, looked up by
        /// reflection, holds a StiDataSource; title then becomes that source's name. With two or
        /// more objects, or a value of another type, it returns false and leaves title as passed
        /// in.
        /// </summary>
        private bool CheckValue(ref string title)
        {
            if (this.Objs.Length == 1)
            {
                var pi = this.Objs[0].GetType().GetProperty(this.PropertyName);
                var dataSource = pi.GetValue(this.Objs[0], null) as StiDataSource;
                if (dataSource != null)
                {
                    title = dataSource.Name;
                    return true;
                }
            }
            return false;
        }

        private void Initialize()
        {
            var grid = CreateGrid(null, 32d);

            var btn = new StiButton3 {Width = 20, Height = 20, Content = "..."};
            btn.Click += this.OnEditorClick;

            var title = string.Empty;

            // Text falls back to "[" plus the localized NotAssigned string plus "]" whenever
            // CheckValue returns false, for example when several objects are selected.
            this.textBox = new StiTextBox
            {
                AdditionalData = btn,
                Icon = PropertyGridV2Helper.PrepareAddImage(StiControlsWpfImages.Dictionary.DataSource().ToImage()),
                Text = string.Format("[{0}]", this.CheckValue(ref title) ? title : StiLocalization.Get("Report", "NotAssigned")),
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true
            };
            textBox.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(this.textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            // Chart wrappers of type StiChartCommon hand their inner Chart to the window. Any
            // object that is neither type leaves component null.
            var component = this.Objs[0] as StiComponent;
            if (component == null)
            {
                var chart = this.Objs[0] as Chart.StiChartCommon;
                if (chart != null)
                    component = chart.Chart;
            }

            var window = new Components.StiBandWindow(Shell.designerControl, component, Components.StiDataSelectionControl.StartTab.DataSource)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            window.Closed += this.Window_Closed;
            window.ShowDialog();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            var window = (Components.StiBandWindow)sender;
            // A negative dialog result leaves the displayed name as it was; DesignerResetFocus
            // runs in both cases.
            if (window.WindowDialogResult)
            {
                var titile = string.Empty;
                if (!CheckValue(ref titile))
                    titile = StiLocalization.Get("Report", "NotAssigned");
                this.textBox.Text = "[" + titile + "]";
            }

            DesignerResetFocus();
        }
        #endregion

        #region Handlers                         
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching the handler before Initialize keeps a later Loaded event from building a
            // second grid row.
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }
        #endregion

        #region Fields
        private StiTextBox textBox;
        #endregion

        #region Constructors
        public StiDataSourceProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "DataSource")
        {
            this.Loaded += this.This_Loaded;
        }
        #endregion
    }
}

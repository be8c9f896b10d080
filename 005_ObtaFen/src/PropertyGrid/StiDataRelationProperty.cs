/*
 * Shows the selected object's DataRelation value in a property-grid row as a read-only, bracketed
 * name, with a "..." button that opens a modal data selection window on its data relation tab. The
 * constructor waits for the first Loaded event before building the row. OnEditorClick opens the
 * window, and Window_Closed reads the value again through CheckValue to refresh the text box.
 */
using System;
using System.ComponentModel;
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
    public sealed class StiDataRelationProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// Returns true and the relation's name only when exactly one object is being edited and
        /// its property named PropertyName, read by reflection, holds a StiDataRelation. With
        /// several objects or any other value, title is left unchanged and false is returned.
        /// </summary>
        private bool CheckValue(ref string title)
        {
            if (this.Objs.Length == 1)
            {
                var pi = this.Objs[0].GetType().GetProperty(this.PropertyName);
                var dataSource = pi.GetValue(this.Objs[0], null) as StiDataRelation;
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

            // The button is attached to the text box as AdditionalData. When CheckValue fails, the
            // box shows the localized NotAssigned text in brackets instead of a name.
            this.textBox = new StiTextBox
            {
                AdditionalData = btn,
                Icon = PropertyGridV2Helper.PrepareAddImage(StiControlsWpfImages.Dictionary.DataRelation().ToImage()),
                VerticalAlignment = VerticalAlignment.Center,
                Text = string.Format("[{0}]", this.CheckValue(ref title) ? title : StiLocalization.Get("Report", "NotAssigned")),
                IsReadOnly = true
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(this.textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            // When Objs[0] is not a StiComponent but is a StiChartCommon, its Chart is passed to
            // the window instead. Any other object leaves component null.
            var component = this.Objs[0] as StiComponent;
            if (component == null)
            {
                var chart = this.Objs[0] as Chart.StiChartCommon;
                if (chart != null)
                    component = chart.Chart;
            }

            var window = new Components.StiBandWindow(Shell.designerControl, component, Components.StiDataSelectionControl.StartTab.DataRelation)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            window.Closed += this.Window_Closed;
            window.ShowDialog();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            var window = (Components.StiBandWindow)sender;
            // The text is refreshed only when the window reports a positive result; focus is reset
            // whether or not it does.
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
            // Unsubscribing first makes Initialize run only once, even if the control raises
            // Loaded again later.
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }
        #endregion

        #region Fields
        private StiTextBox textBox;
        #endregion

        #region Constructors
        public StiDataRelationProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "DataRelation")
        {
            this.Loaded += this.This_Loaded;
        }
        #endregion
    }
}

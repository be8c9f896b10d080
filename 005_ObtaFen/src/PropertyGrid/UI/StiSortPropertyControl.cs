/*
 * Shows a sort summary for the selected object and opens the band data window on its Sort tab to
 * edit it. UpdateHeader reads a string array from the property of a single object. It shows a "no
 * sort" text when the array is empty or absent, a sort label otherwise, and nothing for several
 * objects. The button resolves the component to edit: the object itself, or the chart of a
 * chart-common object. It opens the window modally and refreshes the header only when the window
 * reports acceptance.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Chart;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Controls;
using Label = Stimulsoft.Controls.Wpf.ControlsV3.StiLabel;

namespace ObtaFen.PropertyGrid.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiSortPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        #endregion

        #region Methods
        private void UpdateHeader()
        {
            // With several objects selected, the box stays blank rather than summarizing any one
            // of them.
            if (this.objs.Length > 1)
            {
                this.textBox.Text = string.Empty;
                return;
            }

            // The as cast means a value that is not a string array counts as null and shows "no
            // sort".
            var sortableCollection = this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]) as string[];

            if (sortableCollection == null || sortableCollection.Length == 0)
                this.textBox.Text = $"[{StiLocalization.Get("FormBand", "NoSort")}]";
            else
                this.textBox.Text = $"({StiLocalization.Get("PropertyMain", "Sort")})";
        }
        #endregion

        #region Handlers.Events
        private void ButtonOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            // If the object is neither a component nor a chart-common object, comp stays null and
            // is passed to the window as it is.
            StiComponent comp = this.objs[0] as StiComponent;
            if (comp == null)
            {
                var chartCommon = this.objs[0] as StiChartCommon;
                if (chartCommon != null)
                    comp = chartCommon.Chart;
            }

            var window = new StiBandWindow(propertyState.Shell.designerControl, comp, StiDataSelectionControl.StartTab.Sort)
            {
                Owner = propertyState.Shell.designerControl.Parameters.GetRootWindow()
            };
            // Subscribed before ShowDialog, which blocks until the window closes.
            window.Closed += new EventHandler(Window_Closed);
            window.ShowDialog();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            StiBandWindow window = (StiBandWindow)sender;

            if (window.WindowDialogResult)
            {
                UpdateHeader();
            }
            // Focus returns to the designer whether the window was accepted or not.
            propertyState.Shell.DesignerResetFocus();
        }
        #endregion

        #region Constructors
        public StiSortPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            UpdateHeader();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, this.propertyState.Shell);
        }
        #endregion
    }
}

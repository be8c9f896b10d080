/*
 * Builds a property-grid row that shows which business object the selected object refers to and
 * lets the user change it through a dialog. The constructor only subscribes to Loaded, and the
 * first Loaded builds a read-only text box with a "..." button inside a grid. The button opens a
 * modal data-selection window for the selected component. When that window closes with a positive
 * result, the caption is read again by reflection and refreshed.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Chart;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Styles;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiBusinessObjectProperty : StiProperty
    {
        #region Fields
        private StiTextBox textBox;
        #endregion

        #region Methods
        /// <summary>
        /// Works only when exactly one object is selected; for example, two selected objects give
        /// false. Reads PropertyName by reflection and returns true with the business object's Name
        /// in title; otherwise title is left unchanged.
        /// </summary>
        private bool CheckValue(ref string title)
        {
            if (Objs.Length == 1)
            {
                var prop = Objs[0].GetType().GetProperty(this.PropertyName);
                var valueObj = prop.GetValue(Objs[0], null) as StiBusinessObject;

                if (valueObj != null)
                {
                    title = valueObj.Name;
                    return true;
                }
            }
            return false;
        }

        private void Initialize()
        {
            string title = string.Empty;

            var button = new StiButton3
            {
                Content = "...",
                Width = 20,
                Height = 20
            };
            button.Click += OnEditorClick;

            // With no assigned object, the caption falls back to the localized NotAssigned text,
            // and both cases are wrapped in brackets.
            textBox = new StiTextBox
            {
                AdditionalData = button,
                Margin = new Thickness(0, 3, 0, 3),
                IsReadOnly = true,
                Text = $"[{(CheckValue(ref title) ? title : StiLocalization.Get("Report", "NotAssigned"))}]",
                Icon = PropertyGridV2Helper.PrepareAddImage(StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.BusinessObject()))
            };
            // Places the text box in the second column of the grid created below.
            textBox.SetValue(Grid.ColumnProperty, 1);

            var grid = this.CreateGrid(null, 32);
            grid.Children.Add(textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            // Only the first selected object is used. A StiChartCommon contributes its Chart; any
            // other object leaves component null.
            var component = Objs[0] as StiComponent;
            if (component == null)
            {
                var chartCommon = Objs[0] as StiChartCommon;
                if (chartCommon != null) component = chartCommon.Chart;
            }

            var dictWindow = new StiBandWindow(Shell.designerControl, component, StiDataSelectionControl.StartTab.DataSource)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            // Subscribed before the blocking ShowDialog call, so the caption refresh runs when the
            // dialog closes.
            dictWindow.Closed += Window_Closed;
            dictWindow.ShowDialog();

            DesignerResetFocus();
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            var window = sender as StiBandWindow;
            // A cancelled dialog leaves the caption as it was.
            if (window.WindowDialogResult)
            {
                string title = string.Empty;
                if (!CheckValue(ref title))
                    title = StiLocalization.Get("Report", "NotAssigned");

                textBox.Text = "[" + title + "]";
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means a later Loaded does not build a second editor.
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        public StiBusinessObjectProperty(IStiPropertyGrid propertyGrid, object[] objs) : base(propertyGrid, objs, "BusinessObject")
        {
            this.Loaded += This_Loaded;
        }
    }
}

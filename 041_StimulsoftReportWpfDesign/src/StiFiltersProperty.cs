/*
 * Shows a component's filters as a caption and opens the filter editor from a "..." button. The
 * caption reads a localized "no filters" text in brackets when there are none, or the localized
 * word Filters in parentheses otherwise. It is recomputed when Value changes and again after the
 * editor closes. Cross-tabs open the cross-tab designer on its Filters tab; other components open
 * the band window on its filters tab. A first object that is not a component is treated as a
 * chart's common settings and replaced by that chart.
 */
using System.Collections.Generic;
using System.Windows;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.WpfDesign.Chart;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiFiltersProperty : StiProperty
    {
        #region Properties
        public StiButton3 Button { get; set; }

        public string Text
        {
            get
            {
                return (string)GetValue(StiFiltersProperty.TextProperty);
            }
            set
            {
                SetValue(StiFiltersProperty.TextProperty, value);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// This property has no change callback, so editing Text never changes the filters.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
            typeof(string), typeof(StiFiltersProperty), new FrameworkPropertyMetadata(@"",
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        #endregion

        #region Methods
        protected override void OnValueChanged()
        {
            this.UpdateText();
        }

        private void UpdateText()
        {
            // A value that is not a StiFiltersCollection is shown the same as an empty one.
            var filters = this.Value as StiFiltersCollection;
            if (filters == null || filters.Count == 0)
            {
                this.Text = "[" + Base.Localization.StiLocalization.Get("FormBand", "NoFilters") + "]";
            }
            else
            {
                this.Text = "(" + Base.Localization.StiLocalization.Get("PropertyMain", "Filters") + ")";
            }
        }
        #endregion
        
        public StiFiltersProperty(object[] values, List<System.ComponentModel.PropertyDescriptor> properties) : base(values, properties)
        {
            // The component is resolved once, here, and captured by the click handler.
            var component = values[0] as StiComponent;
            if (component == null)
            {
                var commonChart = values[0] as StiChartCommon;
                component = commonChart.Chart;
            }
            this.Button = new StiButton3();
            this.Button.Click += (a, b) =>
            {
                // An undo point is saved only when both the report and its designer exist, before
                // the dialog opens.
                if (component?.Report != null && component?.Report.Designer != null)
                {
                    component.Report.Designer.UndoRedoSave($"{Base.Localization.StiLocalization.Get("PropertyMain", "DataRelation")}", true);
                }

                if (component is StiCrossTab)
                {
                    // The cross-tab window is owned by the window that holds the designer control.
                    var designer = component.Report.Designer.DesignerControl as StiWpfDesignerControl;
                    var designerWindow = new StiWpfCrossTabDesignerWindow(designer, component as StiCrossTab, StiWpfCrossTabDesignerWindow.StartTab.Filters);
                    designerWindow.Owner = StiWindowHelper.FindWindow(designer);
                    designerWindow.ShowDialog();
                }
                else
                {
                    var window = new StiBandWindow(component, StiDataSelectionControl.StartTab.Filters);
                    // The band window is owned by the window that holds this button.
                    window.Owner = StiWindowHelper.FindWindow(this.Button);
                    window.ShowDialog();
                }

                // Both dialogs are modal, so the caption is refreshed only after the user closes
                // them.
                this.UpdateText();
            };

            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.IsTabStop = false;
            this.Button.Content = "...";

            UpdateText();
        }
    }
}

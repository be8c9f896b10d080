/*
 * Edits which component acts as the master of another component, showing the master's name as both
 * caption and tooltip. The constructor finds the component being edited from the first selected
 * object. When that object is not a component, it takes the chart from a StiChartCommon instead. A
 * "..." click records an undo step when the report has a designer, opens a band window on its
 * master-component tab, and recomputes the caption after the window closes whatever the dialog
 * returned.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.WpfDesign.Chart;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiMasterComponentProperty : StiProperty
    {
        #region Properties
        /// <summary>
        /// Kept null rather than empty when there is no name to show.
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return GetValue(StiMasterComponentProperty.ToolTipTextProperty) as string;
            }
            set
            {
                SetValue(StiMasterComponentProperty.ToolTipTextProperty, value);
            }
        }
        public string Text
        {
            get
            {
                return (string)GetValue(StiMasterComponentProperty.TextProperty);
            }
            set
            {
                SetValue(StiMasterComponentProperty.TextProperty, value);
            }
        }
        public StiButton3 Button { get; set; }
        #endregion

        #region Overridened Methods
        protected override void OnValueChanged()
        {
            UpdateText();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Value is treated as the master StiComponent. If it is null, the caption is the localized
        /// "NotAssigned" label and there is no tooltip. Otherwise the caption is the master's Name,
        /// and the tooltip repeats it only when the name is not empty. Example: a master named
        /// "DataBand1" gives that text as both caption and tooltip, while an empty name gives an
        /// empty caption and a null tooltip.
        /// </summary>
        private void UpdateText()
        {
            if (this.Value == null)
            {
                this.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
                this.ToolTipText = null;
            }

            else
            {
                this.Text = ((StiComponent)this.Value).Name;
                if (Text.Length == 0)
                    this.ToolTipText = null;
                else
                    this.ToolTipText = this.Text;
            }
        }
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiMasterComponentProperty), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty ToolTipTextProperty =
            DependencyProperty.Register("ToolTipText", typeof(string), typeof(StiMasterComponentProperty), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        #endregion

        public StiMasterComponentProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // A selection that is not a component is expected to be a StiChartCommon. Its Chart
            // then becomes the component passed to the band window.
            var component = values[0] as StiComponent;
            if(component == null)
            {
                var chartCommon = values[0] as StiChartCommon;
                component = chartCommon.Chart;
            }

            this.Button = new StiButton3();
            this.Button.Click += (a, b) =>
            {
                // The band window opens directly on its master-component tab.
                var window = new StiBandWindow(component, StiDataSelectionControl.StartTab.MasterComponent);

                // The undo save is skipped when the component has no report or the report has no
                // designer.
                var report = component == null ? null : component.Report;
                if (report != null && report.Designer != null)
                {
                    component.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Filters"), true);
                }
                

                window.Owner = StiWindowHelper.FindWindow(this.Button);
                window.ShowDialog();
                // Runs after the dialog closes, whatever it returned.
                UpdateText();
            };
            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.IsTabStop = false;
            this.Button.Content = "...";


            // Sets the first caption and tooltip from the starting Value.
            UpdateText();
        }
    }
}

/*
 * Shows a component's data source as its alias and opens a modal editor to change it. The
 * constructor finds the edited component from the selected object, falling back to the chart
 * behind a chart settings object, and builds a "..." button. A click saves an undo step when a
 * designer is reachable. It then opens the cross-tab designer for cross-tabs, or the band window
 * on its data-source tab for other components, and refreshes the text. The shown source can be
 * either a data source or a business object.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Report.WpfDesign.Chart;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiDataSourceProperty : StiProperty
    {
        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            "ToolTipText",
            typeof(string),
            typeof(StiDataSourceProperty),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(StiDataSourceProperty),
            new FrameworkPropertyMetadata(""));

        public string ToolTipText
        {
            get
            {
                return GetValue(ToolTipTextProperty) as string;
            }
            set
            {
                SetValue(ToolTipTextProperty, value);
            }
        }
        
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public StiButton3 Button
        {
            get;
            set;
        }

        protected override void OnValueChanged()
        {
            UpdateText();
        }
        
        /// <summary>
        /// A null Value shows the bracketed localized not-assigned marker. Otherwise the alias
        /// comes from whichever of the two source kinds the first descriptor returns.
        /// </summary>
        void UpdateText()
        {
            if (this.Value == null)
            {
                this.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
                this.ToolTipText = null;
            }
            else
            {
                var value = properties[0].GetValue(values[0]);
                if (value is StiDataSource)
                {
                    this.Text = ((StiDataSource)value).Alias;
                }
                else if (value is StiBusinessObject)
                {
                    this.Text = ((StiBusinessObject)value).Alias;
                }

                // For any other object type Text keeps its previous content. The tooltip mirrors
                // Text only when Text is non-empty.
                if (this.Text.Length == 0)
                    this.ToolTipText = null;
                else 
                    this.ToolTipText = this.Text;
            }
        }

        public StiDataSourceProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            #region Get Component
            var component = values[0] as StiComponent;
            if (component == null)
            {
                // Chart settings are not components, so the chart they belong to is used both for
                // the undo step and for choosing the window.
                var chart2 = values[0] as StiChartCommon;
                component = chart2.Chart;
            }
            #endregion

            #region Create Button
            this.Button = new StiButton3();
            this.Button.Click += (a, b) =>
            {
                if ((component != null) && (component.Report != null) && (component.Report.Designer != null))
                {
                    component.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "DataSource"), true);
                }

                if (component is StiCrossTab crossTab)
                {
                    var designer = component.Report.Designer.DesignerControl as StiWpfDesignerControl;
                    // No start tab is passed here, unlike the band window below, which opens on
                    // its data-source tab.
                    var windowDataSelection = new StiWpfCrossTabDesignerWindow(designer, crossTab);
                    windowDataSelection.Owner = StiWindowHelper.FindWindow(designer);
                    windowDataSelection.ShowDialog();
                }
                else
                {
                    var windowDataSelection = new StiBandWindow(component, StiDataSelectionControl.StartTab.DataSource);
                    windowDataSelection.Owner = StiWindowHelper.FindWindow(this.Button);
                    windowDataSelection.ShowDialog();
                }

                // Runs after the modal dialog closes, so a newly chosen source shows at once.
                UpdateText();                

            };
            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.IsTabStop = false;
            this.Button.Content = "...";
            #endregion

            // Fills Text and the tooltip from the initial value.
            UpdateText();
        }
    }
}

/*
 * Shows a component's data relation as its alias and opens a modal editor to change it. The
 * constructor finds the edited component: either the selected object itself or, for chart
 * settings, the chart they belong to. It wires a small "..." button to that component. A click
 * saves an undo step and opens an editor on its data-relation tab: the cross-tab designer for
 * cross-tabs, the band window for other components. The text is refreshed after the dialog closes.
 * UpdateText also runs on construction and from OnValueChanged.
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
    public class StiDataRelationProperty : StiProperty
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(StiDataRelationProperty),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            "ToolTipText",
            typeof(string),
            typeof(StiDataRelationProperty),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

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
        /// A null Value shows the localized not-assigned marker in brackets, with no tooltip.
        /// Otherwise the text is the alias of the relation read through the first descriptor. The
        /// tooltip repeats the alias only when it is non-empty, so no blank tooltip appears.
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
                this.Text = ((StiDataRelation)properties[0].GetValue(values[0])).Alias;
                if (this.Text.Length == 0)
                    this.ToolTipText = null;
                else
                    this.ToolTipText = this.Text;
            }
        }

        public StiDataRelationProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            #region Get Report
            // Chart settings objects fail the component cast, so the component is taken from their
            // Chart.
            var chart = values[0] as StiComponent;
            if (chart == null)
            {
                var chart2 = values[0] as StiChartCommon;
                chart = chart2.Chart as StiComponent;
            }
            #endregion

            #region Create Button
            Button = new StiButton3();
            Button.Click += (a, b) =>
            {
                // The undo step is saved only when a report and its designer are reachable. It is
                // saved before the window opens, so it holds the state from before the edit.
                if ((chart != null) && (chart.Report != null) && (chart.Report.Designer != null))
                {
                    chart.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "DataRelation"), true);
                }

                if (chart is StiCrossTab crossTab)
                {
                    // Cross-tabs get their own designer window, owned by the designer control's
                    // window. Other components use the band window, owned by the button's window.
                    var designer = chart.Report.Designer.DesignerControl as StiWpfDesignerControl;
                    var windowDataSelection = new StiWpfCrossTabDesignerWindow(designer, crossTab, StiWpfCrossTabDesignerWindow.StartTab.DataRelation);
                    windowDataSelection.Owner = StiWindowHelper.FindWindow(designer);
                    windowDataSelection.ShowDialog();
                }
                else
                {
                    var windowDataSelection = new StiBandWindow((StiComponent)chart, StiDataSelectionControl.StartTab.DataRelation);
                    windowDataSelection.Owner = StiWindowHelper.FindWindow(this.Button);
                    windowDataSelection.ShowDialog();
                }

                // ShowDialog blocks until the window closes, so the text is read again here to
                // show any relation picked in it.
                UpdateText();
            };
            Button.Width = 20;
            Button.Height = 20;
            Button.IsTabStop = false;
            Button.Content = "...";
            #endregion

            UpdateText();
        }
    }
}

/*
 * Shows the drill-down page of a chart series interaction as text and opens a modal picker to
 * change it. Text is the string form of Value, or empty when Value is null. The tooltip repeats
 * Text only when it is non-empty. The "..." button opens a page window for the interaction and,
 * when the dialog is confirmed, stores the chosen page into Value.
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
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.WpfDesign.Chart.Editor;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiDrilldownPageProperty : StiProperty
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(StiDrilldownPageProperty),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        
        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            "ToolTipText",
            typeof(string),
            typeof(StiDrilldownPageProperty),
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

        /// <summary>
        /// Override of the base hook that recomputes Text and the tooltip from Value. A null Value
        /// gives empty text and no tooltip.
        /// </summary>
        protected override void OnValueChanged()
        {
            Text = Value == null ? string.Empty : Value.ToString();
            if (this.Text.Length == 0)
            {
                this.ToolTipText = null;
            }
            else 
            {
                this.ToolTipText = this.Text;
            }
        }

        public StiDrilldownPageProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            #region Create Button
            this.Button = new StiButton3();
            this.Button.Click += (a, b) =>
            {
                // The selected object is passed on as StiSeriesInteraction. An object of any other
                // type arrives at the window as null.
                var interaction = values[0] as StiSeriesInteraction;                
                var editor = new StiCloudDrilldownPageWindow(interaction);
                editor.Owner = StiWindowHelper.FindWindow(this.Button);
                // ShowDialog returns a nullable bool. A null result counts as cancel, and only a
                // confirmed dialog changes Value.
                if (editor.ShowDialog().GetValueOrDefault())
                {
                    Value = editor.Page;
                    // The tooltip is computed again from Text after the assignment, following the
                    // same rule as OnValueChanged.
                    if (Text.Length == 0)
                    {
                        this.ToolTipText = null;
                    }
                    else
                    {
                        this.ToolTipText = this.Text;
                    }
                }
            };
            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.Content = "...";
            #endregion

            // The tooltip is set only for non-empty text; otherwise it keeps its null default.
            Text = Value == null ? string.Empty : Value.ToString();
            if (this.Text.Length > 0)
            {
                this.ToolTipText = this.Text;
            }
        }
    }
}

#region Using directives
#if UNSUPPORT_DESIGNTIME_ATTRIBUTES
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
#elif CROSSPLATFORM
#elif STIDRAWING
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
#else
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dialogs;
using ButtonControll = System.Windows.Controls.Button;
using Application = System.Windows.Application;
#endif
#endregion Using directives

namespace Stimulsoft.Report.WpfDesign
{
    public class StiSimpleTextProperty : StiProperty
    {
        #region Properties
        private bool Locked;
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(StiSimpleTextProperty), new FrameworkPropertyMetadata(string.Empty,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender |
            FrameworkPropertyMetadataOptions.AffectsMeasure,
            OnPropertyChanged));

        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            "ToolTipText", typeof(string), typeof(StiSimpleTextProperty), new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        #endregion

        #region Properties.Events
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var currProp = d as StiSimpleTextProperty;
            if (!currProp.Locked) currProp.Value = currProp.Text;
        }
        #endregion

        #region Methods
        protected override void OnValueChanged()
        {
            this.Text = this.Value.ToString();
            if (this.Text.Length == 0)
            {
                this.ToolTipText = null;
            }
            else
            {
                this.ToolTipText = this.Text;
            }
        }
        #endregion

        #region Properties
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

        public StiButton3 Button { get; set; }
        #endregion

        public StiSimpleTextProperty(object[] values, List<PropertyDescriptor> properties) : base(values, properties)
        {
            var report = values[0] as StiReport;
            if (report == null && values[0] is StiComponent)
            {
                report = (values[0] as StiComponent).Report;
            }

            this.Locked = true;
            this.Button = new StiButton3();
            this.Button.Click += (s, e) =>
            {
                var code = this.Value == null ? string.Empty : this.Value.ToString();
                StiWpfTextEditor.EditText(report, ref code, StiCodeEditorMode.EditorText, null, true, null);
                this.Value = code;
                if (this.Text.Length == 0)
                {
                    this.ToolTipText = null;
                }
                else
                {
                    this.ToolTipText = this.Text;
                }
            };
            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.Content = "...";
            this.Button.IsTabStop = false;
            this.Button.Focusable = false;

            if (this.Value == null)
            {
                this.Text = string.Empty;
            }
            else
            {
                this.Text = this.Value.ToString();
                if (this.Text.Length > 0)
                {
                    this.ToolTipText = this.Text;
                }
            }

            this.Locked = false;
        }
    }
}

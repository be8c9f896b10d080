/*
 * Edits a report event's script as text: Text is a two-way dependency property whose change
 * callback copies it into the StiEvent's Script, and a "..." button opens the code editor on that
 * script. Locked is true only while the constructor runs, so the initial Text load does not write
 * back into the event. OnValueChanged rebuilds Text from Value and keeps the tooltip equal to the
 * text, or null when the text is empty.
 */
using System.Collections.Generic;
using System.Windows;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiEventProperty : StiProperty
    {
        #region Properties
        public StiButton3 Button { get; set; }

        public string ToolTipText
        {
            get
            {
                return (string)GetValue(StiEventProperty.ToolTipTextProperty);
            }
            set
            {
                SetValue(StiEventProperty.ToolTipTextProperty, value);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// True only during construction; while set, changes to Text are not copied into the event.
        /// </summary>
        private bool Locked;
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
            typeof(string), typeof(StiEventProperty), new FrameworkPropertyMetadata(@"",
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure,
                StiEventProperty.OnPropertyChanged));
        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register("ToolTipText",
            typeof(string), typeof(StiEventProperty), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        #endregion

        #region Methods
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var eventProperty = sender as StiEventProperty;

            // The script is written back only when a value exists; Value is cast to StiEvent.
            if (!eventProperty.Locked && eventProperty.Value != null)
            {
                (eventProperty.Value as StiEvent).Script = eventProperty.Text;
            }
        }

        protected override void OnValueChanged()
        {
            // Locked is false here, so if this changes Text the callback also writes the new text
            // back into the event's Script.
            this.Text = this.Value.ToString();

            // An empty script clears the tooltip rather than showing an empty one.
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
        
        public string Text
        {
            get
            {
                return (string)GetValue(StiEventProperty.TextProperty);
            }
            set
            {
                SetValue(StiEventProperty.TextProperty, value);
            }
        }

        public StiEventProperty(object[] values, List<System.ComponentModel.PropertyDescriptor> properties) : base(values, properties)
        {
            this.Locked = true;

            this.Button = new StiButton3();
            this.Button.Click += (a, b) =>
            {
                var comp = this.values[0] as Report.Components.StiComponent;
                // Component events take the report from their component; when the edited object is
                // the report itself, that report is used.
                var report = comp?.Report;
                if (this.values[0] is StiReport)
                    report = this.values[0] as StiReport;

                if (this.Value != null)
                {
                    var script = (this.Value as StiEvent).Script;
                    // The editor works on a copy; the event and Text are updated only when the
                    // edit is accepted.
                    bool res = StiWpfTextEditor.EditText(report, ref script, StiCodeEditorMode.EditorCode, null, true);
                    if (res)
                    {
                        (this.Value as StiEvent).Script = script;
                        // Setting Text also passes through OnPropertyChanged, which writes the
                        // same script into the event again.
                        this.Text = script;
                        if (script.Length == 0) this.ToolTipText = null; else this.ToolTipText = script;
                    }
                }
            };
            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.Content = "...";
            this.Button.IsTabStop = false;
            this.Button.Focusable = false;

            // Initial text is loaded while Locked is still true, so this assignment does not touch
            // the event.
            if (this.Value == null)
                this.Text = string.Empty;
            else
                this.Text = (this.Value as StiEvent).Script;

            this.Locked = false;
        }
    }
}

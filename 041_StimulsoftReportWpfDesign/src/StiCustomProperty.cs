/*
 * Property-grid entry driven by a custom editor object. The text shows the editor's string for the
 * value, and a "..." button asks the editor to open its own UI. The tooltip repeats the text
 * unless the text is empty. When the value changes, the text becomes Value.ToString(), so Value
 * must be non-null at that point.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;


namespace Stimulsoft.Report.WpfDesign
{
    public class StiCustomProperty : StiProperty
    {
		#region DependencyProperty
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(StiCustomProperty), 
            new FrameworkPropertyMetadata((string)""));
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
        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            "ToolTipText", 
            typeof(string), 
            typeof(StiCustomProperty));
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
		#endregion

        #region Properties
        public StiButton3 Button { get; set; }
        #endregion

        /// <summary>
        /// Supplied by the caller; this entry only calls InvokeEditor and GetComponentString on it.
        /// </summary>
        private StiWpfCustomEditor editor;

        protected override void OnValueChanged()
        {
            // Here Text comes from Value.ToString(), while the constructor uses the editor's
            // GetComponentString, so the two can show different strings for the same value.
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
		
		public StiCustomProperty(object[] values, List<PropertyDescriptor> properties, StiWpfCustomEditor editor)
			: base(values, properties)
		{
            this.editor = editor;

            this.Button = new StiButton3 { Width = 20, Height = 20, Content = "...", IsTabStop = false, Focusable = false };
            this.Button.Click += (a, b) => 
            {
                // The tooltip is synced from Text after the editor returns. Text itself changes
                // only if OnValueChanged ran during the editor call.
                this.editor.InvokeEditor();
                if (this.Text.Length == 0)
                {
                    this.ToolTipText = null;
                }
                else
                {
                    this.ToolTipText = this.Text;
                }
            };

            // A null value starts with empty text, and then no tooltip is set.
            if (this.Value == null)
                this.Text = "";
            else
                this.Text = this.editor.GetComponentString();
            
            // ToolTipText stays unset for empty text, matching the rule in OnValueChanged.
            if (this.Text.Length > 0)
            {
                this.ToolTipText = this.Text;
            }
		}
    }
}

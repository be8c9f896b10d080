/*
 * Property-grid editor for a component's conditions. The text shows a localized no-conditions
 * placeholder in brackets when the collection is empty, and a generic conditions label in
 * parentheses otherwise. A "..." button opens the conditions editor window on the first edited
 * object, which must be a component implementing IStiConditions. The editor works on that
 * component's own Conditions collection. When the dialog returns true, Value is set from the
 * component's conditions and the text is refreshed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.WpfDesign
{
    public class StiConditionsProperty : StiProperty
    {
		#region DependencyProperty
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(StiConditionsProperty), 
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
		#endregion

        #region Properties
        public StiButton3 Button { get; set; }
        #endregion

        protected override void OnValueChanged()
        {
            UpdateText();
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            // Only the first selected object is edited, even when several are selected.
            var component = this.values[0] as StiComponent;

            var componentConditions = ((IStiConditions)component).Conditions;

            var window = new Design.StiConditionsEditorWindow(component.Report, componentConditions, component);
            window.Owner = StiWindowHelper.FindWindow(sender as DependencyObject);
            // A null dialog result counts as cancel and leaves Value untouched.
            bool res = window.ShowDialog() ?? false;

            if (res)
            {
                this.Value = ((IStiConditions)component).Conditions;
                // The text is refreshed explicitly as well as through OnValueChanged, so it is
                // current after a confirmed edit.
                this.UpdateText();
            }
        }

        private void UpdateText()
        {
            var collection = this.Value as StiConditionsCollection;

            // A null Value, or a value of another type, falls through to the generic label; only
            // an empty collection gets the placeholder.
            if (collection != null && collection.Count == 0)
                Text = "[" + StiLocalization.Get("FormConditions", "NoConditions") + "]";
            else
                Text = "(" + StiLocalization.Get("PropertyMain", "Conditions") + ")";
        }
		
		public StiConditionsProperty(object[] values, List<PropertyDescriptor> properties)
			: base(values, properties)
		{
            this.Button = new StiButton3 { Width = 20, Height = 20, IsTabStop = false, Focusable = false, Content = "..." };
			Button.Click += new RoutedEventHandler(ButtonClick);
			this.UpdateText();
		}
    }
}

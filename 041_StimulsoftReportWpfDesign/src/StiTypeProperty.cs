/*
 * Edits a property whose value is a Type through a combo box of type wrappers, and keeps a display
 * string in Text. The constructor selects the wrapper that matches the current Value, adding a new
 * wrapper when the list has none. The selection handler writes the chosen wrapper's Type back to
 * Value.
 */
using Stimulsoft.Base;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiTypeProperty : StiProperty
    {
        #region Properties
        public string Text
        {
            get
            {
                return (string)this.GetValue(TextProperty);
            }
            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        public Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridComboBoxV1 ComboBox { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Formats the current Value as a type name; a Value that is not a Type is passed as null.
        /// Here it is called only from the constructor.
        /// </summary>
        private void UpdateText()
        {
            this.Text = StiTypeConverter.ToString(this.Value as Type);
        }
        #endregion

        public StiTypeProperty(object[] values, System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor> properties)
            : base(values, properties)
        {
            var items = Base.StiTypeWrapper.GetTypeWrappers();
            var type = this.Value as Type;
            Base.StiTypeWrapper value = null;
            // The loop has no break, so when several wrappers share the type, the last one is
            // selected.
            foreach (var item in items)
            {
                if (item.Type == type) value = item;
            }

            // A separate list, so the extra wrapper added below does not change the collection
            // returned by GetTypeWrappers.
            System.Collections.Generic.List<Base.StiTypeWrapper> list = new System.Collections.Generic.List<Base.StiTypeWrapper>(items);

            // A type that is not in the standard set gets its own wrapper, so the combo box can
            // still show the current value. This includes a null type when Value is not a Type.
            if (value == null)
            {
                var tw = new Base.StiTypeWrapper(type);
                list.Add(tw);
                value = tw;
            }

            this.ComboBox = new Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridComboBoxV1();
            this.ComboBox.ItemsSource = list;
            // Set before the SelectionChanged handler is attached, so this initial selection does
            // not write to Value.
            this.ComboBox.SelectedValue = value;
            this.ComboBox.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.ComboBox.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            this.ComboBox.Tag = this;

            #region Events
            // Reads this object back from Tag and sets Value to the selected wrapper's Type.
            this.ComboBox.SelectionChanged += (sender, e) =>
            {
                var stiTypeProperty = ((FrameworkElement)this.ComboBox).Tag as StiTypeProperty;
                stiTypeProperty.Value = (this.ComboBox.SelectedItem as Base.StiTypeWrapper).Type;
            };            
            #endregion

            this.UpdateText();
        }

        #region Dependency Properties
        /// <summary>
        /// Display text with no change callback; editing it does not affect Value.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TextProperty =
            System.Windows.DependencyProperty.Register("Text", typeof(string), typeof(StiTypeProperty),
            new System.Windows.FrameworkPropertyMetadata(
                "",
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));
        #endregion
    }
}

/*
 * Edits a string property of the selected objects through the Text dependency property. The
 * constructor loads the current string into Text, and each later change of Text is copied straight
 * into the base Value. IsOpen and TreeView are plain storage with no logic in this class.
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

namespace Stimulsoft.Report.WpfDesign
{
    public class StiDataColumnProperty : StiProperty
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen",
            typeof(bool),
            typeof(StiDataColumnProperty));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(StiDataColumnProperty),
            new FrameworkPropertyMetadata("", OnPropertyChanged));

        public bool IsOpen
        {
            get
            {
                return (bool)GetValue(IsOpenProperty);
            }
            set
            {
                SetValue(IsOpenProperty, value);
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

        public StiTreeView TreeView
        {
            get;
            set;
        }

        /// <summary>
        /// Runs only on an effective change of Text, so Value follows Text. Setting Text to the
        /// string it already holds does not call this.
        /// </summary>
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var property = sender as StiDataColumnProperty;
            property.Value = property.Text;
        }

        public StiDataColumnProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // Reads from the first descriptor on the first object. A non-string result becomes
            // null; because null differs from the empty default, the callback fires and writes
            // null into Value.
            this.Text = properties[0].GetValue(values[0]) as string;
        }
    }
}

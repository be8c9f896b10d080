/*
 * Supplies a placeholder caption and a small "..." button for a watermark entry. Clicking the
 * button opens the page setup window for the first selected object as a modal dialog owned by the
 * designer's window. Also defines change event args that carry both the old value and the new
 * value.
 */
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWatermarkProperty : StiProperty
    {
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

        public StiButton3 Button { get; set; }

        private void buttonClick(object sender, RoutedEventArgs e)
        {
            // Only the first selected object is used, and it must be a StiPage, otherwise the cast
            // throws.
            var page = (StiPage)this.values[0];
            var form = new StiPageSetupWindow(page, page.Report.Designer.DesignerControl, 2);
            // The owner is the window holding the designer control, so the dialog stays over it;
            // ShowDialog blocks until the dialog closes.
            form.Owner = StiWindowHelper.FindWindow(page.Report.Designer.DesignerControl as StiWpfDesignerControl);
            form.ShowDialog();
        }

        public StiWatermarkProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // The caption is the localized word in parentheses and is not taken from the page's
            // watermark.
            this.Text = "(" + StiLocalization.Get("PropertyMain", "Watermark") + ")";

            // The button is neither focusable nor a tab stop, so clicking it leaves keyboard focus
            // where it was.
            this.Button = new StiButton3()
            {
                Width = 20,
                Height = 20,
                IsTabStop = false,
                Focusable = false,
                Content = "...",
            };
            this.Button.Click += new RoutedEventHandler(buttonClick);
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiWatermarkProperty),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
    }

    public class StiPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public readonly object OldValue;
        public readonly object NewValue;

        public StiPropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
            : base(propertyName)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
    }
}

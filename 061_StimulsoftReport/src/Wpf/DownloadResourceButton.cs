/*
 * A button whose template is expected to hold a ToggleButton named Button, with Icon, Text,
 * Description and DropDownContent exposed as dependency properties. Clicks on the inner toggle are
 * marked handled. Releasing the right mouse button over the control checks the toggle. Both
 * behaviours need OnApplyTemplate to have found the part first.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf
{
    [DesignTimeVisible(false)]
    public class DownloadResourceButton : System.Windows.Controls.Button
    {
        /// <summary>
        /// Template part found in OnApplyTemplate; it stays null when the template has no
        /// ToggleButton named Button, and both behaviours are then skipped.
        /// </summary>
        private ToggleButton button;

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon",
            typeof(Image), typeof(DownloadResourceButton));

        public Image Icon
        {
            get => (Image)this.GetValue(IconProperty);
            set => this.SetValue(IconProperty, value);
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
            typeof(string), typeof(DownloadResourceButton));

        public string Text
        {
            get => (string)this.GetValue(TextProperty);
            set => this.SetValue(TextProperty, value);
        }

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description",
            typeof(string), typeof(DownloadResourceButton));

        public string Description
        {
            get => (string)this.GetValue(DescriptionProperty);
            set => this.SetValue(DescriptionProperty, value);
        }

        /// <summary>
        /// Registered with empty metadata, so its default is null, the same as the other
        /// properties.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent",
            typeof(object), typeof(DownloadResourceButton), new PropertyMetadata());

        public object DropDownContent
        {
            get => this.GetValue(DropDownContentProperty);
            set => this.SetValue(DropDownContentProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as cast yields null instead of throwing when the part is missing or is not a
            // ToggleButton.
            this.button = this.GetTemplateChild("Button") as ToggleButton;
            if (this.button != null)
                this.button.Click += (sender, e) =>
                {
                    // Marking the toggle's Click handled stops it bubbling on to Click handlers on
                    // this button and its ancestors.
                    e.Handled = true;
                };
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);

            // The toggle is checked, not flipped, so repeated right clicks leave it checked.
            if (this.button != null)
                this.button.IsChecked = true;
        }
    }
}

/*
 * Adds an edit button, found in the control template as PART_ButtonEdit, to the base expander, and
 * turns its click into the plain EditClick event. ShowEditButton is a Visibility value that is
 * Visible by default.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [TemplatePart(Name = "PART_ButtonEdit", Type = typeof(StiButton))]
    [DesignTimeVisible(false)]
    public class PropertyGridV2Expander2 : PropertyGridV2Expander
    {
        #region Methods.v3
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridV2Expander2;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template that lacks the part, or whose part is not a StiButton, is tolerated; the
            // button is then not wired to this handler.
            if (GetTemplateChild("PART_ButtonEdit") is StiButton buttonEdit)
            {
                // Removing the handler first means that applying the template again to the same
                // button still attaches it only once.
                buttonEdit.Click -= ButtonEdit_Click;
                buttonEdit.Click += ButtonEdit_Click;
            }
        }
        #endregion

        #region Properties.v3
        public System.Windows.Visibility ShowEditButton
        {
            get
            {
                return (System.Windows.Visibility)GetValue(ShowEditButtonProperty);
            }
            set
            {
                SetValue(ShowEditButtonProperty, value);
            }
        }
        #endregion

        #region Events.v3
        public event EventHandler EditClick;
        #endregion

        #region Handlers.v3
        void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled keeps it from reaching the ordinary bubbling handlers of
            // ancestor elements.
            e.Handled = true;
            EditClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region DependencyProperties.v3
        public static readonly DependencyProperty ShowEditButtonProperty = DependencyProperty.Register("ShowEditButton", typeof(System.Windows.Visibility), typeof(PropertyGridV2Expander), new PropertyMetadata(System.Windows.Visibility.Visible));
        #endregion
    }
}

/*
 * A ribbon color button variant for the property grid that adds expression settings on top of its
 * base. ExpressionText, ExpressionButtonText, ExpressionValue, ShowExpressionValue and
 * ShowExpressionPanel are dependency properties, so a template or a caller can bind them. The
 * control does not act on their values itself. When the template is applied, a click on the
 * template's "buttonEditExpression" button is forwarded to ExpressionButtonClick with this control
 * as the sender. The host handles that event to edit the expression.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridColorBoxV1 : RibbonColorButtonV2
    {
        #region Overrides
        /// <summary>
        /// Reports the fixed identifier for this control type, overriding the base button's
        /// identifier.
        /// </summary>
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridColorBoxV1;
        }

        #endregion

        #region Properties
        public string ExpressionText
        {
            get { return (string)GetValue(ExpressionTextProperty); }
            set { SetValue(ExpressionTextProperty, value); }
        }

        public string ExpressionButtonText
        {
            get { return (string)GetValue(ExpressionButtonTextProperty); }
            set { SetValue(ExpressionButtonTextProperty, value); }
        }

        public string ExpressionValue
        {
            get { return (string)GetValue(ExpressionValueProperty); }
            set { SetValue(ExpressionValueProperty, value); }
        }

        public bool ShowExpressionValue
        {
            get { return (bool)GetValue(ShowExpressionValueProperty); }
            set { SetValue(ShowExpressionValueProperty, value); }
        }

        /// <summary>
        /// Declared with new because the base type already has a member of this name; this one is
        /// backed by the property registered in this class.
        /// </summary>
        public new Visibility ShowExpressionPanel
        {
            get { return (Visibility)GetValue(ShowExpressionPanelProperty); }
            set { SetValue(ShowExpressionPanelProperty, value); }
        }
        #endregion

        #region OnApplyTemplate
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no button with this name, or the part is not a Button, nothing
            // is wired and ExpressionButtonClick is never raised.
            if (GetTemplateChild("buttonEditExpression") is Button editExpressionButton)
            {
                // Removing the handler before adding it keeps one subscription when the template
                // is applied again and returns the same button instance.
                editExpressionButton.Click -= EditButton_Click;
                editExpressionButton.Click += EditButton_Click;
            }
        }
        #endregion

        #region Methods
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            // The sender is this control, not the inner button, and nothing happens when no one is
            // subscribed.
            ExpressionButtonClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Events
        public event EventHandler ExpressionButtonClick;
        #endregion

        #region DependencyProperty
        /// <summary>
        /// Empty metadata gives no default, so the string properties start as null until set.
        /// </summary>
        public static readonly DependencyProperty ExpressionTextProperty = DependencyProperty.Register(
            nameof(ExpressionText),
            typeof(string),
            typeof(PropertyGridColorBoxV1),
            new PropertyMetadata());

        public static readonly DependencyProperty ExpressionButtonTextProperty = DependencyProperty.Register(
            nameof(ExpressionButtonText),
            typeof(string),
            typeof(PropertyGridColorBoxV1),
            new PropertyMetadata());

        public static readonly DependencyProperty ExpressionValueProperty = DependencyProperty.Register(
            nameof(ExpressionValue),
            typeof(string),
            typeof(PropertyGridColorBoxV1),
            new PropertyMetadata());

        /// <summary>
        /// The new modifier hides a base field of the same name; the bool default is false.
        /// </summary>
        public new static readonly DependencyProperty ShowExpressionValueProperty = DependencyProperty.Register(
            nameof(ShowExpressionValue),
            typeof(bool),
            typeof(PropertyGridColorBoxV1),
            new PropertyMetadata());

        /// <summary>
        /// Defaults to Collapsed, so the expression panel stays hidden until a caller sets it.
        /// </summary>
        public new static readonly DependencyProperty ShowExpressionPanelProperty =
            DependencyProperty.Register(
                nameof(ShowExpressionPanel),
                typeof(Visibility),
                typeof(PropertyGridColorBoxV1),
                new PropertyMetadata(Visibility.Collapsed));
        #endregion
    }
}

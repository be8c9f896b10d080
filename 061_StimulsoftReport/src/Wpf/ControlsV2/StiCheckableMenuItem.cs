/*
 * A menu item adds ShowText and Text dependency properties and may contain an optional action
 * button in its template. A click on that button is consumed and raised as ActionClick on this
 * item.
 */
#pragma warning disable CS1591
using System;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiCheckableMenuItem : StiMenuItem
	{
        #region Properties
        /// <summary>
        /// ShowText defaults to Collapsed, so the text is hidden unless a caller makes it visible.
        /// </summary>
        public static readonly DependencyProperty ShowTextProperty = DependencyProperty.Register("ShowText", typeof(Visibility), typeof(StiCheckableMenuItem), new FrameworkPropertyMetadata(Visibility.Collapsed));
		public Visibility ShowText
		{
			get
			{
                return (Visibility)GetValue(ShowTextProperty);
			}
			set
			{
				SetValue(ShowTextProperty, value);
			}
		}
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiCheckableMenuItem));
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

        public StiCheckableMenuItem()
		{
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				return;

			StiWpfV2ThemeHelper.LoadControlTheme(this);
        }

        #region Methods
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiCheckableMenuItem;
        }
        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The buttonAction part is optional; if the template lacks it, ActionClick never
            // fires.
            Button button = this.GetTemplateChild("buttonAction") as Button;
            if (button != null)
            {
                button.Click += ButtonAction_Click;
            }
        }

        #region Events
        public event EventHandler ActionClick;
        private void ButtonAction_Click(object sender, RoutedEventArgs e)
        {
            // Marking the button's routed Click as handled stops it from reaching handlers on
            // ancestors further up the tree.
            e.Handled = true;
            this.ActionClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
#pragma warning restore CS1591

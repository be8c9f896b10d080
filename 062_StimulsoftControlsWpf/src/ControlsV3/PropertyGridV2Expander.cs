/*
 * A content control with a header and an expanded flag. Its template is expected to offer Expanded
 * and Collapsed visual states. Each change to IsExpanded, whether set directly or through binding
 * or styling, goes through the dependency property callback, which raises the plain
 * ExpandedChanged event. The internal fields hold data that other code in the assembly attaches to
 * the expander.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
	[System.ComponentModel.DesignTimeVisible(false)]
	[TemplateVisualState(Name = "Expanded", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "Collapsed", GroupName = "CommonStates")]
	public class PropertyGridV2Expander : ContentControl, IStiWpfV3Control
	{
		#region IStiWpfV3Control
		public virtual StiWpfV3ControlID GetV3ID()
		{
			return StiWpfV3ControlID.PropertyGridV2Expander;
		}
		#endregion

		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register("Header", typeof(object), typeof(PropertyGridV2Expander), null);

		public static readonly DependencyProperty IsExpandedProperty =
			DependencyProperty.Register("IsExpanded", typeof(bool), typeof(PropertyGridV2Expander), new PropertyMetadata(false, OnExpandedChanged));

		public object Header
		{
			get { return this.GetValue(HeaderProperty); }
			set { this.SetValue(HeaderProperty, value); }
		}

		public bool IsExpanded
		{
			get { return (bool)this.GetValue(IsExpandedProperty); }
			set { this.SetValue(IsExpandedProperty, value); }
		}

        public PropertyGridV2Expander()
		{
			StiWpfV3ThemeHelper.LoadControlTheme(this);
		}

		public event RoutedEventHandler ExpandedChanged;

		/// <summary>
		/// The property system calls this only when the stored value actually changes, so setting
		/// IsExpanded to its current value raises nothing. The RoutedEventArgs names no routed
		/// event and is passed to a CLR event, so it is not routed through the tree.
		/// </summary>
		public static void OnExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var self = (PropertyGridV2Expander)d;

			self.ExpandedChanged?.Invoke(self, new RoutedEventArgs());
		}

        internal object CategoryPropertiesDetails = null;
        internal object BuildProperties = null;
        internal object BuildEvents = null;
        internal object[] Objs = null;
        internal IPropertyGridV2Shell Shell;
        /// <summary>
        /// Starts false, since no initializer is given.
        /// </summary>
        internal bool IsBuild;
	}
}

/*
 * Radio button used as an item in a main tab strip. XAML child content goes to Body rather than
 * Content, and Header is a separate dependency property. The theme is loaded in the constructor,
 * except in the designer.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false), ContentProperty("Body"), DefaultProperty("Body")]
	public sealed class MainTabItem : RadioButton, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty BodyProperty = DependencyProperty.Register("Body", typeof(UIElement), typeof(MainTabItem), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(MainTabItem));
            
        /// <summary>
        /// Internal reference to a MainTabControl; nothing in this class assigns it.
        /// </summary>
        internal MainTabControl parentTabControl;
        #endregion

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.MainTabItem;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Hides the base Content with a plain property that stores a value but does not set the
        /// displayed content; use Body instead.
        /// </summary>
        [Obsolete("Need to use the Body property"), EditorBrowsable(EditorBrowsableState.Never)]
        public new object Content { get; set; }
        public UIElement Body
        {
            get { return (UIElement)GetValue(BodyProperty); }
            set { SetValue(BodyProperty, value); }
        }
        public new object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        #endregion

		public MainTabItem()
		{
			if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
		}
	}
}

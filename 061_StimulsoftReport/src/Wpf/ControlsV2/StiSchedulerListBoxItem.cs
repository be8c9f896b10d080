using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiSchedulerListBoxItem : StiListBoxItem
    {
        #region Methods
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiSchedulerListBoxItem;
        }
        #endregion
        #endregion

        #region Properties
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(StiSchedulerListBoxItem));

        public string Header
        {
            get
            {
                return (string)GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiSchedulerListBoxItem));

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

        public static readonly DependencyProperty EnabledFillProperty = DependencyProperty.Register("EnabledFill", typeof(Brush), typeof(StiSchedulerListBoxItem));

		public Brush EnabledFill
		{
			get
			{
				return (Brush)GetValue(EnabledFillProperty);
			}
			set
			{
				SetValue(EnabledFillProperty, value);
			}
		}

		public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(Image), typeof(StiSchedulerListBoxItem));

		public Image Icon
		{
			get
			{
				return (Image)GetValue(IconProperty);
			}
			set
			{
				SetValue(IconProperty, value);
			}
		}

		public static readonly DependencyProperty IsCurrentShedulerProperty = DependencyProperty.Register("IsCurrentSheduler", typeof(bool), typeof(StiSchedulerListBoxItem));

		public bool IsCurrentSheduler
		{
			get
			{
				return (bool)GetValue(IsCurrentShedulerProperty);
			}
			set
			{
				SetValue(IsCurrentShedulerProperty, value);
			}
		}
        #endregion
    }
}

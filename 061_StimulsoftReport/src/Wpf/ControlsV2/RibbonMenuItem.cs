/*
 * Menu item derived from StiMenuItem that reports its V2 control ID and adds BarVisibility, IsLeft
 * and IsRight as dependency properties. On Windows 11 its constructor sets a uniform
 * BorderThickness from StiScale.ScaleThickness.
 */
#region Usings
using Stimulsoft.Base.Helpers;
using System.ComponentModel;
using System.Windows;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonMenuItem : StiMenuItem
    {
        #region DependencyProperties
        /// <summary>
        /// Visible by default; IsLeft and IsRight register no metadata, so they default to false.
        /// </summary>
        public static readonly DependencyProperty BarVisibilityProperty =
            DependencyProperty.Register("BarVisibility", typeof(Visibility), typeof(RibbonMenuItem), new FrameworkPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty IsLeftProperty =
            DependencyProperty.Register("IsLeft", typeof(bool), typeof(RibbonMenuItem));

        public static readonly DependencyProperty IsRightProperty =
            DependencyProperty.Register("IsRight", typeof(bool), typeof(RibbonMenuItem));
        #endregion

        #region Methods
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonMenuItem;
        }
        #endregion

        #region Properties
        public Visibility BarVisibility
        {
            get
            {
                return (Visibility)GetValue(BarVisibilityProperty);
            }
            set
            {
                SetValue(BarVisibilityProperty, value);
            }
        }

        public bool IsLeft
        {
            get { return (bool)GetValue(IsLeftProperty); }
            set { SetValue(IsLeftProperty, value); }
        }


        public bool IsRight
        {
            get { return (bool)GetValue(IsRightProperty); }
            set { SetValue(IsRightProperty, value); }
        }
        #endregion

        #region Constructors
        public RibbonMenuItem()
        {
            // This check has no design-mode guard, so it applies in the designer too; on other
            // systems this constructor leaves BorderThickness unchanged.
            if (StiOSVersion.IsWindows11())
            {
                this.BorderThickness = new Thickness(Stimulsoft.Base.StiScale.ScaleThickness);
            }
        }
        #endregion
    }
}

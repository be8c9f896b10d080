/*
 * ContentControl that reports its V2 control ID and carries a CornerRadius value. Outside design
 * mode it calls StiWpfV2ThemeHelper.LoadControlTheme with the Default mode when constructed.
 */
#region Usings
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonMainMenu2010Background : ContentControl, IStiWpfV2Control
    {
        #region DependencyProperties
        /// <summary>
        /// Registered without metadata, so an unset CornerRadius is the zero default and no change
        /// callback runs.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
           DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(RibbonMainMenu2010Background));
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonMainMenu2010Background;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets corners radius of button.
        /// </summary>
        [Category(PropertyCategory.Appearance)]
        [DefaultValue(null)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        #endregion

        #region Constructors
        public RibbonMainMenu2010Background()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Themed background for the main menu; its only own state is CornerRadius, with no default
    /// set.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiRibbonMainMenuBackground : 
        System.Windows.Controls.ContentControl,
        IStiWpfV3Control
    {
        #region IStiWpfV3Control
        /// <summary>
        /// Gets an unique ID for current V3 control.
        /// </summary>
        /// <returns>ID of V3 control.</returns>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonMainMenuBackground;
        }
        #endregion

        #region DependencyProperty
        /// <summary>
        /// Gets and sets the radius of the whole of the pixels into the base control.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CornerRadiusProperty =
            System.Windows.DependencyProperty.Register(
                nameof(CornerRadius), typeof(System.Windows.CornerRadius), 
                typeof(StiRibbonMainMenuBackground));
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the radius of the whole of the pixels into the base control.
        /// </summary>
        public System.Windows.CornerRadius CornerRadius
        {
            get { return (System.Windows.CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        #endregion

        public StiRibbonMainMenuBackground()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}

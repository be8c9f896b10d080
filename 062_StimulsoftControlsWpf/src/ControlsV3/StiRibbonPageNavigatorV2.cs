namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A class that inherits from the ContentControl class is used to place controls that can be scrolled inside the ScrollViewer.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiRibbonPageNavigatorV2 :
        System.Windows.Controls.ContentControl,
        IStiWpfV3Control
    {
        #region Fields
        private System.Windows.Controls.Button buttonNewPage;
        private System.Windows.Controls.ScrollViewer scrollViewer;
        #endregion

        #region IStiWpfV3Control
        /// <summary>
        /// Gets an unique ID for current V3 control.
        /// </summary>
        /// <returns>ID of V3 control.</returns>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonPageNavigatorV2;
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when button new page clicked.
        /// </summary>
        public event System.EventHandler NewPageClick;
        #endregion

        #region DependencyProperty
        /// <summary>
        /// Gets and sets control Enabled ButtonNewPage.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ButtonNewPageIsEnabledProperty =
            System.Windows.DependencyProperty.Register(
                nameof(ButtonNewPageIsEnabled), typeof(bool), typeof(StiRibbonPageNavigatorV2),
                new System.Windows.PropertyMetadata(true));
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets control Enabled ButtonNewPage.
        /// </summary>
        public bool ButtonNewPageIsEnabled
        {
            get { return (bool)GetValue(ButtonNewPageIsEnabledProperty); }
            set { SetValue(ButtonNewPageIsEnabledProperty, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Scrolling the tabControl to the end.
        /// </summary>
        public void ScrollToRightEnd()
        {
            scrollViewer?.ScrollToRightEnd();
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Null when the template has no such part, so ScrollToRightEnd then does nothing.
            this.scrollViewer = GetTemplateChild("PART_ScrollViewer") as System.Windows.Controls.ScrollViewer;

            this.buttonNewPage = GetTemplateChild("PART_ButtonNewPage") as System.Windows.Controls.Button;
            // Added without removing first, so reapplying the template on the same button raises
            // NewPageClick twice per click.
            if (this.buttonNewPage != null)
                this.buttonNewPage.Click += ButtonNewPageClick;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Turns the routed click into a plain NewPageClick event raised by the navigator itself.
        /// </summary>
        private void ButtonNewPageClick(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.NewPageClick?.Invoke(this, System.EventArgs.Empty);
        }
        #endregion

        public StiRibbonPageNavigatorV2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}

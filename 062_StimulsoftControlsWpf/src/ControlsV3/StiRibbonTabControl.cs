namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Represents a Control, in which can contains TabItem elements. The object displays the content of a selected element.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiRibbonTabControl :
        System.Windows.Controls.TabControl,
        IStiWpfV3Control
    {
        #region Fields
        internal System.Windows.Controls.Primitives.TabPanel headerPanel;
        #endregion

        #region IStiWpfV3Control
        /// <summary>
        /// Gets an unique ID for current V3 control.
        /// </summary>
        /// <returns>ID of V3 control.</returns>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonTabControl;
        }
        #endregion

        #region DependencyProperty
        /// <summary>
        /// Gets and sets the visibility of the RibbonTabControl header.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ShowHeaderProperty =
            System.Windows.DependencyProperty.Register(
                nameof(ShowHeader),
                typeof(System.Windows.Visibility), typeof(StiRibbonTabControl),
                new System.Windows.FrameworkPropertyMetadata(System.Windows.Visibility.Visible));
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets if the value is true, it shows a header.
        /// </summary>
        public System.Windows.Visibility ShowHeader
        {
            get { return (System.Windows.Visibility)GetValue(ShowHeaderProperty); }
            set { SetValue(ShowHeaderProperty, value); }
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // May be null if the template has no "HeaderPanel" part.
            headerPanel = GetTemplateChild("HeaderPanel") as System.Windows.Controls.Primitives.TabPanel;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Passes the refresh only to the selected tab; with nothing selected (-1) it does nothing.
        /// </summary>
        public void RefreshControlsOverflowSize()
        {
            if (SelectedIndex == -1)
                return;
            
            StiRibbonTabItem ribbonTab = GetItemByIndex(SelectedIndex);
            ribbonTab?.RefreshControlsOverflowSize();
        }

        /// <summary>
        /// Index counts StiRibbonTabItem entries only; any other item type throws as soon as it is
        /// reached before the match. Returns null when the index is past the end.
        /// </summary>
        private StiRibbonTabItem GetItemByIndex(int elIndex)
        {
            int i = -1;
            foreach (object obj in Items)
            {
                if (obj is StiRibbonTabItem item)
                {
                    if (++i == elIndex)
                    {
                        return item;
                    }
                }
                else
                {
                    throw new System.Exception("Type is not supported!");
                }
            }
            return null;            
        }
        #endregion

        public StiRibbonTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}

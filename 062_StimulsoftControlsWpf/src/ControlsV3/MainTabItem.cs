using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A page of the designer's work area; Body is the view it shows (the page view, the code editor,
    /// the preview).
    /// </summary>
    [DesignTimeVisible(false)]
    public class MainTabItem : System.Windows.Controls.TabItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.MainTabItem;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the view of the page; it is the content of the tab item.
        /// </summary>
        public object Body
        {
            get { return this.Content; }
            set { this.Content = value; }
        }
        #endregion

        public MainTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}

/*
 * Highlights a zone control by switching its background between two theme brushes on mouse enter,
 * mouse leave and left click. A click also takes keyboard focus, and focus decides which brush is
 * used.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Controls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudZoneControl : System.Windows.Controls.UserControl
    {
        public StiCloudZoneControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A focused control gets the theme brush ButtonBackgroundMouseOver and any other gets
        /// ButtonBackgroundFocused, with Gold and Blue passed as fallbacks.
        /// </summary>
        public virtual void SetBackColor()
        {
            if (this.IsFocused)
                this.Background = StiThemesHelper.GetBrush("ButtonBackgroundMouseOver", this, System.Windows.Media.Brushes.Gold);
            else
                this.Background = StiThemesHelper.GetBrush("ButtonBackgroundFocused", this, System.Windows.Media.Brushes.Blue);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            SetBackColor();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            SetBackColor();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            
            // Focus is requested before recolouring so SetBackColor sees the new focus state.
            this.Focus();            
            SetBackColor();
        }
	}
}

/*
 * A placeholder user control with an image, a link-styled label and a caption. Clicking the label
 * asks the owning style designer to add a style. Colors come from StiUX and are reapplied through
 * RefreshThemeColors. The label's color changes while the mouse is over it.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;
#endregion

namespace Stimulsoft.Report.Design.Styles
{
    [ToolboxItem(false)]
    public partial class StiNoStyleControl : UserControl, IStiVisualThemeControl
    {
        private StiStyleDesigner designer;

        public StiNoStyleControl(StiStyleDesigner designer)
        {
            this.designer = designer;
            this.InitializeComponent();
            // In design mode the control skips scaling, theming, centering and localizing.
            if (this.DesignMode) return;
            this.DoScaling();
            this.DoTheming();
            // Centers the image horizontally after DoScaling has loaded it; the picture box
            // auto-sizes to the image.
            this.imageNoData.Left = (this.Width - this.imageNoData.Width) / 2;
            this.Localize();
        }

        #region Methods
        public virtual void RefreshThemeColors()
        {
            this.DoTheming();
        }

        public void Localize()
        {
            this.emptyDataHyperlink.Text = StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
            this.label1.Text = StiLocalization.Get("FormStyleDesigner", "CreateNewComponentStyle");
        }

        private void DoTheming()
        {
            this.BackColor = StiUX.ItemBackground;
            this.emptyDataHyperlink.ForeColor = StiUX.Hyperlink;
            // In a dark theme the caption gets a white fill; otherwise its fill is transparent.
            this.label1.BackFill = StiUX.IsDark ? StiFill.White : StiFill.Transparent;
        }

        private void DoScaling()
        {
            this.imageNoData.Image = StiReportDesignImages.Guid.NewStyle();
        }
        #endregion

        #region Handlers
        private void OnEmptyDataHyperlinkClick(object sender, EventArgs e)
        {
            this.designer.ProcessbuttonItemAddStyle();
        }

        private void OnHyperlinkMouseLeave(object sender, EventArgs e)
        {
            var label = (Label)sender;
            label.ForeColor = StiUX.Hyperlink;
            label.Invalidate();
        }

        /// <summary>
        /// Switches to the hover color and repaints; OnHyperlinkMouseLeave restores the normal
        /// hyperlink color.
        /// </summary>
        private void OnHyperlinkMouseEnter(object sender, EventArgs e)
        {
            var label = (Label)sender;
            label.ForeColor = StiUX.HyperlinkMouseOver;
            label.Invalidate();
        }
        #endregion
    }
}

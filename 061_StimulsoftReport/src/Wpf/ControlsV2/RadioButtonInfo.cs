/*
 * A radio button attaches a header and body tooltip to an information image from its template.
 * SetToolTipText and OnApplyTemplate both call UpdateToolTip, so text set before the template is
 * applied is attached once the image part is found.
 */
#pragma warning disable CS1591
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class RadioButtonInfo : StiRadioButton
    {
        #region Fields
        private System.Windows.Controls.Image imageInfo;
        private string toolTipHeader;
        private string toolTipBody;
		#endregion

        #region Methods
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RadioButtonInfo;
        }

        public void SetToolTipText(string header, string body)
        {
            this.toolTipHeader = header;
            this.toolTipBody = body;
            UpdateToolTip();
        }
        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no Image named imageInfo, the field stays null and UpdateToolTip
            // never attaches anything.
            this.imageInfo = GetTemplateChild("imageInfo") as System.Windows.Controls.Image;
            UpdateToolTip();
        }

        /// <summary>
        /// Runs only when the image exists, either header or body is non-null, and help tooltips
        /// are enabled. The information image is loaded only if the image has no source yet.
        /// </summary>
        private void UpdateToolTip()
        {
            if (this.imageInfo == null) return;
            if (this.toolTipHeader == null && this.toolTipBody == null) return;
            if (!StiOptions.Appearance.ShowTooltipsHelp) return;

            if (this.imageInfo.Source == null)
            {
                Images.StiReportWpfImages.InitImage(this.imageInfo, Images.StiReportWpfImages.Editor.Information(), false);
            }
            this.imageInfo.ToolTip = StiToolTipHelper.Get(this.toolTipHeader, this.toolTipBody, 300);
        }
    }
}
#pragma warning restore CS1591

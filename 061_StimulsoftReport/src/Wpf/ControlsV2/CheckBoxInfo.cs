/*
 * A check box carries an information image from its template that holds a tooltip. The tooltip
 * content comes either from header and body text or from any object, and the object wins when both
 * are set. Both setters and OnApplyTemplate call UpdateToolTip, so values set before the template
 * exists take effect once the image part is found.
 */
#pragma warning disable CS1591
using System.ComponentModel;
using System.Windows.Threading;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class CheckBoxInfo : StiCheckBox
	{
		#region Fields
        private System.Windows.Controls.Image imageInfo;
        private object toolTipObject;
        private string toolTipBody;
        private string toolTipHeader;
		#endregion

        #region Methods
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.CheckBoxInfo;
        }

        public void SetToolTipText(string header, string body)
        {
            this.toolTipHeader = header;
            this.toolTipBody = body;
            UpdateToolTip();
        }

        public void SetToolTipObject(object value)
        {
            this.toolTipObject = value;
            UpdateToolTip();
        }

        /// <summary>
        /// Does nothing until the template image exists, some content is present and form hints are
        /// enabled; a header with no body and no object is not enough. The information image is
        /// loaded only if the image has no source yet.
        /// </summary>
        private void UpdateToolTip()
        {
            if (this.imageInfo == null) return;
            if (this.toolTipBody == null && this.toolTipObject == null) return;
            if (!StiOptions.Appearance.ShowFormsHints) return;

            if (this.imageInfo.Source == null)
            {
                Images.StiReportWpfImages.InitImage(this.imageInfo, Images.StiReportWpfImages.Editor.Information(), false);
            }
            if (this.toolTipObject != null)
            {
                this.imageInfo.ToolTip = this.toolTipObject;
            }
            else
            {
                this.imageInfo.ToolTip = StiToolTipHelper.Get(this.toolTipHeader, this.toolTipBody, 300);
            }
        }
        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // imageInfo stays null when the template has no Image named imageInfo, and then no
            // tooltip is ever attached.
            this.imageInfo = GetTemplateChild("imageInfo") as System.Windows.Controls.Image;
            UpdateToolTip();
        }
    }
}
#pragma warning restore CS1591

/*
 * Builds a ribbon strip with Print, Open, Save and Close buttons that sits in front of a
 * dot-matrix viewer control. The constructor lays out the buttons and their images. Outside design
 * mode it then binds the viewer, localizes captions and tooltips, wires the click handlers and
 * sets which buttons are visible. Each click handler forwards to the matching Invoke method on the
 * viewer. Tooltips are sized and registered through the viewer's superToolTip component, so the
 * viewer must be assigned before Localize runs.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Win.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Ribbon
{
    [ToolboxItem(false)]
    public class StiRibbonDotMatrixViewUserControl : UserControl
    {
        /// <summary>
        /// Viewer that owns the tooltip component, the report settings and the actions the buttons
        /// trigger. It stays null in design mode, so every method that uses it checks for null
        /// first.
        /// </summary>
        private StiDotMatrixViewerControl DotMatrixViewerControl;
        private IContainer components;
        private RibbonBar ribbonBarFile;
		private ButtonItem biPrint;
		private ButtonItem biOpen;
		private ButtonItem biSave;
		private ButtonItem biClose;

        /// <summary>
        /// Sets captions from the "FormViewer" localization group, and Close skips
        /// StiHint.CreateHint unlike the other three. Tooltips are built after the captions because
        /// they reuse each button's Text as the tooltip header.
        /// </summary>
        private void Localize()
        {
            biPrint.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print"));
            biOpen.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
            biSave.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
            biClose.Text = StiLocalization.Get("FormViewer", "Close");

            LocalizeToolTip();
        }

        private void LocalizeToolTip()
        {
            // Without a viewer there is no tooltip component to measure with or to register
            // tooltips on.
            if (DotMatrixViewerControl == null) return;

            var graphics = this.CreateGraphics();
            // Help page shared by all four tooltips, where it becomes each tooltip's hyperlink.
            var urlButtons = "user-manual/viewing_reports_dot_matrix_viewer_toolbar.htm";

            // These widths are minimums, and SetToolTip widens a tooltip when its footer needs
            // more room.
            SetToolTip(biPrint, graphics, biPrint.Text, "Print", StiScale.I(140), true, urlButtons);
            SetToolTip(biOpen, graphics, biOpen.Text, "Open", StiScale.I(264), true, urlButtons);
            SetToolTip(biSave, graphics, biSave.Text, "Save", StiScale.I(200), true, urlButtons);
            SetToolTip(biClose, graphics, biClose.Text, "CloseDotMatrix", StiScale.I(200), true, urlButtons);
        }

        /// <summary>
        /// Builds a tooltip and attaches it to item through the viewer's superToolTip. The header
        /// is the caption, the body text comes from the "HelpViewer" group under localizeName, and
        /// the footer is the press-F1 hint.
        /// </summary>
        private void SetToolTip(BaseItem item, Graphics g, string header, string localizeName, int width, bool headerVisible, string url)
        {
            if (item == null) return;

            string footerText = StiLocalization.Get("HelpDesigner", "PressF1");
            SizeF footerSize = DotMatrixViewerControl.superToolTip.MeasureFooterText(g, footerText);
            // Padding is added to the measured footer so that it fits inside the tooltip's edges.
            footerSize.Width += StiScale.I(40);

            string bodyText = StiLocalization.Get("HelpViewer", localizeName);

            SuperTooltipInfo info = new SuperTooltipInfo(header, footerText, bodyText, null, null, DotMatrixViewerControl.CurrentTooltipColor);
            info.HeaderVisible = headerVisible;
            info.Hyperlink = url;
            info.BodyImage = StiImageUtils.GetImage("Stimulsoft.Report.Win", "Stimulsoft.Report.Win.Resources.Help" + StiScale.StepName + ".png");

            // For example, if StiScale.I leaves values unchanged, a 170-pixel footer grows to 210
            // and widens a 200-wide tooltip to 210. The body is then wrapped at 182 pixels, and
            // the height is its measured height plus 52.
            if (footerSize.Width > width)
                width = (int)footerSize.Width;
            int height = (int)DotMatrixViewerControl.superToolTip.MeasureBodyText(g, bodyText, width - StiScale.I(28)).Height + StiScale.I(52);

            info.CustomSize = new Size(width, height);
            DotMatrixViewerControl.superToolTip.SetSuperTooltip(item, info);
        }

        private void UpdateButton()
        {
            if (DotMatrixViewerControl == null) return;

            DotMatrixViewerControl.tbPrint = biPrint;
            DotMatrixViewerControl.tbOpen = biOpen;
            DotMatrixViewerControl.tbSave = biSave;
            DotMatrixViewerControl.tbClose = biClose;
        }

        private void InitEventsButton()
        {
            this.biPrint.Click += new EventHandler(this.biPrint_Click);
            this.biOpen.Click += new EventHandler(this.biOpen_Click);
            this.biSave.Click += new EventHandler(this.biSave_Click);
            this.biClose.Click += new EventHandler(this.biClose_Click);
        }

        private void UpdateControlsState()
        {
            if (DotMatrixViewerControl == null) return;

            // Only the first registered config service is used, and with none the buttons keep
            // their current visibility.
            var serviceConfig = StiOptions.Services.DotMatrixViewerConfig.FirstOrDefault();
            if (serviceConfig == null) return;

            // When no report is loaded, a fixed constant is cast to the settings flags in place of
            // the report's PreviewSettings.
            var settings = (StiPreviewSettings)(DotMatrixViewerControl.CurrentReport != null ? DotMatrixViewerControl.CurrentReport.PreviewSettings : 528474623);

            biPrint.Visible = GetPrintVisibility(settings, serviceConfig);
            biSave.Visible = GetSaveVisibility(settings, serviceConfig);
            biOpen.Visible = GetOpenVisibility(settings, serviceConfig);
            biClose.Visible = GetCloseVisibility(settings, serviceConfig);
        }

        private bool GetPrintVisibility(StiPreviewSettings settings, StiDotMatrixViewerConfigService config)
        {
            // A non-null flag on the config service overrides both the report settings and the
            // viewer's Show property.
            if (config != null && config.PrintEnabled != null)
                return config.PrintEnabled ?? true;
            // Otherwise the button shows only if the settings include Print and the viewer's
            // ShowPrint is true.
            return ((settings & StiPreviewSettings.Print) > 0 && DotMatrixViewerControl.ShowPrint);
        }

        private bool GetSaveVisibility(StiPreviewSettings settings, StiDotMatrixViewerConfigService config)
        {
            if (config != null && config.SaveEnabled != null)
                return config.SaveEnabled ?? true;
            return ((settings & StiPreviewSettings.Save) > 0 && DotMatrixViewerControl.ShowSave);
        }

        private bool GetOpenVisibility(StiPreviewSettings settings, StiDotMatrixViewerConfigService config)
        {
            if (config != null && config.OpenEnabled != null)
                return config.OpenEnabled ?? true;
            return ((settings & StiPreviewSettings.Open) > 0 && DotMatrixViewerControl.ShowOpen);
        }

        private bool GetCloseVisibility(StiPreviewSettings settings, StiDotMatrixViewerConfigService config)
        {
            if (config != null && config.CloseEnabled != null)
                return config.CloseEnabled ?? true;
            // For Close either source is enough: the settings flag or the viewer's ShowCloseButton
            // makes the button visible.
            return ((settings & StiPreviewSettings.Close) > 0 || DotMatrixViewerControl.ShowCloseButton);
        }

        private void DoScaling()
        {
            // Replaces the designer's resource images with large images from the viewer's image
            // set.
            biSave.Image = StiReportViewerImages.Actions.ReportSave(StiImageSize.Large, true);
            biPrint.Image = StiReportViewerImages.Actions.ReportPrint(StiImageSize.Large, true);
            biOpen.Image = StiReportViewerImages.Actions.ReportOpen(StiImageSize.Large, true);

            // When scaling is off, Close keeps the image loaded in InitializeComponent.
            if (!StiScaleUI.IsNoScaling)
                biClose.Image = StiReportViewerImages.Actions.Close(StiImageSize.Large, true);
        }

        /// <summary>
        /// Each handler does nothing when no viewer is bound.
        /// </summary>
        private void biClose_Click(object sender, EventArgs e)
        {
            if (DotMatrixViewerControl != null) DotMatrixViewerControl.InvokeClose();
        }

        private void biSave_Click(object sender, EventArgs e)
        {
            if (DotMatrixViewerControl != null) DotMatrixViewerControl.InvokeClickSaveButton();
        }

        private void biOpen_Click(object sender, EventArgs e)
        {
            if (DotMatrixViewerControl != null) DotMatrixViewerControl.InvokeClickOpenButton();
        }

        private void biPrint_Click(object sender, EventArgs e)
        {
            if (DotMatrixViewerControl != null) DotMatrixViewerControl.InvokeClickPrintButton();
        }

        public StiRibbonDotMatrixViewUserControl(StiDotMatrixViewerControl dotMatrixViewerControl)
        {
            // Layout and images are set up before the design-mode check, so the designer still
            // shows the buttons.
            this.InitializeComponent();
            this.DoScaling();

            if (this.DesignMode)
                return;

            // The viewer must be assigned before Localize, because tooltip sizing uses its
            // superToolTip. UpdateControlsState runs last so that visibility reflects the current
            // report.
            this.DotMatrixViewerControl = dotMatrixViewerControl;
            this.Localize();
            this.InitEventsButton();
            this.UpdateControlsState();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is disposed here; the viewer passed to the
            // constructor is left alone.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the four buttons in one ribbon bar in this order, with Open and Close each
        /// starting a new group. Localize later overwrites the captions, and DoScaling overwrites
        /// the Print, Open and Save images.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(StiRibbonDotMatrixViewUserControl));
            this.ribbonBarFile = new RibbonBar();
            this.biPrint = new ButtonItem();
			this.biOpen = new ButtonItem();
			this.biSave = new ButtonItem();
			this.biClose = new ButtonItem();
            this.SuspendLayout();
            // 
            // ribbonBarFile
            // 
            this.ribbonBarFile.AutoOverflowEnabled = true;
            this.ribbonBarFile.Items.AddRange(new BaseItem[]
                    {
                        this.biPrint,
                        this.biOpen,
                        this.biSave,
                        this.biClose});
            this.ribbonBarFile.Location = new System.Drawing.Point(3, 3);
            this.ribbonBarFile.MenuFocus = false;
            this.ribbonBarFile.Name = "ribbonBarFile";
            this.ribbonBarFile.Size = new System.Drawing.Size(226, 93);
            this.ribbonBarFile.Style = eDotNetBarStyle.Office2010;
            this.ribbonBarFile.TabIndex = 0;
            this.ribbonBarFile.Text = "File";
            // 
            // biPrint
            // 
            this.biPrint.Image = ((Image)(resources.GetObject("biPrint.Image")));
            this.biPrint.ImageListSizeSelection = eButtonImageListSelection.NotSet;
            this.biPrint.ImagePaddingHorizontal = 8;
            this.biPrint.ImagePosition = eImagePosition.Top;
            this.biPrint.Name = "biPrint";
            this.biPrint.SubItemsExpandWidth = 14;
            this.biPrint.Text = "Print";
            // 
            // biOpen
            // 
            this.biOpen.BeginGroup = true;
            this.biOpen.Image = ((Image)(resources.GetObject("biOpen.Image")));
            this.biOpen.ImageListSizeSelection = eButtonImageListSelection.NotSet;
            this.biOpen.ImagePaddingHorizontal = 8;
            this.biOpen.ImagePosition = eImagePosition.Top;
            this.biOpen.Name = "biOpen";
            this.biOpen.SubItemsExpandWidth = 14;
            this.biOpen.Text = "Open";
            // 
            // biSave
            // 
            this.biSave.Image = ((Image)(resources.GetObject("biSave.Image")));
            this.biSave.ImageListSizeSelection = eButtonImageListSelection.NotSet;
            this.biSave.ImagePaddingHorizontal = 8;
            this.biSave.ImagePosition = eImagePosition.Top;
            this.biSave.Name = "biSave";
            this.biSave.SubItemsExpandWidth = 14;
            this.biSave.Text = "Save";
            // 
            // biClose
            // 
            this.biClose.BeginGroup = true;
            this.biClose.Image = ((Image)(resources.GetObject("biClose.Image")));
            this.biClose.ImageListSizeSelection = eButtonImageListSelection.NotSet;
            this.biClose.ImagePaddingHorizontal = 8;
            this.biClose.ImagePosition = eImagePosition.Top;
            this.biClose.Name = "biClose";
            this.biClose.SubItemsExpandWidth = 14;
            this.biClose.Text = "Close";
            // 
            // StiRibbonDotMatrixViewUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.ribbonBarFile);
            this.Name = "StiRibbonDotMatrixViewUserControl";
            this.Size = new System.Drawing.Size(968, 336);
            this.ResumeLayout(false);

        }
    }
}

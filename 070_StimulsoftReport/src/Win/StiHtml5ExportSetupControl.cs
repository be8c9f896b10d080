/*
 * A Windows Forms user control that collects image export settings (format, resolution, quality,
 * archive compression and continuous pages) and exposes them as read-only internal properties. The
 * constructor builds the child controls, sets localized texts, picks default selections, adds
 * tooltips and then wires the layout handlers. Each property reads the live control state when
 * accessed, so callers always get the current selection.
 */
namespace Stimulsoft.Report.Win
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Controls;
    using Stimulsoft.Report.Win.Export;

    [ToolboxItem(false)]
    public class StiHtml5ExportSetupControl : UserControl
    {
        internal StiComboBox comboBoxImageResolution;
        private StiLabelInfo labelResolution;
        internal StiCheckBoxInfo checkBoxContinuousPages;
        private StiLabelInfo labelImageFormat;
        internal StiComboBox comboBoxImageFormat;
        internal StiComboBox comboBoxImageQuality;
        private StiLabelInfo labelImageQuality;
        internal StiCheckBoxInfo checkBoxCompressToArchive;
        internal StiLabel labelDpi;
        internal StiLabel labelPercent;
        private IContainer components;

        internal bool ContinuousPages =>
            this.checkBoxContinuousPages.Checked;

        internal System.Drawing.Imaging.ImageFormat ImageFormat
        {
            get
            {
                // Any text other than BMP, GIF or PNG falls through to JPEG, including the listed
                // "JPEG" item itself.
                switch (this.comboBoxImageFormat.Text)
                {
                    case "BMP":
                        return System.Drawing.Imaging.ImageFormat.Bmp;

                    case "GIF":
                        return System.Drawing.Imaging.ImageFormat.Gif;

                    case "PNG":
                        return System.Drawing.Imaging.ImageFormat.Png;
                }
                return System.Drawing.Imaging.ImageFormat.Jpeg;
            }
        }

        /// <summary>
        /// A percent sign is removed before parsing, so the selected item "200" yields 200f.
        /// </summary>
        internal float Resolution =>
            float.Parse(this.comboBoxImageResolution.Text.Replace("%", "").Trim());

        internal float ImageQuality
        {
            get
            {
                // If the text does not parse, result stays 0 and the quality is 0f; "75" gives
                // 0.75f.
                int result = 0;
                int.TryParse(this.comboBoxImageQuality.Text, out result);
                return (((float) result) / 100f);
            }
        }

        internal bool CompressToArchive =>
            this.checkBoxCompressToArchive.Checked;

        public StiHtml5ExportSetupControl()
        {
            this.InitializeComponent();
            this.Localize();
            // Default selections by index: "JPEG" as the format, "200" as the resolution and "100"
            // as the quality.
            this.comboBoxImageFormat.SelectedIndex = 0;
            this.comboBoxImageResolution.SelectedIndex = 5;
            this.comboBoxImageQuality.SelectedIndex = 3;
            this.LocalizeSuperToolTip();
            // Must follow InitializeComponent, because it reads the combo heights and subscribes
            // to their size events.
            this.DoScaling();
        }

        private void comboBoxImageResolution_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the unit label 8 scaled units to the right of the combo and 1 unit lower
            // whenever the combo is resized.
            this.labelDpi.Left = this.comboBoxImageResolution.Right + StiScale.I8;
            this.labelDpi.Top = this.comboBoxImageResolution.Top + StiScale.I1;
            this.labelDpi.Size = new Size(0x34, 0x28);
        }

        private void comboBoxImageQuality_SizeChanged(object sender, EventArgs e)
        {
            this.labelPercent.Left = this.comboBoxImageQuality.Right + StiScale.I8;
            this.labelPercent.Top = this.comboBoxImageQuality.Top + StiScale.I1;
            this.labelPercent.Size = new Size(0x34, 0x28);
        }

        private void DoScaling()
        {
            // The handlers fire only on later resizes; until then the unit labels keep their
            // designer positions.
            this.comboBoxImageResolution.SizeChanged += new EventHandler(this.comboBoxImageResolution_SizeChanged);
            this.comboBoxImageQuality.SizeChanged += new EventHandler(this.comboBoxImageQuality_SizeChanged);
            // Labels take their combo's height so the middle-aligned text lines up with it.
            this.labelImageQuality.Height = this.comboBoxImageQuality.Height;
            this.labelImageFormat.Height = this.comboBoxImageFormat.Height;
            this.labelResolution.Height = this.comboBoxImageResolution.Height;
        }

        private void Localize()
        {
            // Ampersands are replaced with underscores for the format and quality labels, but not
            // for the resolution label.
            this.labelImageFormat.Text = Loc.GetCleaned("Export", "ImageFormat").Replace("&", "_");
            this.labelImageQuality.Text = Loc.GetCleaned("Export", "ImageQuality").Replace("&", "_");
            this.labelResolution.Text = Loc.GetCleaned("Export", "ImageResolution");
            this.checkBoxCompressToArchive.Text = StiLocalization.Get("Export", "CompressToArchive");
            this.checkBoxContinuousPages.Text = StiLocalization.Get("Export", "ContinuousPages");
        }

        private void LocalizeSuperToolTip()
        {
            this.labelImageFormat.SetToolTip(StiLocalization.Get("HelpViewer", "ImageFormat"));
            this.labelResolution.SetToolTip(StiLocalization.Get("HelpViewer", "ImageResolution"));
            this.labelImageQuality.SetToolTip(StiLocalization.Get("HelpViewer", "ImageQuality"));
            this.checkBoxCompressToArchive.SetToolTip(StiLocalization.Get("HelpViewer", "CompressToArchive"));
            this.checkBoxContinuousPages.SetToolTip(StiLocalization.Get("HelpViewer", "ContinuousPages"));
        }

        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on explicit disposal, never from a finalizer.
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab order runs format, resolution, quality, compress, continuous. The combos use
        /// DropDownList style, so their Text can only be one of the listed items.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDpi = new StiLabel();
            this.comboBoxImageResolution = new StiComboBox();
            this.labelResolution = new StiLabelInfo();
            this.checkBoxContinuousPages = new StiCheckBoxInfo();
            this.labelImageFormat = new StiLabelInfo();
            this.comboBoxImageFormat = new StiComboBox();
            this.comboBoxImageQuality = new StiComboBox();
            this.labelPercent = new StiLabel();
            this.labelImageQuality = new StiLabelInfo();
            this.checkBoxCompressToArchive = new StiCheckBoxInfo();
            base.SuspendLayout();
            this.labelDpi.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelDpi.Location = new Point(0x22c, 0x40);
            this.labelDpi.Margin = new Padding(6, 0, 6, 0);
            this.labelDpi.Name = "labelDpi";
            this.labelDpi.Size = new Size(0x34, 0x30);
            this.labelDpi.TabIndex = 11;
            this.labelDpi.Text = "dpi";
            this.labelDpi.TextAlign = ContentAlignment.MiddleLeft;
            this.comboBoxImageResolution.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxImageResolution.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxImageResolution.Items.AddRange(new object[] { "10", "25", "50", "75", "100", "200", "300", "400", "500" });
            this.comboBoxImageResolution.Location = new Point(0x170, 0x40);
            this.comboBoxImageResolution.Margin = new Padding(6);
            this.comboBoxImageResolution.MaxDropDownItems = 20;
            this.comboBoxImageResolution.Name = "comboBoxImageResolution";
            this.comboBoxImageResolution.Size = new Size(180, 0x30);
            this.comboBoxImageResolution.TabIndex = 1;
            this.labelResolution.Location = new Point(0x18, 0x40);
            this.labelResolution.Margin = new Padding(6, 0, 6, 0);
            this.labelResolution.Name = "labelResolution";
            this.labelResolution.Padding = new Padding(0, 0, 0x18, 0);
            this.labelResolution.Size = new Size(0x14c, 0x30);
            this.labelResolution.TabIndex = 9;
            this.labelResolution.Text = "Image Resolution";
            this.labelResolution.TextAlign = ContentAlignment.MiddleLeft;
            this.checkBoxContinuousPages.AutoWidth = true;
            this.checkBoxContinuousPages.Location = new Point(0x18, 0x100);
            this.checkBoxContinuousPages.Margin = new Padding(6);
            this.checkBoxContinuousPages.Name = "checkBoxContinuousPages";
            this.checkBoxContinuousPages.Padding = new Padding(0, 0, 0x18, 0);
            this.checkBoxContinuousPages.Size = new Size(0xe2, 0x30);
            this.checkBoxContinuousPages.TabIndex = 4;
            this.checkBoxContinuousPages.Text = "Continuous Pages";
            this.labelImageFormat.Location = new Point(0x18, 0);
            this.labelImageFormat.Margin = new Padding(6, 0, 6, 0);
            this.labelImageFormat.Name = "labelImageFormat";
            this.labelImageFormat.Padding = new Padding(0, 0, 0x18, 0);
            this.labelImageFormat.Size = new Size(0x14c, 0x30);
            this.labelImageFormat.TabIndex = 7;
            this.labelImageFormat.Text = "Image Format";
            this.labelImageFormat.TextAlign = ContentAlignment.MiddleLeft;
            this.comboBoxImageFormat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxImageFormat.DisplayMember = "PNG";
            this.comboBoxImageFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxImageFormat.Items.AddRange(new object[] { "JPEG", "GIF", "BMP", "PNG" });
            this.comboBoxImageFormat.Location = new Point(0x170, 0);
            this.comboBoxImageFormat.Margin = new Padding(6);
            this.comboBoxImageFormat.Name = "comboBoxImageFormat";
            this.comboBoxImageFormat.Size = new Size(180, 0x30);
            this.comboBoxImageFormat.TabIndex = 0;
            this.comboBoxImageQuality.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxImageQuality.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxImageQuality.Items.AddRange(new object[] { "25", "50", "75", "100" });
            this.comboBoxImageQuality.Location = new Point(0x170, 0x80);
            this.comboBoxImageQuality.Margin = new Padding(6);
            this.comboBoxImageQuality.MaxDropDownItems = 20;
            this.comboBoxImageQuality.Name = "comboBoxImageQuality";
            this.comboBoxImageQuality.Size = new Size(180, 0x30);
            this.comboBoxImageQuality.TabIndex = 2;
            this.labelPercent.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelPercent.Location = new Point(560, 0x80);
            this.labelPercent.Margin = new Padding(6, 0, 6, 0);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new Size(0x2c, 0x30);
            this.labelPercent.TabIndex = 0x13;
            this.labelPercent.Text = "%";
            this.labelPercent.TextAlign = ContentAlignment.MiddleLeft;
            this.labelImageQuality.Location = new Point(0x18, 0x80);
            this.labelImageQuality.Margin = new Padding(6, 0, 6, 0);
            this.labelImageQuality.Name = "labelImageQuality";
            this.labelImageQuality.Padding = new Padding(0, 0, 0x18, 0);
            this.labelImageQuality.Size = new Size(0x14c, 0x30);
            this.labelImageQuality.TabIndex = 20;
            this.labelImageQuality.Text = "Image Quality";
            this.labelImageQuality.TextAlign = ContentAlignment.MiddleLeft;
            this.checkBoxCompressToArchive.AutoWidth = true;
            this.checkBoxCompressToArchive.Location = new Point(0x18, 0xc0);
            this.checkBoxCompressToArchive.Margin = new Padding(6);
            this.checkBoxCompressToArchive.Name = "checkBoxCompressToArchive";
            this.checkBoxCompressToArchive.Padding = new Padding(0, 0, 0x18, 0);
            this.checkBoxCompressToArchive.Size = new Size(0x100, 0x30);
            this.checkBoxCompressToArchive.TabIndex = 3;
            this.checkBoxCompressToArchive.Text = "Compress To Archive";
            base.AutoScaleDimensions = new SizeF(12f, 25f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.checkBoxCompressToArchive);
            base.Controls.Add(this.comboBoxImageQuality);
            base.Controls.Add(this.labelPercent);
            base.Controls.Add(this.labelImageQuality);
            base.Controls.Add(this.labelDpi);
            base.Controls.Add(this.comboBoxImageResolution);
            base.Controls.Add(this.labelResolution);
            base.Controls.Add(this.checkBoxContinuousPages);
            base.Controls.Add(this.labelImageFormat);
            base.Controls.Add(this.comboBoxImageFormat);
            base.Margin = new Padding(6);
            base.Name = "StiHtml5ExportSetupControl";
            base.Size = new Size(0x264, 320);
            base.ResumeLayout(false);
        }
    }
}

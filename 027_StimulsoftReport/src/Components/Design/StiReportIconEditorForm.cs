#if WINFORMS || WPF
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Helpers;
using System.Drawing;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using System.Drawing.Imaging;
using System.IO;
using Image = System.Drawing.Image;

namespace Stimulsoft.Report.Components.Design
{
    public class StiReportIconEditorForm : StiForm
    {
        #region Fields
        private byte[] reportIcon;
        private Image image;

        public byte[] ReportIcon
        {
            get
            {
                if (image == null)
                    return null;

                using (var ms = new MemoryStream())
                {
                    image.ConvertAndSave(ms, ImageFormat.Png);
                    ms.Flush();
                    return ms.ToArray();
                }
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.Text = StiLocalization.Get("PropertyMain", "Icon");

            this.toolTip.SetToolTip(this.buttonOpen, StiLocalization.Get("Buttons", "Open"));
            this.toolTip.SetToolTip(this.buttonRemove, StiLocalization.Get("Buttons", "Remove"));
        }

        private void DoScaling()
        {
            this.buttonOpen.Image = StiReportDesignImages.Actions.OpenFile();
            this.buttonRemove.Image = StiReportDesignImages.Actions.Remove();
        }

        internal void CheckStates()
        {
            this.buttonRemove.Enabled = this.ReportIcon != null;
        }
        #endregion

        #region Handlers
        private void This_Load(object sender, EventArgs e)
        {
            this.Load -= This_Load;

            if (reportIcon == null)
                return;

            try
            {
                this.image = StiImageHelper.IsSvg(reportIcon)
                    ? StiImageHelper.TryFromBytes(reportIcon, 200, 200)
                    : Image.FromStream(new MemoryStream(reportIcon));

                CheckStates();
                this.panelImage.Invalidate();
            }
            catch { }
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void PanelImage_DoubleClick(object sender, EventArgs e)
        {
            ButtonOpen_Click(sender, e);
        }

        private void PanelImage_Paint(object sender, PaintEventArgs e)
        {
            StiImageDialogPainter.PaintRoundedImagePlace(this.panelImage, e.Graphics, this.image, true, true, true);
        }

        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = StiFileDialogHelper.GetImageFilter();
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        if (StiMaximumResourceSizeMessageBox.Check(this, dialog.FileName))
                        {
                            this.image = StiImageHelper.FromFile(dialog.FileName, 100, 100);
                            CheckStates();
                            this.panelImage.Invalidate();
                        }
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex);
                    }
                }
            }
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            this.image = null;
            CheckStates();
            this.panelImage.Invalidate();
        }

        private void PanelImage_DragDrop(object sender, DragEventArgs e)
        {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);

            if (files == null)
                return;

            foreach (var fileName in files.Where(f => f != null))
            {
                var extension = Path.GetExtension(fileName).ToLowerInvariant();
                if (StiResourceTypeHelper.IsImageType(extension))
                {
                    if (!StiMaximumResourceSizeMessageBox.Check(this, fileName))
                        break;

                    image = StiImageHelper.TryFromFile(fileName, 200, 200);
                    CheckStates();
                    this.panelImage.Invalidate();
                    break;
                }
            }
        }

        private void PanelImage_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop, false))
                return;

            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null)
            {
                foreach (var fileName in files.Where(f => f != null))
                {
                    var extension = Path.GetExtension(fileName).ToLowerInvariant();
                    if (StiResourceTypeHelper.IsImageType(extension))
                    {
                        e.Effect = DragDropEffects.Scroll | DragDropEffects.Copy | DragDropEffects.Move;
                        return;
                    }
                }
            }

            e.Effect = DragDropEffects.None;
        }

        private void PanelImage_SizeChanged(object sender, EventArgs e)
        {
            this.panelImage.Invalidate();
        }
        #endregion

        #region override
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Designer
        private IContainer components;
        private StiButton buttonRemove;
        private StiButton buttonOpen;
        private Panel panelImage;
        private ToolTip toolTip;
        private StiButtonPanel groupLineButtons;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiToolButton separatorButtons;
        #endregion

        #region Designer
        private void InitializeComponent()
        {
            components = new Container();
            buttonRemove = new StiButton();
            buttonOpen = new StiButton();
            panelImage = new Panel();
            toolTip = new ToolTip(components);
            groupLineButtons = new StiButtonPanel();
            buttonOk = new StiButton();
            separatorButtons = new StiToolButton();
            buttonCancel = new StiButton();
            panelImage.SuspendLayout();
            groupLineButtons.SuspendLayout();
            SuspendLayout();
            //
            // buttonRemove
            //
            buttonRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonRemove.Image = StiReportDesignImages.Actions.Remove();
            buttonRemove.Location = new System.Drawing.Point(400, 36);
            buttonRemove.Name = "buttonRemove";
            buttonRemove.Size = new System.Drawing.Size(26, 27);
            buttonRemove.TabIndex = 3;
            buttonRemove.TabStop = false;
            buttonRemove.UseVisualStyleBackColor = true;
            buttonRemove.Click += ButtonRemove_Click;
            //
            // buttonOpen
            //
            buttonOpen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonOpen.Image = StiReportDesignImages.Actions.OpenFile();
            buttonOpen.Location = new System.Drawing.Point(400, 6);
            buttonOpen.Name = "buttonOpen";
            buttonOpen.Size = new System.Drawing.Size(26, 27);
            buttonOpen.TabIndex = 2;
            buttonOpen.TabStop = false;
            buttonOpen.UseVisualStyleBackColor = true;
            buttonOpen.Click += ButtonOpen_Click;
            //
            // panelImage
            //
            panelImage.AllowDrop = true;
            panelImage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelImage.Controls.Add(buttonOpen);
            panelImage.Controls.Add(buttonRemove);
            panelImage.Location = new System.Drawing.Point(12, 12);
            panelImage.Name = "panelImage";
            panelImage.Size = new System.Drawing.Size(432, 401);
            panelImage.TabIndex = 1;
            panelImage.SizeChanged += PanelImage_SizeChanged;
            panelImage.DragDrop += PanelImage_DragDrop;
            panelImage.DragOver += PanelImage_DragOver;
            panelImage.Paint += PanelImage_Paint;
            panelImage.DoubleClick += PanelImage_DoubleClick;
            //
            // groupLineButtons
            //
            groupLineButtons.Controls.Add(buttonOk);
            groupLineButtons.Controls.Add(separatorButtons);
            groupLineButtons.Controls.Add(buttonCancel);
            groupLineButtons.Dock = DockStyle.Bottom;
            groupLineButtons.Location = new System.Drawing.Point(0, 428);
            groupLineButtons.Name = "groupLineButtons";
            groupLineButtons.Size = new System.Drawing.Size(456, 50);
            groupLineButtons.TabIndex = 0;
            //
            // buttonOk
            //
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Dock = DockStyle.Right;
            buttonOk.Location = new System.Drawing.Point(286, 12);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(75, 26);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "Ok";
            buttonOk.UseVisualStyleBackColor = true;
            //
            // separatorButtons
            //
            separatorButtons.Dock = DockStyle.Right;
            separatorButtons.Location = new System.Drawing.Point(361, 12);
            separatorButtons.Name = "separatorButtons";
            separatorButtons.Size = new System.Drawing.Size(8, 26);
            separatorButtons.Style = StiToolBarButtonStyle.ThinLine;
            separatorButtons.TabIndex = 11;
            //
            // buttonCancel
            //
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Dock = DockStyle.Right;
            buttonCancel.Location = new System.Drawing.Point(369, 12);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 26);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            //
            // StiReportIconEditorForm
            //
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(456, 478);
            MinimumSize = new System.Drawing.Size(260, 280);
            Controls.Add(groupLineButtons);
            Controls.Add(panelImage);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StiReportIconEditorForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Image";
            FormClosed += This_FormClosed;
            KeyDown += This_KeyDown;
            panelImage.ResumeLayout(false);
            groupLineButtons.ResumeLayout(false);
            groupLineButtons.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        #region Constructors
        public StiReportIconEditorForm(byte[] reportIcon)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            InitializeComponent();

            if (DesignMode)
                return;

            this.reportIcon = reportIcon;

            Localize();
            DoScaling();
            CheckStates();

            StiSettings.Load();
            StiFormSettings.Load(this, false, false);

            this.ShowIcon = false;
            this.Load += This_Load;
        }
        #endregion
    }
}
#endif

/*
 * A modal dialog for choosing one image: the user picks a file with the open button or by
 * double-clicking the preview panel, or drops an image file onto the panel, and can clear it with
 * the remove button. Every change goes through the Image property, which stores the image, enables
 * or disables the remove button and repaints the panel. The constructor builds the controls first,
 * then sets the starting image, localizes captions and restores saved form settings; closing the
 * form saves those settings again.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Components.Design
{
    public class StiSimpleImageEditorForm : StiForm
    {
        #region Methods
        /// <summary>
        /// Runs after InitializeComponent, because the buttons must already exist. It overwrites
        /// the English captions set there with localized text.
        /// </summary>
        private void Localize()
        {
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.Text = StiLocalization.Get("PropertyMain", "Image");
            if (toolTip != null)
            {
                toolTip.SetToolTip(buttonOpen, StiLocalization.Get("Buttons", "Open"));
                toolTip.SetToolTip(buttonRemove, StiLocalization.Get("Buttons", "Remove"));
            }
        }
        #endregion

        #region Properties
        private Image image;
        /// <summary>
        /// Setting this, including to null, keeps the remove button's enabled state and the preview
        /// in step. The setter touches panelImage and buttonRemove, so it must not run before
        /// InitializeComponent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                CheckStates();
                panelImage.Invalidate();
            }
        }
        #endregion

        #region Methods
        private void DoScaling()
        {
            this.buttonOpen.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Small, true);
            this.buttonRemove.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small, true);
        }

        /// <summary>
        /// The remove button is enabled only while an image is held, so removing an image that is
        /// already empty can't be triggered from the UI.
        /// </summary>
        internal void CheckStates()
        {
            this.buttonRemove.Enabled = (image != null);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// A double-click on the preview takes the same path as the open button, including the size
        /// check and error handling.
        /// </summary>
        private void PanelImage_DoubleClick(object sender, EventArgs e)
        {
            this.ButtonOpen_Click(sender, e);
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Pairs with StiFormSettings.Load in the constructor, so the dialog reopens with the
            // settings saved here.
            StiFormSettings.Save(this);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so this form-level handler sees Escape
            // before the focused child control. Closing a modal form this way leaves its
            // DialogResult as Cancel.
            if ((e.KeyCode == Keys.Escape))
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void PanelImage_Paint(object sender, PaintEventArgs e)
        {
            StiImageDialogPainter.PaintRoundedImagePlace(this.panelImage, e.Graphics, this.image, true, true, true);
        }

        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFile = new OpenFileDialog())
            {
                openFile.Filter = StiFileDialogHelper.GetImageFilter();
                openFile.RestoreDirectory = true;
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // If the size check refuses the file, nothing is loaded and Image keeps
                        // its previous value. A load failure is shown to the user instead of
                        // escaping the click handler, and it also leaves Image unchanged.
                        if (StiMaximumResourceSizeMessageBox.Check(this, openFile.FileName))
                            Image = StiImageHelper.FromFile(openFile.FileName, 100, 100);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex, false, null);
                    }
                }
            }
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            Image = null;
        }

        private void PanelImage_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first non-null path with an image extension is used. The loop breaks at
            // that file even when the size check refuses it, so later files in the same drop are
            // never tried. Example: for "notes.txt" and then "photo.PNG", the first is skipped and
            // the second is checked as ".png".
            var filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (filenames != null)
            {
                foreach (string file in filenames.Where(f => f != null))
                {
                    string fileExt = Path.GetExtension(file).ToLowerInvariant();
                    if (StiResourceTypeHelper.IsImageType(fileExt))
                    {
                        if (StiMaximumResourceSizeMessageBox.Check(this, file))
                            Image = StiImageHelper.TryFromFile(file, 200, 200);

                        break;
                    }
                }
            }
        }

        private void PanelImage_DragOver(object sender, DragEventArgs e)
        {
            // Uses the same extension test as the drop handler, so the cursor shows a drop as
            // allowed exactly when the drop would find a file to try. If the data holds no file
            // list at all, Effect is left untouched.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                var filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (filenames != null)
                {
                    foreach (string file in filenames.Where(f => f != null))
                    {
                        string fileExt = Path.GetExtension(file).ToLowerInvariant();
                        if (StiResourceTypeHelper.IsImageType(fileExt))
                        {
                            e.Effect = (DragDropEffects.Scroll | DragDropEffects.Move | DragDropEffects.Copy);
                            return;
                        }
                    }
                }
                e.Effect = DragDropEffects.None;
            }
        }
        #endregion

        #region Components
        protected override void Dispose(bool disposing)
        {
            // The components container owns the tooltip, so disposing it releases the tooltip
            // along with the form.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private IContainer components = null;
        private StiButton buttonRemove;
        private StiButton buttonOpen;
        private Stimulsoft.Controls.StiPanel panelImage;
        private ToolTip toolTip;
        private StiButtonPanel groupLineButtons;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiToolButton separatorButtons;

        #region InitializeComponent
        /// <summary>
        /// The open and remove buttons sit inside the preview panel, anchored to its top-right
        /// corner. AllowDrop on the panel is what lets the drag handlers fire. AcceptButton and
        /// CancelButton map Enter and Escape to the OK and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonRemove = new StiButton();
            this.buttonOpen = new StiButton();
            this.panelImage = new Stimulsoft.Controls.StiPanel();
            this.toolTip = new ToolTip(this.components);
            this.groupLineButtons = new StiButtonPanel();
            this.buttonCancel = new StiButton();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.panelImage.SuspendLayout();
            this.groupLineButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonRemove.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small, true);
            this.buttonRemove.Location = new Point(800, 70);
            this.buttonRemove.Margin = new Padding(6);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(52, 52);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.TabStop = false;
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonOpen.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Small, true);
            this.buttonOpen.Location = new Point(800, 12);
            this.buttonOpen.Margin = new Padding(6);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new Size(52, 52);
            this.buttonOpen.TabIndex = 2;
            this.buttonOpen.TabStop = false;
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.ButtonOpen_Click);
            // 
            // panelImage
            // 
            this.panelImage.AllowDrop = true;
            this.panelImage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panelImage.Controls.Add(this.buttonOpen);
            this.panelImage.Controls.Add(this.buttonRemove);
            this.panelImage.Location = new Point(24, 24);
            this.panelImage.Margin = new Padding(6);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new Size(864, 770);
            this.panelImage.TabIndex = 1;
            this.panelImage.DragDrop += new DragEventHandler(this.PanelImage_DragDrop);
            this.panelImage.DragOver += new DragEventHandler(this.PanelImage_DragOver);
            this.panelImage.Paint += new PaintEventHandler(this.PanelImage_Paint);
            this.panelImage.DoubleClick += new System.EventHandler(this.PanelImage_DoubleClick);
            // 
            // groupLineButtons
            // 
            this.groupLineButtons.Controls.Add(this.buttonOk);
            this.groupLineButtons.Controls.Add(this.separatorButtons);
            this.groupLineButtons.Controls.Add(this.buttonCancel);
            this.groupLineButtons.Dock = DockStyle.Bottom;
            this.groupLineButtons.Location = new Point(0, 819);
            this.groupLineButtons.Margin = new Padding(6);
            this.groupLineButtons.Name = "groupLineButtons";
            this.groupLineButtons.Size = new Size(912, 100);
            this.groupLineButtons.TabIndex = 0;
            // 
            // buttonCancel
            //
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(738, 24);
            this.buttonCancel.Margin = new Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(572, 24);
            this.buttonOk.Margin = new Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(722, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.Gray;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiSimpleImageEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(912, 919);
            this.Controls.Add(this.groupLineButtons);
            this.Controls.Add(this.panelImage);
            this.KeyPreview = true;
            this.Margin = new Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(500, 510);
            this.Name = "StiSimpleImageEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Image";
            this.FormClosed += this.This_FormClosed;
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
            this.panelImage.ResumeLayout(false);
            this.groupLineButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region Constructor
        public StiSimpleImageEditorForm(Image image)
        {
            StiFormExt.InitializeNetCoreFont(this);

            // The order matters here. InitializeComponent must come before the Image setter, which
            // touches the controls. When DesignMode is true the method returns early, so the
            // image, localized text and saved settings are skipped.
            this.DoubleBuffered = true;
            InitializeComponent();
            if (DesignMode)
            {
                return;
            }
            this.Image = image;
            this.Localize();
            this.DoScaling();
            StiSettings.Load();
            StiFormSettings.Load(this, false, false);
            this.ShowIcon = false;
        }
        #endregion
    }
}

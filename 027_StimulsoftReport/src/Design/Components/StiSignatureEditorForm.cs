/*
 * Implements a modal Windows Forms dialog that edits a StiSignature in one of three modes, shown
 * as tabs: a typed name and initials in a signature font, a freehand drawing with optional text
 * and image, or a digital-signature placeholder. The constructor clones the incoming signature as
 * a snapshot, then runs Build, Localize and CalculateWindowHeight in that order, because each step
 * uses sizes or texts set by the one before. Most edits are written straight into the live
 * signature as they happen. Save encodes the freehand bitmap as PNG and closes with OK. Any other
 * close copies every edited property back from the snapshot. The Save and Load toolbar buttons
 * store the current signature in StiSignatureCache, or apply a stored item to the form.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Imaging;

using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.SignatureFonts;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.SignatureFonts;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Design.Components
{
    [ToolboxItem(false)]
    public class StiSignatureEditorForm : StiForm
    {
        #region Fields
        /// <summary>
        /// The signature being edited. Handlers change it in place, so the caller's object reflects
        /// edits before the dialog even closes.
        /// </summary>
        private StiSignature signature = null;
        /// <summary>
        /// Clone taken in the constructor before any edit. This_FormClosed copies its values back
        /// when the dialog does not end with OK.
        /// </summary>
        private StiSignature defaultSignature = null;

        /// <summary>
        /// Side length of the square each mouse event stamps onto the drawing bitmap, in unscaled
        /// bitmap pixels.
        /// </summary>
        private float panelDrawPenSize = StiScale.I1;
        /// <summary>
        /// Size-16 font for the current signature style, used by PanelPreview_Paint. It is rebuilt
        /// whenever Type.Style changes.
        /// </summary>
        private Font currentPreviewFont = null;

        /// <summary>
        /// Style chooser popup, recreated on every click of the style drop-down. It is kept so
        /// ButtonStyle_Click can hide it.
        /// </summary>
        private StiPopup popupStyles = null;
        private StiPopup popupCacheSignatures = null;

        /// <summary>
        /// Freehand layer in unscaled paint-rectangle pixels. Build always leaves it non-null,
        /// which the mouse and clear handlers rely on for Graphics.FromImage.
        /// </summary>
        private Image signatureDrawImage = null;
        /// <summary>
        /// Inserted image decoded from signature.Image.Image for painting. It stays null when there
        /// is no image or decoding fails.
        /// </summary>
        private Image signatureImage = null;
        #endregion

        #region Components
        private IContainer components = null;

        private System.Windows.Forms.ToolTip toolTip;

        #region Buttons
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiButton buttonSave;
        #endregion

        private Stimulsoft.Controls.StiTabControl tabControl;
        private Stimulsoft.Controls.StiTabPage pageType;
        private Stimulsoft.Controls.StiTabPage pageDraw;
        private Stimulsoft.Controls.StiTabPage pageDigitalSignature;

        #region pageType
        private Stimulsoft.Controls.StiLabel labelFullName;
        private Stimulsoft.Controls.StiLabel labelInitials;
        private Stimulsoft.Controls.StiTextBox textBoxFullName;
        private Stimulsoft.Controls.StiTextBox textBoxInitials;
        private Stimulsoft.Controls.StiToolButton dropDownButtonChangeStyle;
        private Stimulsoft.Controls.StiSignarureStylesPanel panelPreview;
        #endregion

        #region pageDraw
        private System.Windows.Forms.Panel toolBarSignature;
        private Stimulsoft.Controls.StiSignatureColorButtonUX buttonPaintColor;
        private Stimulsoft.Controls.StiToolButton buttonSetText;
        private Stimulsoft.Controls.StiToolButton buttonInsertImage;
        private Stimulsoft.Controls.StiToolButton buttonClear;
        private Stimulsoft.Controls.StiSignarureStylesPanel panelDraw;
        #endregion

        #region pageDigitalSignature
        private System.Windows.Forms.Panel panelDigitalSignature;
        private Stimulsoft.Controls.StiToolButton buttonSaveSignature;
        private Stimulsoft.Controls.StiToolButton buttonLoadSignature;
        private StiButtonPanel headerPanel;
        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Sets every user-visible string from StiLocalization, then sizes the text-bearing toolbar
        /// buttons to fit their translated captions.
        /// </summary>
        private void Localize()
        {
            // Form
            this.Text = StiLocalization.Get("Components", "StiSignature");

            // StiButtonPanel
            this.buttonSave.Text = StiLocalization.Get("Buttons", "Save");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            // Pages
            this.pageType.Text = StiLocalization.Get("PropertyEnum", "StiSignatureTypeType");
            this.pageDraw.Text = StiLocalization.Get("PropertyEnum", "StiSignatureTypeDraw");
            this.pageDigitalSignature.Text = StiLocalization.Get("PropertyEnum", "StiSignatureTypeDigitalSignature");

            // pageType
            this.labelFullName.Text = StiLocalization.Get("PropertyMain", "FullName");
            this.labelInitials.Text = StiLocalization.Get("PropertyMain", "Initials");
            this.dropDownButtonChangeStyle.Text = StiLocalization.Get("ChartRibbon", "Style");

            // pageDraw
            this.pageType.Text = StiLocalization.Get("PropertyEnum", "StiSignatureTypeType");
            this.pageDraw.Text = StiLocalization.Get("PropertyEnum", "StiSignatureTypeDraw");
            this.pageDigitalSignature.Text = StiLocalization.Get("PropertyEnum", "StiSignatureTypeDigitalSignature");
            this.buttonInsertImage.Text = StiLocalization.Get("Signature", "InsertImage");
            toolTip.SetToolTip(this.buttonInsertImage, StiLocalization.Get("Signature", "InsertImage"));
            this.buttonSetText.Text = StiLocalization.Get("Signature", "InsertText");
            toolTip.SetToolTip(this.buttonSetText, StiLocalization.Get("Signature", "InsertText"));
            this.buttonPaintColor.Text = StiLocalization.Get("Signature", "UseBrush");
            toolTip.SetToolTip(this.buttonPaintColor, StiLocalization.Get("Signature", "UseBrush"));

            toolTip.SetToolTip(this.buttonSaveSignature, StiLocalization.Get("Buttons", "Save"));
            toolTip.SetToolTip(this.buttonLoadSignature, StiLocalization.Get("Buttons", "Open"));

            toolTip.SetToolTip(this.buttonClear, StiLocalization.Get("Gui", "monthcalendar_clearbutton"));

            // Position buttons in toolbar
            var sizeText = TextRenderer.MeasureText(this.buttonSetText.Text, this.buttonSetText.Font);
            // Width is the measured caption plus XXI(24) and height is XXI(24), so long
            // translations widen the button instead of clipping. CalculateWindowHeight later lays
            // these buttons out again with I1 gaps.
            this.buttonSetText.Size = new Size(sizeText.Width + StiScale.XXI(24), StiScale.XXI(24));

            sizeText = TextRenderer.MeasureText(this.buttonInsertImage.Text, this.buttonInsertImage.Font);
            this.buttonInsertImage.Size = new Size(sizeText.Width + StiScale.XXI(24), StiScale.XXI(24));

            // Chains the buttons left to right from their new widths, so that one wider caption
            // pushes the following buttons along.
            this.buttonInsertImage.Left = this.buttonSetText.Right;
            this.buttonClear.Left = this.buttonInsertImage.Right;
        }

        private void DoTheming()
        {
            // Overrides the white toolbar background set in InitializeComponent with the theme
            // background.
            this.toolBarSignature.BackColor = StiUX.Background;
        }

        private void DoScaling()
        {
            // Right-aligns the style drop-down with the initials box. The drop-down has AutoSize,
            // so its width may have changed.
            this.dropDownButtonChangeStyle.Left = this.textBoxInitials.Right - this.dropDownButtonChangeStyle.Width;

            this.buttonPaintColor.Image = StiReportDesignImages.Editor.Pen(StiImageSize.Normal, true);
            this.buttonSetText.Image = StiReportDesignImages.Editor.Text(StiImageSize.Normal, true);
            this.buttonInsertImage.Image = StiReportDesignImages.Components.Image(StiImageSize.Normal, true);
            this.buttonClear.Image = StiReportDesignImages.Editor.ClearContent(StiImageSize.Normal, true);

            this.buttonSaveSignature.Image = StiReportDesignImages.Editor.ExportSignature(StiImageSize.Normal, true);
            this.buttonLoadSignature.Image = StiReportDesignImages.Editor.ImportSignature(StiImageSize.Normal, true);
        }

        /// <summary>
        /// Computes both the tab control width and height from the final panel sizes, then sizes
        /// the form to fit. It must run after Build sizes panelDraw and after Localize sizes the
        /// toolbar buttons.
        /// </summary>
        private void CalculateWindowHeight()
        {
            this.headerPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.pageType.SuspendLayout();
            this.pageDraw.SuspendLayout();
            this.pageDigitalSignature.SuspendLayout();
            this.panelDraw.SuspendLayout();
            this.panelDigitalSignature.SuspendLayout();
            this.SuspendLayout();

            // pageDraw
            this.buttonPaintColor.Top = this.buttonSetText.Top = 
                this.buttonInsertImage.Top = this.buttonClear.Top = StiScale.XXI(4);

            // Lays the toolbar out from the left with I1 gaps. This replaces the gapless chain set
            // in Localize.
            this.buttonPaintColor.Left = StiScale.I12;
            this.buttonSetText.Left = this.buttonPaintColor.Right + StiScale.I1;
            this.buttonInsertImage.Left = this.buttonSetText.Right + StiScale.I1;
            this.buttonClear.Left = this.buttonInsertImage.Right + StiScale.I1;

            // pageDigitalSignature
            this.panelDigitalSignature.Top = StiScale.I12;


            // Calculate tabControl width
            int maxWidth = this.buttonClear.Right;

            // The content width is the wider of the toolbar row and the name text box, plus an I6
            // margin.
            if (this.textBoxFullName.Right > maxWidth)
                maxWidth = this.textBoxFullName.Right;

            maxWidth += StiScale.I6;

            // A drawing panel wider than the controls sets the width itself, with I12 on each
            // side. Otherwise it is centered: content width 366 and panel width 300 give left =
            // 33, so the panel sits at I6 + 33.
            if (this.panelDraw.Width > maxWidth)
            {
                maxWidth = this.panelDraw.Width + StiScale.I12 + StiScale.I12;
                this.panelDraw.Left = StiScale.I12;
                // The digital-signature panel has the same size as panelDraw (see Build), so it
                // gets the same left position.
                this.panelDigitalSignature.Left = StiScale.I12;
            }
            else
            {
                var left = (maxWidth - this.panelDraw.Width) / 2;

                this.panelDraw.Left = StiScale.I6 + left;
                this.panelDigitalSignature.Left = StiScale.I6 + left;
            }
            maxWidth += StiScale.I2;

            this.tabControl.Width = maxWidth;


            // Calculate tabControl height
            int maxHeight = this.panelPreview.Bottom;
            // Height comes from the lower of the preview panel on the Type tab and the drawing
            // panel on the Draw tab, plus YYI(34).
            if (this.panelDraw.Bottom > maxHeight)
                maxHeight = this.panelDraw.Bottom;

            maxHeight += StiScale.YYI(34);

            this.tabControl.Height = maxHeight;

            // Position toolButtons
            this.buttonLoadSignature.Left = this.tabControl.Right - this.buttonLoadSignature.Width;
            this.buttonSaveSignature.Left = this.buttonLoadSignature.Left - this.buttonSaveSignature.Width;

            // Stretches both text boxes to end XXI(12) short of the tab control's right edge.
            var textBoxWith = this.textBoxInitials.Width = this.textBoxFullName.Width = this.tabControl.Width - StiScale.XXI(12) - this.textBoxFullName.Left;

            // Form size
            this.ClientSize = new Size(
                maxWidth + StiScale.XXI(26),
                this.tabControl.Bottom + StiScale.I12  + this.headerPanel.Height);

            this.headerPanel.ResumeLayout();
            this.panelDraw.ResumeLayout();
            this.panelDigitalSignature.ResumeLayout();
            this.tabControl.ResumeLayout();
            this.pageType.ResumeLayout();
            this.pageDraw.ResumeLayout();
            this.pageDigitalSignature.ResumeLayout();
            this.ResumeLayout();
        }

        /// <summary>
        /// Sizes the panels from the signature's paint rectangle and selects the tab that matches
        /// SignatureType. It wires all handlers and decodes the stored drawing and image into
        /// bitmaps.
        /// </summary>
        private void Build()
        {
            var paintRect = this.signature.GetPaintRectangle(true, false);

            // The panels are scaled to screen DPI, while signatureDrawImage keeps the unscaled
            // paint-rectangle size. The mouse handlers divide by StiScale.Factor to map between
            // the two.
            this.panelDraw.Width = StiScale.XXI(paintRect.Width);
            this.panelDraw.Height = StiScale.YYI(paintRect.Height);

            this.panelDigitalSignature.Width = StiScale.XXI(paintRect.Width);
            this.panelDigitalSignature.Height = StiScale.YYI(paintRect.Height);

            // Select Tab
            switch (this.signature.SignatureType)
            {
                case StiSignatureViewType.None:
                    this.tabControl.SelectedIndex = 0;
                    break;

                case StiSignatureViewType.Draw:
                    this.tabControl.SelectedIndex = 1;
                    break;

                case StiSignatureViewType.DigitalSignature:
                    this.tabControl.SelectedIndex = 2;
                    break;
            }

            // Subscribed only after the initial selection, so choosing the starting tab does not
            // run the handler. Later tab changes rewrite SignatureType.
            this.tabControl.SelectedIndexChanged += this.TabControl_SelectedIndexChanged;

            // pageDigitalSignature
            this.buttonSaveSignature.Click += this.ButtonSaveSignature_Click;
            this.buttonLoadSignature.IsDrawDropDownArrow = true;
            this.buttonLoadSignature.Click += this.ButtonLoadSignature_Click;

            // pageType

            this.dropDownButtonChangeStyle.IsDrawDropDownArrow = true;
            this.dropDownButtonChangeStyle.Click += this.DropDownButtonChangeStyle_Click;

            // The preview font comes from the current style's font family at size 16.
            currentPreviewFont = new Font(StiSignatureFontsHelper.GetFont(this.signature.Type.Style), 16);

            this.buttonPaintColor.ShowTransparent = false;
            this.buttonSetText.Click += this.ButtonSetText_Click;

            // Filled before the TextChanged handlers are attached, so loading the text does not
            // write it back to the signature.
            this.textBoxFullName.Text = this.signature.Type.FullName;
            this.textBoxInitials.Text = this.signature.Type.Initials;

            this.textBoxFullName.TextChanged += this.TextBoxFullName_TextChanged;
            this.textBoxInitials.TextChanged += this.TextBoxInitials_TextChanged;

            this.buttonInsertImage.Click += this.ButtonInsertImage_Click;
            this.buttonClear.Click += this.ButtonClear_Click;

            this.panelPreview.Paint += this.PanelPreview_Paint;


            // pageDraw
            this.panelDraw.Paint += this.PanelDraw_Paint;
            this.panelDraw.MouseMove += this.PanelDraw_MouseMove;
            this.panelDraw.MouseDown += this.PanelDraw_MouseDown;
            
            // digitalSignature
            this.panelDigitalSignature.Paint += this.PanelDigitalSignature_Paint;

            if (this.signature.SignatureImageBytes != null)
            {
                // The stored drawing is decoded here; failure to decode is handled in the catch
                // below.
                try
                {
                    // Bitmap(Image, Size) resamples the stored drawing to the current paint
                    // rectangle, whatever size it was saved at. If decoding throws, an empty
                    // bitmap of that size is used.
                    this.signatureDrawImage = new Bitmap(Image.FromStream(new MemoryStream(this.signature.SignatureImageBytes)), paintRect.Size.ToSize());
                }
                catch
                {
                    this.signatureDrawImage = new Bitmap((int)paintRect.Size.Width, (int)paintRect.Size.Height);
                }
            }
            else
            {
                // With no stored drawing, a blank bitmap of the paint-rectangle size is created,
                // so drawing can start at once.
                this.signatureDrawImage = new Bitmap((int)paintRect.Size.Width, (int)paintRect.Size.Height);
            }

            if (this.signature.Image.Image != null)
            {
                // A decoding failure leaves signatureImage null, and PanelDraw_Paint then skips
                // the image layer.
                try
                {
                    this.signatureImage = new Bitmap(Image.FromStream(new MemoryStream(this.signature.Image.Image)));
                }
                catch
                {
                }
            }

            // Attached last, after every other handler, so the restore logic runs whenever the
            // form closes.
            this.FormClosed += this.This_FormClosed;
        }
        #endregion

        #region Handles
        /// <summary>
        /// Encodes the freehand layer as PNG into SignatureImageBytes. Setting DialogResult to OK
        /// closes the modal form, and This_FormClosed then keeps the edits.
        /// </summary>
        private void ButtonSave_Click(object sender, EventArgs e)
        {
            if (this.signatureDrawImage == null)
            {
                // signatureDrawImage stays non-null after Build, so bytes are written even for an
                // untouched drawing: a transparent PNG of the paint size.
                this.signature.SignatureImageBytes = null;
            }
            else
            {
                using (var ms = new MemoryStream())
                {
                    this.signatureDrawImage.Save(ms, ImageFormat.Png);
                    this.signature.SignatureImageBytes = ms.ToArray();
                }
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Closing without OK makes This_FormClosed restore the snapshot. buttonCancel also carries
        /// DialogResult.Cancel and is the form's CancelButton, so Escape takes the same path.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handles the title-bar help button, which the constructor shows only when
        /// StiOptions.Appearance.ShowFormsHelp is set.
        /// </summary>
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Stimulsoft.Report.Help.StiHelpProvider.ShowHelpViewer
                ("user-manual/report_internals_appearance_borders_simple_borders.htm");
        }

        /// <summary>
        /// Undoes every in-place edit by copying each property back from defaultSignature whenever
        /// the result is not OK. This includes closing with the window's close box.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                this.signature.SignatureType = this.defaultSignature.SignatureType;
                this.signature.SignatureImageBytes = this.defaultSignature.SignatureImageBytes;

                this.signature.Image.Image = this.defaultSignature.Image.Image;
                this.signature.Image.Stretch = this.defaultSignature.Image.Stretch;
                this.signature.Image.AspectRatio = this.defaultSignature.Image.AspectRatio;
                this.signature.Image.VertAlignment = this.defaultSignature.Image.VertAlignment;
                this.signature.Image.HorAlignment = this.defaultSignature.Image.HorAlignment;

                this.signature.Text.Text = this.defaultSignature.Text.Text;
                this.signature.Text.HorAlignment = this.defaultSignature.Text.HorAlignment;
                this.signature.Text.VertAlignment = this.defaultSignature.Text.VertAlignment;
                this.signature.Text.Font = this.defaultSignature.Text.Font;
                this.signature.Text.Color = this.defaultSignature.Text.Color;

                this.signature.Type.FullName = this.defaultSignature.Type.FullName;
                this.signature.Type.Initials = this.defaultSignature.Type.Initials;
                this.signature.Type.Style = this.defaultSignature.Type.Style;
                this.signature.Type.CustomFont = this.defaultSignature.Type.CustomFont;
            }
        }
        #endregion
        
        #region pageDigitalSignature

        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Records the tab choice as the signature type. The cache Save/Load buttons are
            // disabled only on the digital-signature tab.
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    this.signature.SignatureType = StiSignatureViewType.None;
                    this.buttonSaveSignature.Enabled = true;
                    this.buttonLoadSignature.Enabled = true;
                    break;

                case 1:
                    this.signature.SignatureType = StiSignatureViewType.Draw;
                    this.buttonSaveSignature.Enabled = true;
                    this.buttonLoadSignature.Enabled = true;
                    break;

                case 2:
                    this.signature.SignatureType = StiSignatureViewType.DigitalSignature;
                    this.buttonSaveSignature.Enabled = false;
                    this.buttonLoadSignature.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Paints a gray placeholder with a centered red localized watermark. The text is drawn
        /// only when the panel is wider than XXI(40), inset by I12 on each side.
        /// </summary>
        private void PanelDigitalSignature_Paint(object sender, PaintEventArgs e)
        {
            var controlRect = new RectangleF(0.0f, 0.0f, this.panelDigitalSignature.ClientRectangle.Width, this.panelDigitalSignature.ClientRectangle.Height);

            using (var brush = new SolidBrush(Color.FromArgb(211, 211, 211)))
            {
                StiDrawing.FillRectangle(e.Graphics, brush, controlRect);
            }

            if (controlRect.Width > StiScale.XXI(40))
            {
                controlRect.X += StiScale.I12;
                controlRect.Width -= StiScale.I12 + StiScale.I12;

                using (var font = new Font("Segoe UI", 10))
                {
                    using (var format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        
                        e.Graphics.DrawString(StiLocalization.Get("Signature", "DigitalSignatureEmptyWatermark"), font, Brushes.Red, controlRect, format);
                    }
                }
            }
        }

        /// <summary>
        /// Stores a clone of the current signature in the cache, so the bytes written here never
        /// reach the signature being edited.
        /// </summary>
        private void ButtonSaveSignature_Click(object sender, EventArgs e)
        {
            var newSignature = (StiSignature)this.signature.Clone();

            if (this.signatureDrawImage == null)
            {
                newSignature.SignatureImageBytes = null;
            }
            else
            {
                using (var ms = new MemoryStream())
                {
                    this.signatureDrawImage.Save(ms, ImageFormat.Png);
                    newSignature.SignatureImageBytes = ms.ToArray();
                }
            }
            
            // The cached size is the drawing panel size divided by StiScale.Factor, which gives
            // unscaled units: a 450-pixel panel at factor 1.5 is stored as 300.
            var item = new StiSignatureCacheItem(
                newSignature, 
                new Size((int)(this.panelDraw.Width / StiScale.Factor), (int)(this.panelDraw.Height / StiScale.Factor)));

            // AddAndSave writes the item through StiSignatureCache. The message box then confirms
            // the save.
            StiSignatureCache.AddAndSave(item);

            MessageBox.Show(
                this,
                StiLocalization.Get("Signature", "SignatureSavedSuccessfully"),
                StiLocalization.Get("Components", "StiSignature"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
        
        /// <summary>
        /// Lists the cached signatures in a popup panel that receives this form. Its right edge
        /// lines up with the Load button's right edge, I2 pixels below it.
        /// </summary>
        private void ButtonLoadSignature_Click(object sender, EventArgs e)
        {
            var list = new List<StiSignatureCacheItem>(StiSignatureCache.Load());

            var panel = new StiCacheSignaturesPanel(this, list)
            {
                Height = StiScale.I4,
                Tag = list
            };
            panel.Fill();

            this.popupCacheSignatures = new StiPopup(panel);
            // Gives the panel its own popup, so the panel can hold a reference to the window it is
            // shown in.
            panel.Popup = this.popupCacheSignatures;

            var buttonRect = this.buttonLoadSignature.RectangleToScreen(this.buttonLoadSignature.ClientRectangle);
            
            var top = buttonRect.Bottom + StiScale.I2;

            this.popupCacheSignatures.Show(
                new Point(buttonRect.Left + buttonRect.Width - this.popupCacheSignatures.Width, top));
        }

        /// <summary>
        /// Applies a cached item to the live signature field by field, then rebuilds the dependent
        /// state: the preview font, the text boxes, both decoded bitmaps and the selected tab. All
        /// of this goes through the same in-place path, so Cancel still restores the snapshot.
        /// </summary>
        internal void LoadSignatureFromCache(StiSignatureCacheItem item)
        {
            this.signature.SignatureType = item.SignatureType;

            this.signature.Text.Text = item.TextText;
            // Cloning gives the signature its own Font instance, separate from the one held by the
            // cache item.
            this.signature.Text.Font = (Font)item.TextFont.Clone();
            this.signature.Text.Color = item.TextColor;
            this.signature.Text.HorAlignment = item.TextHorAlignment;
            this.signature.Text.VertAlignment = item.TextVertAlignment;

            this.signature.Image.Stretch = item.ImageStretch;
            this.signature.Image.AspectRatio = item.ImageAspectRatio;
            this.signature.Image.HorAlignment = item.ImageHorAlignment;
            this.signature.Image.VertAlignment = item.ImageVertAlignment;
            this.signature.Image.Image = item.ImageImage;

            this.signature.Type.FullName = item.SelectStyleFullName;
            this.signature.Type.Initials = item.SelectStyleInitials;
            this.signature.Type.Style = item.SelectStyleStyle;
            // The preview font is rebuilt right after Style changes, because PanelPreview_Paint
            // reads only currentPreviewFont.
            this.currentPreviewFont = new Font(StiSignatureFontsHelper.GetFont(this.signature.Type.Style), 16);
            this.signature.Type.CustomFont = item.SelectStyleCustomFont;

            this.signature.SignatureImageBytes = item.SignatureImageBytes;

            // The TextChanged handlers see values equal to the signature's and make no further
            // change.
            this.textBoxFullName.Text = this.signature.Type.FullName;
            this.textBoxInitials.Text = this.signature.Type.Initials;

            var paintRect = this.signature.GetPaintRectangle(true, false);

            // Resamples the cached drawing to the current paint size. If decoding throws,
            // signatureDrawImage keeps the bitmap it already held.
            if (this.signature.SignatureImageBytes != null)
            {
                try
                {
                    this.signatureDrawImage = new Bitmap(Image.FromStream(new MemoryStream(this.signature.SignatureImageBytes)), paintRect.Size.ToSize());
                }
                catch
                {
                }
            }
            else
            {
                this.signatureDrawImage = new Bitmap((int)paintRect.Size.Width, (int)paintRect.Size.Height);
            }

            if (this.signature.Image.Image != null)
            {
                try
                {
                    this.signatureImage = new Bitmap(Image.FromStream(new MemoryStream(this.signature.Image.Image)));
                }
                catch
                {
                }
            }
            else
            {
                // Unlike Build, this clears a previous image, so a cached item without an image
                // removes the old one from the canvas.
                this.signatureImage = null;
            }

            // SelectedIndexChanged is subscribed by now, so a tab change here also updates the
            // enabled state of the cache buttons.
            switch (this.signature.SignatureType)
            {
                case StiSignatureViewType.None:
                    this.tabControl.SelectedIndex = 0;
                    break;

                case StiSignatureViewType.Draw:
                    this.tabControl.SelectedIndex = 1;
                    break;

                case StiSignatureViewType.DigitalSignature:
                    this.tabControl.SelectedIndex = 2;
                    break;
            }

            this.panelPreview.Invalidate();
            this.panelDraw.Invalidate();
        }
        #endregion

        #region pageType
        /// <summary>
        /// Draws the typed signature: the full name, then the initials to its right, both
        /// vertically centered in the current style font.
        /// </summary>
        private void PanelPreview_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            var controlRect = this.panelPreview.ClientRectangle;

            StiDrawing.FillRectangle(g, StiUX.Background, controlRect);

            controlRect.Width -= 1;
            controlRect.Height -= 1;

            StiDrawing.DrawRectangle(g, StiUX.ButtonBorder, controlRect);


            var name = this.signature.Type.FullName;
            var initials = this.signature.Type.Initials;

            // With both fields empty, the localized "Full Name" label is used as sample text. If
            // it splits into exactly two words, their first letters become the initials, so "Full
            // Name" gives "FN".
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(initials))
            {
                name = StiLocalization.Get("PropertyMain", "FullName");

                var fullname = name.Split(' ');
                if (fullname != null && fullname.Length == 2)
                {
                    initials = fullname[0].Substring(0, 1) + fullname[1].Substring(0, 1);
                }
            }

            // The name starts XXI(12) in. The initials start XXI(12) after the name's measured
            // width.
            float offset = this.DisplayRectangle.X + StiScale.XXI(12);

            if (!string.IsNullOrEmpty(name))
            {
                var sizeName = g.MeasureString(name, this.currentPreviewFont);

                using (var brush = new SolidBrush(StiUX.Foreground))
                {
                    g.DrawString(name, this.currentPreviewFont, brush,
                        new RectangleF(offset, (controlRect.Height - sizeName.Height) / 2, sizeName.Width, sizeName.Height));
                }

                offset += sizeName.Width + StiScale.XXI(12);
            }

            if (!string.IsNullOrEmpty(initials))
            {
                var sizeInitials = g.MeasureString(initials, this.currentPreviewFont);
                // The initials rectangle is widened by 10 pixels beyond the measured width before
                // drawing.
                sizeInitials.Width += 10;

                using (var brush = new SolidBrush(StiUX.Foreground))
                {
                    g.DrawString(initials, this.currentPreviewFont, brush,
                        new RectangleF(offset, (controlRect.Height - sizeInitials.Height) / 2, sizeInitials.Width, sizeInitials.Height));
                }
            }
        }

        /// <summary>
        /// Builds a popup with one XXI(320) by YYI(40) button per StiSignatureStyle value, stacked
        /// from top XXI(2). Each button shows the current name and initials in its style. Panel
        /// height is the rows plus YYI(4).
        /// </summary>
        private void DropDownButtonChangeStyle_Click(object sender, EventArgs e)
        {
            var values = Enum.GetValues(typeof(StiSignatureStyle));

            var panel = new StiSignarureStylesPanel()
            {
                Width = StiScale.XXI(324),
                Height = StiScale.YYI(40) * values.Length + StiScale.YYI(4)
            };

            int top = StiScale.XXI(2);

            foreach (StiSignatureStyle style in values)
            {
                var button = new StiSignatureStyleButton(style)
                {
                    Width = StiScale.XXI(320),
                    Height = StiScale.YYI(40),
                    Left = StiScale.XXI(2),
                    Top = top
                };

                button.Click += this.ButtonStyle_Click;
                button.UpdateText(this.signature.Type.FullName, this.signature.Type.Initials);

                panel.Controls.Add(button);

                top += button.Height;
            }

            this.popupStyles = new StiPopup(panel);

            var buttonRect = this.dropDownButtonChangeStyle.RectangleToScreen(this.dropDownButtonChangeStyle.ClientRectangle);

            var top2 = buttonRect.Bottom + StiScale.I2;

            this.popupStyles.Show(
                new Point(buttonRect.Left + buttonRect.Width - this.popupStyles.Width, top2));
        }

        /// <summary>
        /// The equality check skips writes and repaints when the text already matches, as when
        /// LoadSignatureFromCache fills the box.
        /// </summary>
        private void TextBoxFullName_TextChanged(object sender, EventArgs e)
        {
            if (this.signature.Type.FullName != this.textBoxFullName.Text)
            {
                this.signature.Type.FullName = this.textBoxFullName.Text;
                this.panelPreview.Invalidate();
            }
        }

        private void TextBoxInitials_TextChanged(object sender, EventArgs e)
        {
            if (this.signature.Type.Initials != this.textBoxInitials.Text)
            {
                this.signature.Type.Initials = this.textBoxInitials.Text;
                this.panelPreview.Invalidate();
            }
        }

        /// <summary>
        /// Hides the style popup and applies the chosen style. The preview font is rebuilt only
        /// when the style actually changes.
        /// </summary>
        private void ButtonStyle_Click(object sender, EventArgs e)
        {
            this.popupStyles?.Hide();
            var button = (StiSignatureStyleButton)sender;

            if (this.signature.Type.Style != button.Style)
            {
                this.signature.Type.Style = button.Style;
                this.currentPreviewFont = new Font(StiSignatureFontsHelper.GetFont(this.signature.Type.Style), 16);
                this.panelPreview.Invalidate();
            }
        }
        #endregion

        #region pageDraw
        /// <summary>
        /// Paints the Draw tab in layers: white background and border, then the inserted image,
        /// then the text, then the freehand bitmap on top. Each later layer covers the earlier
        /// ones.
        /// </summary>
        private void PanelDraw_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            var controlRect = this.panelDraw.ClientRectangle;

            StiDrawing.FillRectangle(g, Color.White, controlRect);

            // Shrinking by one pixel keeps the right and bottom border lines inside the client
            // area. The image and freehand layers also use this reduced rectangle.
            controlRect.Width -= 1;
            controlRect.Height -= 1;

            StiDrawing.DrawRectangle(g, StiUX.ButtonBorder, controlRect);

            if (this.signatureImage != null)
            {
                // Stretch without AspectRatio fills the whole rectangle. Any other combination
                // draws a fixed-size image placed by the alignments below.
                if (this.signature.Image.Stretch && !signature.Image.AspectRatio)
                {
                    g.DrawImage(this.signatureImage, controlRect);
                }
                else
                {
                    int xStart = controlRect.X;
                    int yStart = controlRect.Y;

                    var size = new Size(signatureImage.Width, signatureImage.Height);
                    if (this.signature.Image.Stretch && this.signature.Image.AspectRatio)
                    {
                        // Stretch with AspectRatio draws a square whose side is the rectangle's
                        // shorter side, whatever the image's own proportions: a 363x59 rectangle
                        // gives 59x59.
                        var max = Math.Min(controlRect.Width, controlRect.Height);
                        size = new Size(max, max);
                    }

                    switch (this.signature.Image.HorAlignment)
                    {
                        case StiHorAlignment.Left:
                            xStart = controlRect.X;
                            break;

                        case StiHorAlignment.Center:
                            // Centering divides the free space by two, so a 100-wide image in a
                            // 363-wide rectangle starts at X + 131. An image larger than the
                            // rectangle gets a negative offset and is clipped.
                            xStart = controlRect.X + (controlRect.Width - size.Width) / 2;
                            break;

                        case StiHorAlignment.Right:
                            xStart = controlRect.Right - size.Width;
                            break;
                    }

                    switch (this.signature.Image.VertAlignment)
                    {
                        case StiVertAlignment.Top:
                            yStart = controlRect.Y;
                            break;

                        case StiVertAlignment.Center:
                            yStart = controlRect.Y + (controlRect.Height - size.Height) / 2;
                            break;


                        case StiVertAlignment.Bottom:
                            yStart = controlRect.Bottom - size.Height;
                            break;
                    }

                    g.DrawImage(this.signatureImage, new Rectangle(xStart, yStart, size.Width, size.Height));
                }
            }

            if (!string.IsNullOrEmpty(this.signature.Text.Text))
            {
                using (var brush = new SolidBrush(this.signature.Text.Color))
                {
                    using (var format = new StringFormat())
                    {
                        switch (this.signature.Text.HorAlignment)
                        {
                            case StiTextHorAlignment.Left:
                                format.Alignment = StringAlignment.Near;
                                break;

                            case StiTextHorAlignment.Center:
                                format.Alignment = StringAlignment.Center;
                                break;

                            case StiTextHorAlignment.Right:
                                format.Alignment = StringAlignment.Far;
                                break;

                            // Justified (Width) text has no GDI+ equivalent here and is drawn
                            // left-aligned.
                            case StiTextHorAlignment.Width:
                                format.Alignment = StringAlignment.Near;
                                break;
                        }

                        switch (this.signature.Text.VertAlignment)
                        {
                            case StiVertAlignment.Top:
                                format.LineAlignment = StringAlignment.Near;
                                break;

                            case StiVertAlignment.Center:
                                format.LineAlignment = StringAlignment.Center;
                                break;

                            case StiVertAlignment.Bottom:
                                format.LineAlignment = StringAlignment.Far;
                                break;
                        }

                        // The text box starts at 0,0 with the reduced size, and the signature's
                        // own font is used without DPI scaling.
                        g.DrawString(this.signature.Text.Text, this.signature.Text.Font, brush, 
                            new RectangleF(0, 0, controlRect.Width, controlRect.Height), format);
                    }
                }
            }

            if (this.signatureDrawImage != null)
            {
                // Stretching the unscaled freehand bitmap to the panel scales the strokes up to
                // screen size.
                g.DrawImage(this.signatureDrawImage, controlRect);
            }
        }

        /// <summary>
        /// Stamps one square when the brush toggle is checked. The cursor position is converted
        /// from scaled panel pixels to bitmap pixels: at factor 1.5, point (30, 15) becomes (20,
        /// 10).
        /// </summary>
        private void PanelDraw_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.buttonPaintColor.IsChecked)
            {
                var pos = this.panelDraw.PointToClient(Cursor.Position);

                pos.X = (int)(pos.X / StiScale.Factor);
                pos.Y = (int)(pos.Y / StiScale.Factor);

                using (var g = Graphics.FromImage(this.signatureDrawImage))
                {
                    using (var brush = new SolidBrush(this.buttonPaintColor.SelectedColor))
                    {
                        g.FillRectangle(brush, pos.X, pos.Y, this.panelDrawPenSize, this.panelDrawPenSize);
                    }
                }

                this.panelDraw.Invalidate();
            }
        }

        private void PanelDraw_MouseMove(object sender, MouseEventArgs e)
        {
            // Keeps painting only while the left button is held. Each move event adds one square
            // at the current cursor position.
            if (this.buttonPaintColor.IsChecked && e.Button == MouseButtons.Left)
            {
                var pos = this.panelDraw.PointToClient(Cursor.Position);

                pos.X = (int)(pos.X / StiScale.Factor);
                pos.Y = (int)(pos.Y / StiScale.Factor);

                using (var g = Graphics.FromImage(this.signatureDrawImage))
                {
                    using (var brush = new SolidBrush(this.buttonPaintColor.SelectedColor))
                    {
                        g.FillRectangle(brush, pos.X, pos.Y, this.panelDrawPenSize, this.panelDrawPenSize);
                    }
                }

                this.panelDraw.Invalidate();
            }
        }

        /// <summary>
        /// Turns the brush off, then edits signature.Image in a modal sub-editor owned by the
        /// report designer when there is one. On OK, the preview image is decoded again from the
        /// updated bytes.
        /// </summary>
        private void ButtonInsertImage_Click(object sender, EventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;

            using (var form = new StiSignatureImageEditorForm(this.signature.Image))
            {
                this.signature.Report?.Designer?.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.signatureImage = this.signature.Image.Image != null ? Image.FromStream(new MemoryStream(this.signature.Image.Image)) : null;
                    this.panelDraw.Invalidate();
                }
            }
        }

        /// <summary>
        /// Turns the brush off and opens the text sub-editor, which edits signature.Text directly.
        /// Only a repaint is needed afterwards.
        /// </summary>
        private void ButtonSetText_Click(object sender, EventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;

            using (var form = new StiSignatureTextEditorForm(this.signature.Text))
            {
                this.signature.Report?.Designer?.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.panelDraw.Invalidate();
                }
            }
        }

        /// <summary>
        /// Empties the text, the image and the stored drawing bytes, and disposes the decoded
        /// image. The drawing bitmap is cleared to transparent rather than replaced, so it keeps
        /// its size for further drawing.
        /// </summary>
        private void ButtonClear_Click(object sender, EventArgs e)
        {
            this.signature.Text.Text = string.Empty;
            this.signature.Image.Image = null;
            this.signature.SignatureImageBytes = null;

            if (this.signatureImage != null)
            {
                this.signatureImage.Dispose();
                this.signatureImage = null;
            }

            using (var g = Graphics.FromImage(this.signatureDrawImage))
            {
                g.Clear(Color.Transparent);
            }

            this.buttonPaintColor.IsChecked = false;
            this.panelDraw.Invalidate();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Disposes the designer component container (which owns the tooltip) before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Creates all controls with base-size positions, wires Save and Cancel, and sets the
        /// form's dialog properties. DoScaling, Localize and CalculateWindowHeight later move and
        /// resize many of these controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);

            #region Buttons
            this.buttonSave = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            #endregion

            this.headerPanel = new Stimulsoft.Controls.StiButtonPanel();
            this.tabControl = new Stimulsoft.Controls.StiTabControl();
            this.pageType = new Stimulsoft.Controls.StiTabPage();

            #region pageType
            this.labelFullName = new Stimulsoft.Controls.StiLabel();
            this.labelInitials = new Stimulsoft.Controls.StiLabel();
            this.textBoxFullName = new Stimulsoft.Controls.StiTextBox();
            this.textBoxInitials = new Stimulsoft.Controls.StiTextBox();
            this.dropDownButtonChangeStyle = new Stimulsoft.Controls.StiToolButton();
            this.panelPreview = new Stimulsoft.Controls.StiSignarureStylesPanel();
            #endregion

            this.pageDraw = new Stimulsoft.Controls.StiTabPage();

            #region pageDraw
            this.toolBarSignature = new System.Windows.Forms.Panel();
            this.buttonPaintColor = new StiSignatureColorButtonUX();
            this.buttonSetText = new Stimulsoft.Controls.StiToolButton();
            this.buttonInsertImage = new Stimulsoft.Controls.StiToolButton();
            this.buttonClear = new Stimulsoft.Controls.StiToolButton();
            this.panelDraw = new Stimulsoft.Controls.StiSignarureStylesPanel();
            #endregion

            this.pageDigitalSignature = new Stimulsoft.Controls.StiTabPage();

            #region pageDigitalSignature
            this.panelDigitalSignature = new System.Windows.Forms.Panel();
            this.buttonSaveSignature = new Stimulsoft.Controls.StiToolButton();
            this.buttonLoadSignature = new Stimulsoft.Controls.StiToolButton();
            #endregion
            
            this.headerPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.pageType.SuspendLayout();
            this.pageDraw.SuspendLayout();
            this.toolBarSignature.SuspendLayout();
            this.pageDigitalSignature.SuspendLayout();
            this.SuspendLayout();

            #region StiButtonPanel
            #region buttonSave
            this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSave.Location = new System.Drawing.Point(230, 12);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 24);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += this.ButtonSave_Click;
            #endregion

            #region buttonCancel
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(312, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += this.ButtonCancel_Click;
            #endregion

            #region headerPanel
            this.headerPanel.Controls.Add(this.buttonCancel);
            this.headerPanel.Controls.Add(this.buttonSave);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.headerPanel.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.headerPanel.LineStyle = Stimulsoft.Controls.StiLineStyle.Double;
            this.headerPanel.Location = new System.Drawing.Point(0, 506);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(400, 44);
            this.headerPanel.TabIndex = 3;
            #endregion
            #endregion

            #region tabControl
            #region pageType
            this.pageType.Controls.Add(this.labelFullName);
            this.pageType.Controls.Add(this.labelInitials);
            this.pageType.Controls.Add(this.textBoxFullName);
            this.pageType.Controls.Add(this.textBoxInitials);
            this.pageType.Controls.Add(this.dropDownButtonChangeStyle);
            this.pageType.Controls.Add(this.panelPreview);
            this.pageType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageType.InvisibleVisible = true;
            this.pageType.Location = new System.Drawing.Point(0, 22);
            this.pageType.Name = "pageSelectStyle";
            this.pageType.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageType.Size = new System.Drawing.Size(372, 498);
            this.pageType.TabIndex = 0;
            this.pageType.Text = "Select Style";
            this.pageType.Visible = false;

            #region Main
            #region labelFullName
            this.labelFullName.Location = new System.Drawing.Point(12, 12);
            this.labelFullName.Name = "labelFullName";
            this.labelFullName.Size = new System.Drawing.Size(120, 20);
            this.labelFullName.TabIndex = 9;
            this.labelFullName.Text = "Full Name";
            this.labelFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            #endregion

            #region labelInitials
            this.labelInitials.Location = new System.Drawing.Point(12, 46);
            this.labelInitials.Name = "labelInitials";
            this.labelInitials.Size = new System.Drawing.Size(120, 20);
            this.labelInitials.TabIndex = 10;
            this.labelInitials.Text = "Initials";
            this.labelInitials.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            #endregion

            #region textBoxFullName
            this.textBoxFullName.Location = new System.Drawing.Point(150, 12);
            this.textBoxFullName.Name = "textBoxFullName";
            this.textBoxFullName.Size = new System.Drawing.Size(210, 21);
            this.textBoxFullName.TabIndex = 0;
            #endregion

            #region textBoxInitials
            this.textBoxInitials.Location = new System.Drawing.Point(150, 46);
            this.textBoxInitials.Name = "textBoxInitials";
            this.textBoxInitials.Size = new System.Drawing.Size(210, 21);
            this.textBoxInitials.TabIndex = 1;
            #endregion

            #region dropDownButtonChangeStyle
            this.dropDownButtonChangeStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.dropDownButtonChangeStyle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dropDownButtonChangeStyle.AutoSize = true;
            this.dropDownButtonChangeStyle.Draw3DButton = false;
            this.dropDownButtonChangeStyle.HotDragDrop = false;
            this.dropDownButtonChangeStyle.Location = new Point(276, 80);
            this.dropDownButtonChangeStyle.Margin = new System.Windows.Forms.Padding(6);
            this.dropDownButtonChangeStyle.Name = "dropDownButtonChangeStyle";
            this.dropDownButtonChangeStyle.Size = new Size(84, 24);
            this.dropDownButtonChangeStyle.TabIndex = 11;
            this.dropDownButtonChangeStyle.Text = "Change Style";
            this.dropDownButtonChangeStyle.UseVisualStyleBackColor = false;
            #endregion
            #endregion

            #region panelPreview
            this.panelPreview.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panelPreview.Location = new System.Drawing.Point(12, 108);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(348, 60);
            this.panelPreview.TabIndex = 0;
            #endregion
            #endregion

            #region pageDraw
            this.pageDraw.Controls.Add(this.toolBarSignature);
            this.pageDraw.Controls.Add(this.panelDraw);
            this.pageDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDraw.InvisibleVisible = true;
            this.pageDraw.Location = new System.Drawing.Point(0, 22);
            this.pageDraw.Name = "pageDraw";
            this.pageDraw.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageDraw.Size = new System.Drawing.Size(372, 498);
            this.pageDraw.TabIndex = 1;
            this.pageDraw.Text = "Draw";
            this.pageDraw.Visible = false;

            #region toolBarSignature
            this.toolBarSignature.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.toolBarSignature.BackColor = System.Drawing.Color.White;
            this.toolBarSignature.Controls.Add(this.buttonPaintColor);
            this.toolBarSignature.Controls.Add(this.buttonSetText);
            this.toolBarSignature.Controls.Add(this.buttonInsertImage);
            this.toolBarSignature.Controls.Add(this.buttonClear);
            this.toolBarSignature.Location = new System.Drawing.Point(1, 4);
            this.toolBarSignature.Name = "toolBarSignature";
            this.toolBarSignature.Size = new System.Drawing.Size(370, 30);
            this.toolBarSignature.TabIndex = 0;

            #region buttonPaintColor
            this.buttonPaintColor.AddSeparatorAtEnd = false;
            this.buttonPaintColor.AutoSize = true;
            this.buttonPaintColor.IsChecked = false;
            this.buttonPaintColor.IsCheckelableActionButton = true;
            this.buttonPaintColor.Location = new System.Drawing.Point(4, 4);
            this.buttonPaintColor.Name = "buttonPaintColor";
            this.buttonPaintColor.SelectedColor = System.Drawing.Color.Black;
            this.buttonPaintColor.ShowColorRect = true;
            this.buttonPaintColor.ShowMoreColors = true;
            this.buttonPaintColor.ShowStandardColors = true;
            this.buttonPaintColor.ShowThemeColors = true;
            this.buttonPaintColor.ShowTransparent = true;
            this.buttonPaintColor.Size = new System.Drawing.Size(94, 24);
            this.buttonPaintColor.TabIndex = 0;
            this.buttonPaintColor.Text = "Use Brush";
            #endregion

            #region buttonSetText
            this.buttonSetText.Location = new System.Drawing.Point(100, 4);
            this.buttonSetText.Name = "buttonSetText";
            this.buttonSetText.Size = new System.Drawing.Size(94, 24);
            this.buttonSetText.TabIndex = 1;
            this.buttonSetText.Text = "Insert Text";
            #endregion

            #region buttonInsertImage
            this.buttonInsertImage.Location = new System.Drawing.Point(196, 4);
            this.buttonInsertImage.Name = "buttonInsertImage";
            this.buttonInsertImage.Size = new System.Drawing.Size(100, 24);
            this.buttonInsertImage.TabIndex = 2;
            this.buttonInsertImage.Text = "Insert Image";
            #endregion

            #region buttonClear
            this.buttonClear.BackColor = System.Drawing.Color.White;
            this.buttonClear.Location = new System.Drawing.Point(298, 4);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(24, 24);
            this.buttonClear.TabIndex = 3;
            #endregion
            #endregion

            #region panelDraw
            this.panelDraw.BackColor = System.Drawing.Color.White;
            this.panelDraw.Location = new System.Drawing.Point(4, 46);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(364, 60);
            this.panelDraw.TabIndex = 0;
            #endregion
            #endregion

            #region pageDigitalSignature
            this.pageDigitalSignature.Controls.Add(this.panelDigitalSignature);
            this.pageDigitalSignature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDigitalSignature.InvisibleVisible = true;
            this.pageDigitalSignature.Location = new System.Drawing.Point(0, 22);
            this.pageDigitalSignature.Name = "pageDigitalSignature";
            this.pageDigitalSignature.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageDigitalSignature.Size = new System.Drawing.Size(372, 498);
            this.pageDigitalSignature.TabIndex = 1;
            this.pageDigitalSignature.Text = "Digital Signature";
            this.pageDigitalSignature.Visible = false;

            #region panelDigitalSignature
            this.panelDigitalSignature.BackColor = System.Drawing.Color.White;
            this.panelDigitalSignature.Location = new System.Drawing.Point(4, 6);
            this.panelDigitalSignature.Name = "panelDigitalSignature";
            this.panelDigitalSignature.Size = new System.Drawing.Size(364, 60);
            this.panelDigitalSignature.TabIndex = 0;
            #endregion
            #endregion
            #endregion

            #region tabControl
            this.tabControl.Controls.Add(this.pageType);
            this.tabControl.Controls.Add(this.pageDraw);
            this.tabControl.Controls.Add(this.pageDigitalSignature);
            this.tabControl.Location = new System.Drawing.Point(12, 10);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Windows.Forms.Padding(0, 22, 0, 0);
            this.tabControl.Size = new System.Drawing.Size(372, 520);
            this.tabControl.TabIndex = 2;
            this.tabControl.TitleBackColor = System.Drawing.Color.White;
            #endregion

            #region Footer Buttons
            #region buttonSaveSignature
            this.buttonSaveSignature.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.buttonSaveSignature.Draw3DButton = false;
            this.buttonSaveSignature.HotDragDrop = false;
            this.buttonSaveSignature.Location = new Point(328, 7);
            this.buttonSaveSignature.Margin = new System.Windows.Forms.Padding(6);
            this.buttonSaveSignature.Name = "buttonSaveSignature";
            this.buttonSaveSignature.Size = new Size(32, 26);
            this.buttonSaveSignature.TabIndex = 11;
            this.buttonSaveSignature.UseVisualStyleBackColor = false;
            #endregion

            #region buttonLoadSignature
            this.buttonLoadSignature.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.buttonLoadSignature.Draw3DButton = false;
            this.buttonLoadSignature.HotDragDrop = false;
            this.buttonLoadSignature.Location = new Point(360, 7);
            this.buttonLoadSignature.Margin = new System.Windows.Forms.Padding(6);
            this.buttonLoadSignature.Name = "buttonLoadSignature";
            this.buttonLoadSignature.Size = new Size(32, 26);
            this.buttonLoadSignature.TabIndex = 11;
            this.buttonLoadSignature.UseVisualStyleBackColor = false;
            #endregion
            #endregion

            #region Form
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(400, 550);
            this.Controls.Add(this.buttonLoadSignature);
            this.Controls.Add(this.buttonSaveSignature);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.HelpButton = false;
            this.Name = "StiSignatureEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Signature Editor";
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += this.This_HelpButtonClicked;
            #endregion

            this.headerPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.pageType.ResumeLayout(false);
            this.pageType.PerformLayout();
            this.pageDraw.ResumeLayout(false);
            this.toolBarSignature.ResumeLayout(false);
            this.pageDigitalSignature.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Constructors
        public StiSignatureEditorForm(StiSignature signature)
        {
            this.DoubleBuffered = true;

            this.InitializeComponent();

            // In the designer there is no signature to edit, so only the layout is built.
            if (this.DesignMode) return;

            // The snapshot must be cloned here, before Build or any handler can change the
            // signature.
            this.signature = signature;
            //clone to default
            this.defaultSignature = (StiSignature)this.signature.Clone();

            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

            this.DoTheming();
            this.DoScaling();

            // Build must precede CalculateWindowHeight, because the panel sizes it sets drive the
            // window width and height.
            this.Build();
            // Localize runs after Build and before layout so that button widths measured from
            // translated captions count toward the final size.
            this.Localize();

            this.CalculateWindowHeight();
        }
        #endregion
    }
}

/*
 * Runs a modal dialog that lets the user fill in each electronic signature of a report, one after
 * another. A signature is filled either by typing a full name and initials in a chosen signature
 * font, or by drawing strokes on a canvas that can also hold a text and an image. The constructor
 * wires the handlers and calls ShowNext to load the first signature. ShowNext and ShowBack save
 * the canvas into the current signature with ApplySignatureData, move to a neighbouring index,
 * then call Build to load the controls from the new signature and highlight it in the viewer.
 * Mouse events collect stroke points, and UpdateDrawImage bakes them into a fixed 740x220 bitmap
 * that is stored on the signature as PNG bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Win.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Win;
using Stimulsoft.Report.Win.Images;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.SignatureFonts;
using Stimulsoft.Report.Help;
using Stimulsoft.Base.SignatureFonts;

namespace Stimulsoft.Report.Viewer
{
    [ToolboxItem(false)]
    public class StiSetSignaturesForm : StiForm
    {
        #region Fields
        /// <summary>
        /// Viewer showing the report; it is scrolled, highlighted and refreshed whenever the edited
        /// signature or its content changes.
        /// </summary>
        private StiViewerControl viewerControl;
        /// <summary>
        /// List passed in by the caller. The form edits these items in place and navigates by each
        /// item's index in this list.
        /// </summary>
        private List<StiElectronicSignature> signatures;
        /// <summary>
        /// Null until the first ShowNext call. After that it holds the signature being edited, and
        /// every handler reads and writes it directly.
        /// </summary>
        private StiElectronicSignature currentSignature;
        /// <summary>
        /// Font for the name preview, rebuilt at 16 points from the signature style by Build,
        /// LoadSignatureFromCache and ButtonStyle_Click.
        /// </summary>
        private Font currentPreviewFont;
        /// <summary>
        /// Style list popup, kept so ButtonStyle_Click can hide it after a choice.
        /// </summary>
        private StiPopup popupStyles;
        private StiPopup popupCacheSignatures;
        /// <summary>
        /// Canvas of committed strokes, always created at 740x220, twice the 370x110 design size of
        /// panelDraw. PanelDraw_Paint stretches it onto the panel.
        /// </summary>
        private Image signatureDrawImage;
        /// <summary>
        /// Image decoded from the signature's image bytes at its own size, drawn under the text and
        /// strokes.
        /// </summary>
        private Image signatureImage;
        /// <summary>
        /// Stroke width in UI-scaled pixels, used for both the live stroke and the committed one.
        /// </summary>
        private float panelDrawPenSize = StiScaleUI.I2;
        /// <summary>
        /// Points of the stroke in progress, in panelDraw client coordinates. UpdateDrawImage
        /// empties this list once the stroke is baked into signatureDrawImage.
        /// </summary>
        private List<Point> drawPoints = new List<Point>();
        #endregion

        #region Methods
        /// <summary>
        /// Sets the localized captions. The style button has AutoWidth set, so its width can change
        /// with the translated text; the last step moves it back so its right edge lines up with
        /// the preview panel's right edge.
        /// </summary>
        private void Localize()
        {
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.buttonSign.Text = StiLocalization.GetCleaned("Buttons", "Sign");
            this.buttonBack.Text = StiLocalization.GetCleaned("Wizards", "ButtonBack");
            this.buttonNext.Text = StiLocalization.GetCleaned("Wizards", "ButtonNext");
            this.pageType.Text = StiLocalization.Get("PropertyEnum", "StiSignatureTypeType");
            this.pageDraw.Text = StiLocalization.Get("PropertyEnum", "StiSignatureTypeDraw");
            this.labelFullName.Text = StiLocalization.Get("PropertyMain", "FullName");
            this.labelInitials.Text = StiLocalization.Get("PropertyMain", "Initials");
            this.dropDownButtonChangeStyle.Text = StiLocalization.Get("ChartRibbon", "Style");
            this.toolTip.SetToolTip(this.buttonInsertImage, StiLocalization.Get("Signature", "InsertImage"));
            this.toolTip.SetToolTip(this.buttonInsertText, StiLocalization.Get("Signature", "InsertText"));
            this.buttonPaintColor.Text = StiLocalization.Get("Signature", "UseBrush");
            this.toolTip.SetToolTip(this.buttonPaintColor, StiLocalization.Get("Signature", "UseBrush"));
            this.toolTip.SetToolTip(this.buttonSaveSignature, StiLocalization.Get("Buttons", "Save"));
            this.toolTip.SetToolTip(this.buttonLoadSignature, StiLocalization.Get("Buttons", "Open"));
            this.toolTip.SetToolTip(this.buttonClear, StiLocalization.Get("Gui", "monthcalendar_clearbutton"));
            this.dropDownButtonChangeStyle.Left = this.panelPreview.Right - this.dropDownButtonChangeStyle.Width;
        }

        /// <summary>
        /// The list must hold at least one signature, because ShowNext reads index 0 on its first
        /// call.
        /// </summary>
        public StiSetSignaturesForm(StiViewerControl viewerControl, List<StiElectronicSignature> signatures)
        {
            // Double buffering reduces flicker, since both panels are repainted on every mouse
            // move while drawing.
            this.DoubleBuffered = true;

            InitializeComponent();

            // In the designer, the form stops here without wiring runtime handlers or loading
            // data.
            if (DesignMode)
                return;

            this.viewerControl = viewerControl;
            this.signatures = signatures;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.buttonLoadSignature.ShowArrow = true;
            this.dropDownButtonChangeStyle.ShowArrow = true;

            this.buttonSaveSignature.Click += new EventHandler(ButtonSaveSignature_Click);
            this.buttonLoadSignature.Click += new EventHandler(ButtonLoadSignature_Click);
            this.dropDownButtonChangeStyle.Click += new EventHandler(DropDownButtonChangeStyle_Click);
            this.dropDownButtonChangeStyle.KeyPress += new KeyPressEventHandler(DropDownButtonChangeStyle_KeyPress);
            this.buttonInsertText.Click += new EventHandler(ButtonSetText_Click);
            this.buttonInsertImage.Click += new EventHandler(ButtonInsertImage_Click);
            this.buttonClear.Click += new EventHandler(ButtonClear_Click);
            this.panelPreview.Paint += new PaintEventHandler(PanelPreview_Paint);
            this.panelDraw.Paint += new PaintEventHandler(PanelDraw_Paint);
            this.panelDraw.MouseMove += new MouseEventHandler(PanelDraw_MouseMove);
            this.panelDraw.MouseDown += new MouseEventHandler(PanelDraw_MouseDown);
            this.panelDraw.MouseUp += new MouseEventHandler(PanelDraw_MouseUp);
            this.panelDraw.MouseHover += new EventHandler(PanelDraw_MouseHover);

            // Restores the pen colour saved by This_FormClosed as a hex string in the user
            // settings.
            string selectedColor = StiSettings.GetStr("ElectronicSignatureEditorForm", "DrawColor", "");
            if (!string.IsNullOrEmpty(selectedColor))
            {
                Color clr = StiColor.Get(selectedColor);
                // A stored colour with zero alpha is made fully opaque with the same RGB, so the
                // pen never draws invisibly.
                if (clr.A == 0)
                    clr = Color.FromArgb(255, clr);
                this.buttonPaintColor.SelectedColor = clr;
            }

            // With only one signature there is nowhere to navigate, so Back and Next are hidden
            // and the title in ShowNext omits the counter.
            if (signatures.Count == 1)
            {
                this.buttonBack.Visible = false;
                this.buttonNext.Visible = false;
            }

            Localize();
            DoTheming();
            DoScaling();
            // ShowNext comes last because it needs the localized texts and the scaled images
            // already in place. With currentSignature still null, it loads index 0.
            ShowNext();

            this.FormClosed += new FormClosedEventHandler(This_FormClosed);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Moves the pending stroke from drawPoints onto the persistent canvas and stores the
        /// canvas on the signature as PNG.
        /// </summary>
        private void UpdateDrawImage()
        {
            // Nothing to commit, for example when the mouse hovers or is released without a stroke
            // being drawn.
            if (this.drawPoints.Count == 0)
                return;

            var scaledPoints = new Point[this.drawPoints.Count];
            for (var i = 0; i < this.drawPoints.Count; i++)
            {
                var point = this.drawPoints[i];
                // Converts panel coordinates to canvas coordinates by removing the UI scale and
                // doubling. At Factor 1.5, panel point (150, 75) becomes (200, 100) on the 740x220
                // canvas. PanelDraw_Paint stretches the canvas back down, so the stroke appears
                // where it was drawn.
                scaledPoints[i] = new Point((int)(point.X / StiScaleUI.Factor * 2), (int)(point.Y / StiScaleUI.Factor * 2));
            }

            // Cleared before drawing, so PanelDraw_Paint stops drawing this stroke as a live path
            // once it is part of the canvas.
            this.drawPoints.Clear();

            using (Graphics g = Graphics.FromImage(this.signatureDrawImage))
            {
                // The quality settings are saved and restored around the stroke, so they apply to
                // this path only.
                var state = g.Save();
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = CompositingQuality.HighQuality;

                using (Pen pen = new Pen(this.buttonPaintColor.SelectedColor, this.panelDrawPenSize))
                using (var path = new GraphicsPath())
                {
                    path.AddLines(scaledPoints);
                    g.DrawPath(pen, path);
                }

                g.Restore(state);
            }

            if (this.signatureDrawImage == null)
            {
                this.currentSignature.Draw.Image = null;
            }
            else
            {
                // Same PNG serialization as in ApplySignatureData, so Draw.Image matches the
                // canvas after every stroke.
                using (var memoryStream = new MemoryStream())
                {
                    this.signatureDrawImage.ConvertAndSave(memoryStream, ImageFormat.Png);

                    this.currentSignature.Draw.Image = memoryStream.ToArray();
                }
            }

            this.panelDraw.Invalidate();
        }

        private void DoTheming()
        {
            // Replaces the designer's white toolbar background with the current theme colour.
            this.toolBarSignature.BackColor = StiUX.Background;
        }

        private void DoScaling()
        {
            this.buttonPaintColor.Image = StiReportViewerImages.Editor.Pen(default(StiImageSize), true);
            this.buttonInsertText.Image = StiReportViewerImages.Editor.Text(default(StiImageSize), true);
            this.buttonInsertImage.Image = StiReportImages.Components.Image(default(StiImageSize), true);
            this.buttonClear.Image = StiReportViewerImages.Editor.ClearContent(default(StiImageSize), true);

            this.buttonSaveSignature.Image = StiReportViewerImages.Editor.Set(default(StiImageSize), true);
            this.buttonLoadSignature.Image = StiReportViewerImages.Editor.Get(default(StiImageSize), true);
        }

        /// <summary>
        /// On the Type tab, saving to the cache needs a full name or initials. On the Draw tab it
        /// is always allowed. Any other tab index leaves the button unchanged.
        /// </summary>
        private void UpdateSaveSignatureState()
        {
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    if (string.IsNullOrEmpty(this.textBoxFullName.Text) && string.IsNullOrEmpty(this.textBoxInitials.Text))
                        this.buttonSaveSignature.Enabled = false;
                    else
                        this.buttonSaveSignature.Enabled = true;

                    break;

                case 1:
                    this.buttonSaveSignature.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Loads the controls and working images from currentSignature. It must run after every
        /// change of currentSignature.
        /// </summary>
        private void Build()
        {
            // Handlers are detached so setting SelectedIndex and the text boxes here does not
            // write back into the signature. On the first call from the constructor they are not
            // attached yet, and removing them does nothing.
            this.tabControl.SelectedIndexChanged -= TabControl_SelectedIndexChanged;
            this.textBoxFullName.TextChanged -= TextBoxFullName_TextChanged;
            this.textBoxInitials.TextChanged -= TextBoxInitials_TextChanged;

            switch (this.currentSignature.Mode)
            {
                case StiSignatureMode.Type:
                    this.tabControl.SelectedIndex = 0;
                    break;

                // Draw mode starts with the brush on, so the user can draw right away.
                case StiSignatureMode.Draw:
                    this.tabControl.SelectedIndex = 1;
                    this.buttonPaintColor.IsChecked = true;
                    break;
            }

            this.currentPreviewFont = new Font(StiSignatureFontsHelper.GetFont(this.currentSignature.Type.Style), 16f);
            this.textBoxFullName.Text = this.currentSignature.Type.FullName;
            this.textBoxInitials.Text = this.currentSignature.Type.Initials;

            // Both working images are reset, so a failed decode below leaves them null instead of
            // showing the previous signature's content.
            this.signatureDrawImage = null;
            this.signatureImage = null;

            if (this.currentSignature.Draw.Image != null)
            {
                try
                {
                    // The stored drawing is resized to the fixed canvas size whatever size it was
                    // saved at.
                    this.signatureDrawImage = new Bitmap(Image.FromStream(new MemoryStream(this.currentSignature.Draw.Image)), new Size(740, 220));
                }
                catch
                {
                }
            }
            else
            {
                // No stored drawing: a new blank 740x220 bitmap, which starts transparent.
                this.signatureDrawImage = new Bitmap(740, 220);
            }

            if (this.currentSignature.Image.Image != null)
            {
                try
                {
                    // The inserted image keeps its own size here; PanelDraw_Paint applies stretch
                    // and alignment when painting.
                    this.signatureImage = new Bitmap(Image.FromStream(new MemoryStream(this.currentSignature.Image.Image)));
                }
                catch
                {
                }
            }
            else
            {
                this.signatureImage = null;
            }

            // Reattached only after all controls show the new signature's values.
            this.tabControl.SelectedIndexChanged += TabControl_SelectedIndexChanged;
            this.textBoxFullName.TextChanged += TextBoxFullName_TextChanged;
            this.textBoxInitials.TextChanged += TextBoxInitials_TextChanged;
            this.panelDraw.Invalidate();
            this.panelPreview.Invalidate();

            UpdateSaveSignatureState();
        }

        /// <summary>
        /// Saves the current signature, marks it as signed and moves to the next index. Next is
        /// disabled on the last item, so index + 1 stays in range.
        /// </summary>
        private void ShowNext()
        {
            if (this.currentSignature != null)
            {
                ApplySignatureData();
            }

            StiElectronicSignature next;
            var index = 0;

            if (this.currentSignature == null)
            {
                next = this.signatures[0];
            }
            else
            {
                // Going forward marks the signature being left as signed. ShowBack does not do
                // this.
                this.currentSignature.AlreadySigned = true;
                index = this.signatures.IndexOf(this.currentSignature) + 1;
                next = this.signatures[index];
            }

            // The counter uses index + 1. For example, moving from index 1 of 3 gives index 2, and
            // the title shows 3 of 3.
            this.Text = this.signatures.Count == 1 ? StiLocalization.Get("Components", "StiSignature") : string.Format(StiLocalization.Get("Cloud", "NofM"), StiLocalization.Get("Components", "StiSignature"), index + 1, this.signatures.Count);

            this.currentSignature = next;
            Build();

            UpdateButtonsState();

            this.viewerControl.ScrollToComponent(this.currentSignature);

            ShowHighlights();
        }

        /// <summary>
        /// Moves to the previous signature after saving the current one. Back is disabled at index
        /// 0, so the index stays at 0 or above.
        /// </summary>
        private void ShowBack()
        {
            if (this.currentSignature != null)
            {
                ApplySignatureData();
            }

            var index = this.signatures.IndexOf(this.currentSignature) - 1;
            this.currentSignature = this.signatures[index];
            // Always shows the counter, because Back is hidden when the list has only one
            // signature.
            this.Text = string.Format(StiLocalization.Get("Cloud", "NofM"), StiLocalization.Get("Components", "StiSignature"), index + 1, this.signatures.Count);

            Build();

            UpdateButtonsState();

            this.viewerControl.ScrollToComponent(this.currentSignature);

            ShowHighlights();
        }

        /// <summary>
        /// Writes the canvas into the signature as PNG bytes, or clears the drawing when there is
        /// no canvas. It then repaints the viewer so the page shows the new data.
        /// </summary>
        private void ApplySignatureData()
        {
            if (this.signatureDrawImage == null)
            {
                this.currentSignature.Draw.Image = null;
            }
            else
            {
                using (var memoryStream = new MemoryStream())
                {
                    this.signatureDrawImage.ConvertAndSave(memoryStream, ImageFormat.Png);

                    this.currentSignature.Draw.Image = memoryStream.ToArray();
                }
            }

            this.viewerControl.Invalidate();
        }

        /// <summary>
        /// Gives exactly one signature, the current one, the Cell highlight and clears all the
        /// others.
        /// </summary>
        private void ShowHighlights()
        {
            foreach (var signature in this.signatures)
            {
                signature.HighlightState = signature == this.currentSignature ? StiHighlightState.Cell : StiHighlightState.None;
            }
            
            // CurrentPrintPage is 1-based: a signature on the rendered page at index 2 selects
            // page 3.
            this.viewerControl.CurrentPrintPage = this.currentSignature.Report.RenderedPages.IndexOf(this.currentSignature.Page) + 1;
            this.viewerControl.ScrollToComponent(this.currentSignature);
            this.viewerControl.View.Refresh();
        }

        /// <summary>
        /// Runs on close so no signature stays highlighted in the viewer.
        /// </summary>
        private void RemoveHighlights()
        {
            foreach (var signature in this.signatures)
            {
                signature.HighlightState = StiHighlightState.None;
            }
        }

        /// <summary>
        /// With 3 signatures, index 0 enables only Next, index 1 enables both, and index 2 enables
        /// only Back.
        /// </summary>
        private void UpdateButtonsState()
        {
            var index = this.signatures.IndexOf(this.currentSignature);
            this.buttonBack.Enabled = index > 0;
            this.buttonNext.Enabled = index < this.signatures.Count - 1;

        }

        /// <summary>
        /// Runs for both Sign and Cancel. It persists the pen colour that the constructor reads
        /// back.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {           
            StiSettings.Set("ElectronicSignatureEditorForm", "DrawColor", this.buttonPaintColor.SelectedColor.ToHex());
            StiSettings.Save();

            RemoveHighlights();
        }

        private void This_NextClick(object sender, EventArgs e)
        {
            ShowNext();
        }

        private void This_BackClick(object sender, EventArgs e)
        {
            ShowBack();
        }

        /// <summary>
        /// Handles Sign. Only the current signature needs saving here; earlier ones were saved when
        /// the user navigated away from them.
        /// </summary>
        private void This_FinishClick(object sender, EventArgs e)
        {
            if (this.currentSignature != null)
            {
                this.currentSignature.AlreadySigned = true;
                ApplySignatureData();
            }

            //needful for getting new canvas data and build again
            this.viewerControl.Refresh();
            this.viewerControl.View.Refresh();

            // Setting DialogResult closes the modal form with OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.SimpleBorders);
        }

        /// <summary>
        /// Attached only outside Build, so it runs for tab changes made by the user or by
        /// LoadSignatureFromCache. The selected tab decides the signature's Mode.
        /// </summary>
        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    this.currentSignature.Mode = StiSignatureMode.Type;
                    break;

                case 1:
                    this.currentSignature.Mode = StiSignatureMode.Draw;
                    this.buttonPaintColor.IsChecked = true;
                    break;
            }

            UpdateSaveSignatureState();
        }

        /// <summary>
        /// Stores a snapshot of the current signature in the signature cache. Strokes are included
        /// because UpdateDrawImage updates Draw.Image after each stroke.
        /// </summary>
        private void ButtonSaveSignature_Click(object sender, EventArgs e)
        {
            var newCacheItem = new StiSignatureCacheItem(this.currentSignature);
            StiSignatureCache.AddAndSave(newCacheItem);
            StiMessageBox.Show(this, StiLocalization.Get("Signature", "SignatureSavedSuccessfully"), StiLocalization.Get("Components", "StiSignature"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shows saved signatures in a popup under the load button.
        /// </summary>
        private void ButtonLoadSignature_Click(object sender, EventArgs e)
        {
            var signatures = new List<StiSignatureCacheItem>(StiSignatureCache.Load());

            var panelForm = new StiCacheSignaturesPanel(this, signatures)
            {
                Height = StiScaleUI.I4,
                AutoScroll = true,
                Tag = signatures
            };

            if (signatures != null && signatures.Count > 0)
            {
                // With saved items the popup is 370 + 20 scaled pixels wide, so 390 at Factor 1,
                // with a height limit of 600 scaled pixels. With no items it gets a fixed 300x100
                // size.
                var width = StiScaleUI.XXI(370);
                width += StiScaleUI.XXI(20);

                panelForm.Width = width;
                if (panelForm.Height > StiScaleUI.XXI(600))
                    panelForm.Height = StiScaleUI.XXI(600);
            }
            else
            {
                panelForm.Width = StiScaleUI.XXI(300);
                panelForm.Height = StiScaleUI.YYI(100);
            }
            panelForm.Fill();

            this.popupCacheSignatures = new StiPopup(panelForm);
            // The panel is given the popup that hosts it.
            panelForm.Popup = this.popupCacheSignatures;

            var ownerRect = this.buttonLoadSignature.RectangleToScreen(this.buttonLoadSignature.ClientRectangle);
            var y = ownerRect.Bottom + StiScaleUI.I2;
            // Right-aligns the popup with the button, 2 scaled pixels below it. For a button
            // spanning screen x 500 to 537 and a 390-wide popup, the left edge is 147.
            this.popupCacheSignatures.Show(new Point(ownerRect.Left + ownerRect.Width - this.popupCacheSignatures.Width, y));
        }

        /// <summary>
        /// Copies every setting of a cache item into the current signature, then reloads the
        /// working images and the tab the same way Build does.
        /// </summary>
        internal void LoadSignatureFromCache(StiSignatureCacheItem item)
        {
            this.currentSignature.Mode = item.SignatureType;

            this.currentSignature.Text.Text = item.TextText;

            if (item.TextFont != null)
            {
                // The font is cloned so the signature and the cache item do not share one Font
                // instance.
                this.currentSignature.Text.Font = (Font)item.TextFont.Clone();
            }
            this.currentSignature.Text.Color = item.TextColor;
            this.currentSignature.Text.HorAlignment = item.TextHorAlignment;
            this.currentSignature.Text.VertAlignment = item.TextVertAlignment;

            this.currentSignature.Image.Stretch = item.ImageStretch;
            this.currentSignature.Image.AspectRatio = item.ImageAspectRatio;
            this.currentSignature.Image.HorAlignment = item.ImageHorAlignment;
            this.currentSignature.Image.VertAlignment = item.ImageVertAlignment;
            this.currentSignature.Image.Image = item.ImageImage;

            this.currentSignature.Type.FullName = item.SelectStyleFullName;
            this.currentSignature.Type.Initials = item.SelectStyleInitials;
            this.currentSignature.Type.Style = item.SelectStyleStyle;
            this.currentPreviewFont = new Font(StiSignatureFontsHelper.GetFont(this.currentSignature.Type.Style), 16f);
            this.currentSignature.Type.CustomFont = item.SelectStyleCustomFont;
            this.currentSignature.Draw.Image = item.SignatureImageBytes;

            // Handlers stay attached here. The text handlers find the values already equal and
            // write nothing, but they refresh the Save button state.
            this.textBoxFullName.Text = this.currentSignature.Type.FullName;
            this.textBoxInitials.Text = this.currentSignature.Type.Initials;

            var paintRect = this.currentSignature.GetPaintRectangle(true, false);

            if (this.currentSignature.Draw.Image != null)
            {
                try
                {
                    // Here the drawing is sized to the same fixed canvas used by Build. A failed
                    // decode leaves the previous canvas in place.
                    this.signatureDrawImage = new Bitmap(Image.FromStream(new MemoryStream(this.currentSignature.Draw.Image)), new Size(740, 220));
                }
                catch
                {
                }
            }
            else
            {
                this.signatureDrawImage = new Bitmap(740, 220);
            }

            // Unlike the drawing, a missing image clears signatureImage, so an image from the
            // previous content does not stay on the canvas.
            if (this.currentSignature.Image.Image != null)
            {
                try
                {
                    this.signatureImage = new Bitmap(Image.FromStream(new MemoryStream(this.currentSignature.Image.Image)));
                }
                catch
                {
                }
            }
            else
            {
                this.signatureImage = null;
            }

            // Changing SelectedIndex fires TabControl_SelectedIndexChanged, which sets the same
            // Mode again and, for Draw, turns on the brush.
            switch (this.currentSignature.Mode)
            {
                case StiSignatureMode.Type:
                    this.tabControl.SelectedIndex = 0;
                    break;

                case StiSignatureMode.Draw:
                    this.tabControl.SelectedIndex = 1;
                    break;
            }

            this.panelPreview.Invalidate();
            this.panelDraw.Invalidate();
        }

        /// <summary>
        /// Draws the full name and initials side by side in the preview font, each centred
        /// vertically. When both are empty, the localized Full Name caption is shown as a
        /// placeholder.
        /// </summary>
        private void PanelPreview_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            var r = this.panelPreview.ClientRectangle;

            StiImageDialogPainter.Paint(r, g, null, false, true, false, true, true, null, true, null);

            string fullNameText = this.currentSignature.Type.FullName;
            string initialsText = this.currentSignature.Type.Initials;

            if (string.IsNullOrEmpty(fullNameText) && string.IsNullOrEmpty(initialsText))
                fullNameText = StiLocalization.Get("PropertyMain", "FullName");

            // Text starts 12 scaled pixels in; each piece is drawn at its measured size.
            float x = this.DisplayRectangle.X + StiScaleUI.XXI(12);

            if (!string.IsNullOrEmpty(fullNameText))
            {
                // Vertical centring example: a 60-pixel-high panel and 24-pixel-high text give a
                // top of 18.
                var textSize = g.MeasureString(fullNameText, this.currentPreviewFont);

                using (var brush = new SolidBrush(StiUX.Foreground))
                    g.DrawString(fullNameText, this.currentPreviewFont, brush, new RectangleF(x, (r.Height - textSize.Height) / 2, textSize.Width, textSize.Height));

                // Leaves a 12 scaled pixel gap before the initials.
                x += textSize.Width + StiScaleUI.XXI(12);
            }

            if (!string.IsNullOrEmpty(initialsText))
            {
                var textSize = g.MeasureString(initialsText, this.currentPreviewFont);

                using (var brush = new SolidBrush(StiUX.Foreground))
                    g.DrawString(initialsText, this.currentPreviewFont, brush, new RectangleF(x, (r.Height - textSize.Height) / 2, textSize.Width, textSize.Height));
            }
        }

        /// <summary>
        /// The space key closes the button's own drop-down and opens the style list instead, just
        /// as a click does.
        /// </summary>
        private void DropDownButtonChangeStyle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ' ')
            {
                this.dropDownButtonChangeStyle.ClosePopup();
                DropDownButtonChangeStyle_Click(sender, e);
            }
        }

        /// <summary>
        /// Builds the style list: one button per StiSignatureStyle value, each previewing the
        /// current name and initials in that style, with the current style checked.
        /// </summary>
        private void DropDownButtonChangeStyle_Click(object sender, EventArgs e)
        {
            Array signatureStyles = Enum.GetValues(typeof(StiSignatureStyle));
            // The panel height is 40 scaled pixels per style plus 4. With 4 styles at Factor 1, it
            // is 164.
            var panel = new StiPanel()
            {
                AllowDrawBorder = true,
                Width = StiScaleUI.XXI(324),
                Height = StiScaleUI.YYI(40) * signatureStyles.Length + StiScaleUI.YYI(4)
            };

            int top = StiScaleUI.XXI(2);

            // The flag flips after each button, so consecutive rows get alternating looks.
            bool isAlternative = true;
            foreach (var signatureStyle in signatureStyles)
            {
                var button = new StiSignatureStyleButton((StiSignatureStyle)signatureStyle, isAlternative)
                {
                    IsChecked = this.currentSignature.Type.Style == (StiSignatureStyle)signatureStyle,
                    Width = StiScaleUI.XXI(320),
                    Height = StiScaleUI.YYI(40),
                    Left = StiScaleUI.XXI(2),
                    Top = top
                };
                button.Click += ButtonStyle_Click;
                button.UpdateText(this.currentSignature.Type.FullName, this.currentSignature.Type.Initials);

                panel.Controls.Add(button);
                top += button.Height;

                isAlternative = !isAlternative;
            }

            this.popupStyles = new StiPopup(panel);

            var ownerRect = this.dropDownButtonChangeStyle.RectangleToScreen(this.dropDownButtonChangeStyle.ClientRectangle);
            int y = ownerRect.Bottom + StiScaleUI.I2;
            this.popupStyles.Show(new Point(ownerRect.Left + ownerRect.Width - this.popupStyles.Width, y));

        }

        /// <summary>
        /// The text boxes write straight into the signature, so the form keeps no separate copy of
        /// these values. The preview repaints only when the value actually changes.
        /// </summary>
        private void TextBoxFullName_TextChanged(object sender, EventArgs e)
        {
            if (this.currentSignature.Type.FullName != this.textBoxFullName.Text)
            {
                this.currentSignature.Type.FullName = this.textBoxFullName.Text;
                this.panelPreview.Invalidate();
            }

            UpdateSaveSignatureState();
        }

        private void TextBoxInitials_TextChanged(object sender, EventArgs e)
        {
            if (this.currentSignature.Type.Initials != this.textBoxInitials.Text)
            {
                this.currentSignature.Type.Initials = this.textBoxInitials.Text;
                this.panelPreview.Invalidate();
            }

            UpdateSaveSignatureState();
        }

        /// <summary>
        /// Hides the style popup. The font is rebuilt and the preview repainted only if a different
        /// style was picked.
        /// </summary>
        private void ButtonStyle_Click(object sender, EventArgs e)
        {
            this.popupStyles?.Hide();

            var button = sender as StiSignatureStyleButton;
            if (this.currentSignature.Type.Style != button.Style)
            {
                this.currentSignature.Type.Style = button.Style;
                this.currentPreviewFont = new Font(StiSignatureFontsHelper.GetFont(this.currentSignature.Type.Style), 16f);
                this.panelPreview.Invalidate();
            }
        }

        /// <summary>
        /// Paints the Draw tab in layers, each drawn over the previous one: background, baseline,
        /// icon, description, inserted image, text, committed strokes, then the live stroke.
        /// </summary>
        private void PanelDraw_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            var r = this.panelDraw.ClientRectangle;

            StiImageDialogPainter.Paint(r, g, null, false, true, false, true, true, null, true, null);

            #region Draw Line, Icons, Icon
            // r.Height / 3 is integer division done before the conversion to float. A
            // 110-pixel-high panel gives a third of 36 and a baseline at y 72.
            float third = r.Height / 3;
            float twoThird = third * 2;

            using (var pen = new Pen(StiUX.ButtonBorder))
                g.DrawLine(pen, r.X + StiScaleUI.I6, r.Y + twoThird, r.Right - StiScaleUI.I6, r.Y + twoThird);

            // The icon is shown only until the signature is marked as signed by ShowNext or Sign.
            if (this.currentSignature.Icon.Visible && !this.currentSignature.AlreadySigned)
            {
                // A 40x40 scaled square resting on the baseline, 12 scaled pixels from the left.
                var iconRectF = new Rectangle((int)(r.X + StiScaleUI.XXI(12)), (int)(r.Y + twoThird - StiScaleUI.YYI(40)), StiScaleUI.XXI(40), StiScaleUI.YYI(40));

                using (var brush = new SolidBrush(this.currentSignature.Icon.Background))
                    g.FillRectangle(brush, iconRectF);

                using (var brush = new SolidBrush(this.currentSignature.Icon.Foreground))
                {
                    // A short bar near the bottom of the icon. The path below is a downward arrow
                    // whose point is at y 26 of the 40-pixel square.
                    g.FillRectangle(brush, new Rectangle(
                        iconRectF.X + StiScaleUI.XXI(8),
                        iconRectF.Bottom - StiScaleUI.YYI(12),
                        StiScaleUI.XXI(24),
                        StiScaleUI.YYI(4)
                        ));

                    using (var path = new GraphicsPath())
                    {
                        path.StartFigure();

                        path.AddLines(new PointF[]{
                            new PointF(iconRectF.X + StiScaleUI.XXI(18),    iconRectF.Y + StiScaleUI.YYI(8)     ),
                            new PointF(iconRectF.X + StiScaleUI.XXI(18),    iconRectF.Y + StiScaleUI.YYI(19)    ),
                            new PointF(iconRectF.X + StiScaleUI.XXI(13.5),  iconRectF.Y + StiScaleUI.YYI(15)    ),
                            new PointF(iconRectF.X + StiScaleUI.XXI(11.5),  iconRectF.Y + StiScaleUI.YYI(17.5)  ),

                            new PointF(iconRectF.X + StiScaleUI.XXI(19.5),  iconRectF.Y + StiScaleUI.YYI(26)    ),

                            new PointF(iconRectF.X + StiScaleUI.XXI(28),    iconRectF.Y + StiScaleUI.YYI(17.5)  ),
                            new PointF(iconRectF.X + StiScaleUI.XXI(25.5),  iconRectF.Y + StiScaleUI.YYI(15)    ),
                            new PointF(iconRectF.X + StiScaleUI.XXI(21.5),  iconRectF.Y + StiScaleUI.YYI(19)    ),
                            new PointF(iconRectF.X + StiScaleUI.XXI(21.5),  iconRectF.Y + StiScaleUI.YYI(8)     )
                        });

                        path.CloseFigure();

                        g.FillPath(brush, path);
                    }
                }
            }
            #endregion

            #region Draw Description
            // The description fills the bottom third of the panel, inset 12 scaled pixels on each
            // side and centred vertically.
            if (this.currentSignature.Description.Visible && !string.IsNullOrEmpty(this.currentSignature.Description.Text))
            {
                using (var font = new Font("Arial", 10f))
                using (var brush = new SolidBrush(StiUX.Foreground))
                using (var sf = new StringFormat())
                {
                    sf.LineAlignment = StringAlignment.Center;
                    g.DrawString(this.currentSignature.Description.Text, font, brush, new RectangleF((float)(r.X + StiScaleUI.XXI(12)), r.Bottom - third, r.Width - StiScaleUI.XXI(24), third), sf);
                }
            }
            #endregion

            #region Draw Image
            if (this.signatureImage != null)
            {
                // Stretch without aspect ratio fills the whole panel, distorting the image if
                // needed. Every other combination is placed by the alignment switches below.
                if (this.currentSignature.Image.Stretch && !this.currentSignature.Image.AspectRatio)
                {
                    g.DrawImage(this.signatureImage, r);
                }
                else
                {
                    var left = r.X;
                    var top = r.Y;
                    var size = new Size(this.signatureImage.Width, this.signatureImage.Height);

                    if (this.currentSignature.Image.Stretch && this.currentSignature.Image.AspectRatio)
                    {
                        // Stretch with aspect ratio fits the image into the panel keeping its own
                        // proportions. Without stretch, the image keeps its own size.
                        var scale = Math.Min((double)r.Width / size.Width, (double)r.Height / size.Height);
                        // Example: a 200x100 image in a 370x110 panel gives scale min(1.85, 1.1) =
                        // 1.1, so 220x110. Centred, its left edge is (370 - 220) / 2 = 75.
                        size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
                    }

                    // Without stretch, an image larger than the panel gets a negative offset for
                    // Center or Right and is clipped by the panel.
                    switch (this.currentSignature.Image.HorAlignment)
                    {
                        case StiHorAlignment.Left:
                            left = r.X;
                            break;

                        case StiHorAlignment.Center:
                            left = r.X + (r.Width - size.Width) / 2;
                            break;

                        case StiHorAlignment.Right:
                            left = r.Right - size.Width;
                            break;
                    }

                    switch (this.currentSignature.Image.VertAlignment)
                    {
                        case StiVertAlignment.Top:
                            top = r.Y;
                            break;

                        case StiVertAlignment.Center:
                            top = r.Y + (r.Height - size.Height) / 2;
                            break;

                        case StiVertAlignment.Bottom:
                            top = r.Bottom - size.Height;
                            break;
                    }

                    g.DrawImage(this.signatureImage, new Rectangle(left, top, size.Width, size.Height));
                }
            }
            #endregion

            #region Draw Text
            if (!string.IsNullOrEmpty(this.currentSignature.Text.Text))
            {
                using (var brush = new SolidBrush(this.currentSignature.Text.Color))
                using (var stringFormat = new StringFormat())
                {
                    // StringFormat has no justified alignment, so Width is drawn like Left.
                    switch (this.currentSignature.Text.HorAlignment)
                    {
                        case StiTextHorAlignment.Left:
                            stringFormat.Alignment = StringAlignment.Near;
                            break;

                        case StiTextHorAlignment.Center:
                            stringFormat.Alignment = StringAlignment.Center;
                            break;

                        case StiTextHorAlignment.Right:
                            stringFormat.Alignment = StringAlignment.Far;
                            break;

                        case StiTextHorAlignment.Width:
                            stringFormat.Alignment = StringAlignment.Near;
                            break;
                    }

                    switch (this.currentSignature.Text.VertAlignment)
                    {
                        case StiVertAlignment.Top:
                            stringFormat.LineAlignment = StringAlignment.Near;
                            break;

                        case StiVertAlignment.Center:
                            stringFormat.LineAlignment = StringAlignment.Center;
                            break;

                        case StiVertAlignment.Bottom:
                            stringFormat.LineAlignment = StringAlignment.Far;
                            break;
                    }

                    g.DrawString(
                        this.currentSignature.Text.Text,
                        this.currentSignature.Text.Font,
                        brush,
                        new RectangleF(0, 0, r.Width, r.Height),
                        stringFormat);
                }
            }
            #endregion

            #region Draw Signature
            // The 740x220 canvas is drawn into the panel rectangle, undoing the doubling done in
            // UpdateDrawImage so the strokes line up with the mouse.
            if (this.signatureDrawImage != null)
            {
                g.DrawImage(this.signatureDrawImage, r);
            }

            // The stroke in progress is drawn straight from panel coordinates until a mouse up or
            // hover commits it.
            if (drawPoints.Count > 0)
            {
                var state = g.Save();
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = CompositingQuality.HighQuality;

                using (Pen pen = new Pen(this.buttonPaintColor.SelectedColor, this.panelDrawPenSize))
                {
                    using (var path = new GraphicsPath())
                    {
                        path.AddLines(drawPoints.ToArray());
                        g.DrawPath(pen, path);
                    }
                }

                g.Restore(state);
            }

            #endregion

        }

        /// <summary>
        /// A hover also commits any pending points to the canvas.
        /// </summary>
        private void PanelDraw_MouseHover(object sender, EventArgs e)
        {
            UpdateDrawImage();
        }

        /// <summary>
        /// Releasing the button ends the stroke and bakes it into the canvas.
        /// </summary>
        private void PanelDraw_MouseUp(object sender, MouseEventArgs e)
        {
            UpdateDrawImage();
        }

        /// <summary>
        /// Starts a stroke, but only while the brush is on. The Insert Text, Insert Image and Clear
        /// buttons turn the brush off.
        /// </summary>
        private void PanelDraw_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.buttonPaintColor.IsChecked)
            {
                var mousePt = this.panelDraw.PointToClient(System.Windows.Forms.Cursor.Position);
                this.drawPoints.Add(mousePt);
                this.panelDraw.Invalidate();
            }
        }

        /// <summary>
        /// Extends the stroke only while the left button is held, so moving the mouse without
        /// pressing draws nothing.
        /// </summary>
        private void PanelDraw_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.buttonPaintColor.IsChecked && e.Button == MouseButtons.Left)
            {
                var mousePt = this.panelDraw.PointToClient(System.Windows.Forms.Cursor.Position);
                this.drawPoints.Add(mousePt);
                this.panelDraw.Invalidate();
            }
        }

        /// <summary>
        /// Opens the image editor on the signature's image settings. After OK it decodes the image
        /// bytes again, since the editor may have replaced them.
        /// </summary>
        private void ButtonInsertImage_Click(object sender, EventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;

            using (var form = new StiSignatureImageEditorForm(this.currentSignature.Image))
            {
                // When the report has a designer, the editor is made one of its owned forms.
                this.currentSignature.Report?.Designer?.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.signatureImage = this.currentSignature.Image.Image != null
                        ? Image.FromStream(new MemoryStream(this.currentSignature.Image.Image))
                        : null;
                    this.panelDraw.Invalidate();
                }
            }
        }

        /// <summary>
        /// The text editor works on the signature's text settings; after OK only a repaint is
        /// needed, because PanelDraw_Paint reads those settings directly.
        /// </summary>
        private void ButtonSetText_Click(object sender, EventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;

            using (var form = new StiSignatureTextEditorForm(this.currentSignature.Text))
            {
                this.currentSignature.Report?.Designer?.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.panelDraw.Invalidate();
                }
            }
        }

        /// <summary>
        /// Removes the text, image and drawing from the signature and turns the brush off. The
        /// canvas bitmap is kept but erased to transparent, so later strokes and ApplySignatureData
        /// keep working with it.
        /// </summary>
        private void ButtonClear_Click(object sender, EventArgs e)
        {
            this.currentSignature.Text.Text = string.Empty;
            this.currentSignature.Image.Image = null;
            this.currentSignature.Draw.Image = null;
            if (this.signatureImage != null)
            {
                this.signatureImage.Dispose();
                this.signatureImage = null;
            }

            using (Graphics g = Graphics.FromImage(this.signatureDrawImage))
            {
                g.Clear(Color.Transparent);
            }

            this.buttonPaintColor.IsChecked = false;
            this.panelDraw.Invalidate();
            // The viewer is refreshed so the cleared signature shows on the report page at once.
            this.viewerControl.Refresh();
            this.viewerControl.View.Refresh();
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiButton buttonSign;
        private Stimulsoft.Controls.StiButton buttonNext;
        private Stimulsoft.Controls.StiButton buttonBack;
        private Stimulsoft.Controls.StiTabControl tabControl;
        private Stimulsoft.Controls.StiTabPage pageType;
        private Stimulsoft.Controls.StiTabPage pageDraw;
        private Stimulsoft.Controls.StiLabel labelFullName;
        private Stimulsoft.Controls.StiLabel labelInitials;
        private Stimulsoft.Controls.StiTextBox textBoxFullName;
        private Stimulsoft.Controls.StiTextBox textBoxInitials;
        private Stimulsoft.Report.Win.Controls.StiButtonX dropDownButtonChangeStyle;
        private Stimulsoft.Controls.StiPanel panelPreview;
        private System.Windows.Forms.Panel toolBarSignature;
        private Stimulsoft.Controls.StiToolButton stiToolButton5;
        private Stimulsoft.Controls.StiToolButton stiToolButton6;
        private Stimulsoft.Controls.StiSignatureColorButtonUX buttonPaintColor;
        private Stimulsoft.Controls.StiToolButton buttonInsertText;
        private Stimulsoft.Controls.StiToolButton buttonInsertImage;
        private Stimulsoft.Controls.StiToolButton buttonClear;
        private Stimulsoft.Controls.StiPanel panelDraw;
        private Stimulsoft.Controls.StiToolButton buttonSaveSignature;
        private Stimulsoft.Controls.StiToolButton buttonLoadSignature;
        private Stimulsoft.Controls.StiButtonPanel headerPanel;
        private Stimulsoft.Controls.StiToolButton stiToolButton4;
        private Stimulsoft.Controls.StiToolButton stiToolButton3;
        private Stimulsoft.Controls.StiToolButton stiToolButton2;
        private Stimulsoft.Controls.StiToolButton stiToolButton1;

        /// <summary>
        /// Lays out the form. Sign is the AcceptButton and runs This_FinishClick. Cancel is the
        /// CancelButton and returns DialogResult.Cancel without saving the current canvas.
        /// panelDraw is 370x110, half of the 740x220 canvas.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buttonSign = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.buttonNext = new Stimulsoft.Controls.StiButton();
            this.buttonBack = new Stimulsoft.Controls.StiButton();
            this.headerPanel = new Stimulsoft.Controls.StiButtonPanel();
            this.stiToolButton4 = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.tabControl = new Stimulsoft.Controls.StiTabControl();
            this.pageType = new Stimulsoft.Controls.StiTabPage();
            this.labelFullName = new Stimulsoft.Controls.StiLabel();
            this.labelInitials = new Stimulsoft.Controls.StiLabel();
            this.textBoxFullName = new Stimulsoft.Controls.StiTextBox();
            this.textBoxInitials = new Stimulsoft.Controls.StiTextBox();
            this.dropDownButtonChangeStyle = new Stimulsoft.Report.Win.Controls.StiButtonX();
            this.panelPreview = new Stimulsoft.Controls.StiPanel();
            this.pageDraw = new Stimulsoft.Controls.StiTabPage();
            this.toolBarSignature = new System.Windows.Forms.Panel();
            this.buttonClear = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton5 = new Stimulsoft.Controls.StiToolButton();
            this.buttonInsertImage = new Stimulsoft.Controls.StiToolButton();
            this.buttonInsertText = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton6 = new Stimulsoft.Controls.StiToolButton();
            this.buttonPaintColor = new Stimulsoft.Controls.StiSignatureColorButtonUX();
            this.panelDraw = new Stimulsoft.Controls.StiPanel();
            this.buttonSaveSignature = new Stimulsoft.Controls.StiToolButton();
            this.buttonLoadSignature = new Stimulsoft.Controls.StiToolButton();
            this.headerPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.pageType.SuspendLayout();
            this.pageDraw.SuspendLayout();
            this.toolBarSignature.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSign
            // 
            this.buttonSign.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonSign.FixedHeight = true;
            this.buttonSign.Location = new System.Drawing.Point(224, 12);
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size(75, 26);
            this.buttonSign.TabIndex = 2;
            this.buttonSign.Text = "Sign";
            this.buttonSign.UseVisualStyleBackColor = true;
            this.buttonSign.Click += new System.EventHandler(this.This_FinishClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new System.Drawing.Point(307, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonNext
            // 
            this.buttonNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonNext.FixedHeight = true;
            this.buttonNext.Location = new System.Drawing.Point(133, 12);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 26);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.This_NextClick);
            // 
            // buttonBack
            // 
            this.buttonBack.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonBack.Location = new System.Drawing.Point(50, 12);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 26);
            this.buttonBack.TabIndex = 0;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.This_BackClick);
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.buttonBack);
            this.headerPanel.Controls.Add(this.stiToolButton4);
            this.headerPanel.Controls.Add(this.buttonNext);
            this.headerPanel.Controls.Add(this.stiToolButton3);
            this.headerPanel.Controls.Add(this.stiToolButton2);
            this.headerPanel.Controls.Add(this.buttonSign);
            this.headerPanel.Controls.Add(this.stiToolButton1);
            this.headerPanel.Controls.Add(this.buttonCancel);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.headerPanel.Location = new System.Drawing.Point(0, 223);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(394, 50);
            this.headerPanel.TabIndex = 3;
            // 
            // stiToolButton4
            // 
            this.stiToolButton4.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton4.Location = new System.Drawing.Point(125, 12);
            this.stiToolButton4.Name = "stiToolButton4";
            this.stiToolButton4.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton4.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton4.TabIndex = 6;
            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton3.Location = new System.Drawing.Point(208, 12);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton3.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton3.TabIndex = 5;
            // 
            // stiToolButton2
            // 
            this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton2.Location = new System.Drawing.Point(216, 12);
            this.stiToolButton2.Name = "stiToolButton2";
            this.stiToolButton2.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton2.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton2.TabIndex = 4;
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton1.Location = new System.Drawing.Point(299, 12);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 3;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pageType);
            this.tabControl.Controls.Add(this.pageDraw);
            this.tabControl.Location = new System.Drawing.Point(0, 10);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(394, 210);
            this.tabControl.TabIndex = 2;
            // 
            // pageType
            // 
            this.pageType.Controls.Add(this.labelFullName);
            this.pageType.Controls.Add(this.labelInitials);
            this.pageType.Controls.Add(this.textBoxFullName);
            this.pageType.Controls.Add(this.textBoxInitials);
            this.pageType.Controls.Add(this.dropDownButtonChangeStyle);
            this.pageType.Controls.Add(this.panelPreview);
            this.pageType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageType.Location = new System.Drawing.Point(0, 34);
            this.pageType.Name = "pageType";
            this.pageType.Size = new System.Drawing.Size(394, 176);
            this.pageType.TabIndex = 0;
            this.pageType.Text = "Select Style";
            // 
            // labelFullName
            // 
            this.labelFullName.Location = new System.Drawing.Point(12, 12);
            this.labelFullName.Name = "labelFullName";
            this.labelFullName.Size = new System.Drawing.Size(120, 20);
            this.labelFullName.TabIndex = 9;
            this.labelFullName.Text = "Full Name";
            this.labelFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInitials
            // 
            this.labelInitials.Location = new System.Drawing.Point(12, 46);
            this.labelInitials.Name = "labelInitials";
            this.labelInitials.Size = new System.Drawing.Size(120, 20);
            this.labelInitials.TabIndex = 10;
            this.labelInitials.Text = "Initials";
            this.labelInitials.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxFullName
            // 
            this.textBoxFullName.Location = new System.Drawing.Point(150, 12);
            this.textBoxFullName.Name = "textBoxFullName";
            this.textBoxFullName.Size = new System.Drawing.Size(232, 24);
            this.textBoxFullName.TabIndex = 0;
            // 
            // textBoxInitials
            // 
            this.textBoxInitials.Location = new System.Drawing.Point(150, 46);
            this.textBoxInitials.Name = "textBoxInitials";
            this.textBoxInitials.Size = new System.Drawing.Size(232, 24);
            this.textBoxInitials.TabIndex = 1;
            // 
            // dropDownButtonChangeStyle
            // 
            this.dropDownButtonChangeStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.dropDownButtonChangeStyle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.dropDownButtonChangeStyle.AutoExpandOnClick = true;
            this.dropDownButtonChangeStyle.AutoWidth = true;
            this.dropDownButtonChangeStyle.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.dropDownButtonChangeStyle.Location = new System.Drawing.Point(288, 80);
            this.dropDownButtonChangeStyle.LockClosePopup = false;
            this.dropDownButtonChangeStyle.Name = "dropDownButtonChangeStyle";
            this.dropDownButtonChangeStyle.ShowArrow = true;
            this.dropDownButtonChangeStyle.Size = new System.Drawing.Size(94, 24);
            this.dropDownButtonChangeStyle.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.dropDownButtonChangeStyle.TabIndex = 11;
            this.dropDownButtonChangeStyle.Text = "Change Style";
            this.dropDownButtonChangeStyle.ThemeAware = true;
            this.dropDownButtonChangeStyle.DrawBorder = true;
            // 
            // panelPreview
            // 
            this.panelPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelPreview.Location = new System.Drawing.Point(12, 108);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(370, 60);
            this.panelPreview.TabIndex = 0;
            // 
            // pageDraw
            // 
            this.pageDraw.Controls.Add(this.toolBarSignature);
            this.pageDraw.Controls.Add(this.panelDraw);
            this.pageDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDraw.Location = new System.Drawing.Point(0, 34);
            this.pageDraw.Name = "pageDraw";
            this.pageDraw.Size = new System.Drawing.Size(394, 176);
            this.pageDraw.TabIndex = 1;
            this.pageDraw.Text = "Draw";
            // 
            // toolBarSignature
            // 
            this.toolBarSignature.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.toolBarSignature.BackColor = System.Drawing.Color.White;
            this.toolBarSignature.Controls.Add(this.buttonClear);
            this.toolBarSignature.Controls.Add(this.stiToolButton5);
            this.toolBarSignature.Controls.Add(this.buttonInsertImage);
            this.toolBarSignature.Controls.Add(this.buttonInsertText);
            this.toolBarSignature.Controls.Add(this.stiToolButton6);
            this.toolBarSignature.Controls.Add(this.buttonPaintColor);
            this.toolBarSignature.Location = new System.Drawing.Point(12, 12);
            this.toolBarSignature.Name = "toolBarSignature";
            this.toolBarSignature.Size = new System.Drawing.Size(370, 30);
            this.toolBarSignature.TabIndex = 0;
            // 
            // buttonClear
            // 
            this.buttonClear.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonClear.Location = new System.Drawing.Point(190, 0);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(39, 30);
            this.buttonClear.TabIndex = 3;
            // 
            // stiToolButton5
            // 
            this.stiToolButton5.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton5.Location = new System.Drawing.Point(182, 0);
            this.stiToolButton5.Name = "stiToolButton5";
            this.stiToolButton5.Size = new System.Drawing.Size(8, 30);
            this.stiToolButton5.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton5.TabIndex = 23;
            // 
            // buttonInsertImage
            // 
            this.buttonInsertImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonInsertImage.Location = new System.Drawing.Point(143, 0);
            this.buttonInsertImage.Name = "buttonInsertImage";
            this.buttonInsertImage.Size = new System.Drawing.Size(39, 30);
            this.buttonInsertImage.TabIndex = 2;
            // 
            // buttonInsertText
            // 
            this.buttonInsertText.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonInsertText.Location = new System.Drawing.Point(104, 0);
            this.buttonInsertText.Name = "buttonInsertText";
            this.buttonInsertText.Size = new System.Drawing.Size(39, 30);
            this.buttonInsertText.TabIndex = 1;
            // 
            // stiToolButton6
            // 
            this.stiToolButton6.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton6.Location = new System.Drawing.Point(96, 0);
            this.stiToolButton6.Name = "stiToolButton6";
            this.stiToolButton6.Size = new System.Drawing.Size(8, 30);
            this.stiToolButton6.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton6.TabIndex = 23;
            // 
            // buttonPaintColor
            // 
            this.buttonPaintColor.AutoSize = true;
            this.buttonPaintColor.BackColor = System.Drawing.Color.Transparent;
            this.buttonPaintColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonPaintColor.Location = new System.Drawing.Point(0, 0);
            this.buttonPaintColor.Name = "buttonPaintColor";
            this.buttonPaintColor.SelectedColor = System.Drawing.Color.Black;
            this.buttonPaintColor.Size = new System.Drawing.Size(96, 29);
            this.buttonPaintColor.TabIndex = 0;
            this.buttonPaintColor.TabStop = false;
            this.buttonPaintColor.Text = "Use Brush";
            this.buttonPaintColor.UseVisualStyleBackColor = false;
            // 
            // panelDraw
            // 
            this.panelDraw.BackColor = System.Drawing.Color.White;
            this.panelDraw.Location = new System.Drawing.Point(12, 54);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(370, 110);
            this.panelDraw.TabIndex = 0;
            // 
            // buttonSaveSignature
            // 
            this.buttonSaveSignature.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.buttonSaveSignature.AutoSize = false;
            this.buttonSaveSignature.Location = new System.Drawing.Point(316, 11);
            this.buttonSaveSignature.Name = "buttonSaveSignature";
            this.buttonSaveSignature.Size = new System.Drawing.Size(33, 28);
            this.buttonSaveSignature.TabIndex = 11;
            // 
            // buttonLoadSignature
            // 
            this.buttonLoadSignature.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.buttonLoadSignature.AutoSize = false;
            this.buttonLoadSignature.Location = new System.Drawing.Point(348, 11);
            this.buttonLoadSignature.Name = "buttonLoadSignature";
            this.buttonLoadSignature.Size = new System.Drawing.Size(37, 28);
            this.buttonLoadSignature.TabIndex = 11;
            // 
            // StiSetSignaturesForm
            // 
            this.AcceptButton = this.buttonSign;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(394, 273);
            this.Controls.Add(this.buttonLoadSignature);
            this.Controls.Add(this.buttonSaveSignature);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSetSignaturesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Signature Editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.pageType.ResumeLayout(false);
            this.pageType.PerformLayout();
            this.pageDraw.ResumeLayout(false);
            this.toolBarSignature.ResumeLayout(false);
            this.toolBarSignature.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Runs a modal editor that walks through a list of electronic signatures one at a time. Each
 * signature can be typed, as a full name and initials shown in a chosen signature font, or drawn,
 * as freehand strokes with optional inserted text and image. The constructor wires the events and
 * calls ShowNext. ShowNext stores the previous signature through ApplySignatureData, picks the
 * next one, refills the controls with Build and highlights that signature in the viewer. Strokes
 * gather in drawPoints in panel coordinates; UpdateDrawImage commits them to a 740x220 bitmap and
 * stores it as PNG bytes in the signature's Draw.Image. Signatures can be saved to and reloaded
 * from a cache through popups, and the ink color is kept in settings when the form closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.SignatureFonts;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Win.Images;
using Stimulsoft.Report.SignatureFonts;

namespace Stimulsoft.Report.Viewer
{
    [ToolboxItem(false)]
    public partial class StiSetSignaturesForm : StiForm
    {
        #region Fields
        /// <summary>
        /// Viewer that shows the report; it is scrolled, repainted and given a current page as the
        /// user moves between signatures.
        /// </summary>
        private StiViewerControl viewerControl;

        /// <summary>
        /// Ordered signatures to edit; navigation works on positions in this list, so Back and Next
        /// depend on its order.
        /// </summary>
        private List<StiElectronicSignature> signatures;
        /// <summary>
        /// Signature now being edited; it is null only until the first ShowNext call, and every
        /// handler reads and writes this instance directly.
        /// </summary>
        private StiElectronicSignature currentSignature;

        /// <summary>
        /// Points of the stroke being drawn, in panelDraw client coordinates; they are painted live
        /// and cleared once UpdateDrawImage commits them to the canvas.
        /// </summary>
        private List<Point> drawPoints = new List<Point>();

        /// <summary>
        /// Font for the typed preview, always built at size 16 from the current style's font
        /// family; it is rebuilt whenever the style changes.
        /// </summary>
        private Font currentPreviewFont;

        /// <summary>
        /// Pen width used both for the live stroke and for the stroke committed to the canvas, so
        /// the two look the same.
        /// </summary>
        private float panelDrawPenSize = StiScaleUI.I2;

        /// <summary>
        /// Popups are created anew each time they open; these fields keep the latest one so a click
        /// handler can hide it.
        /// </summary>
        private StiPopup popupStyles;
        private StiPopup popupCacheSignatures;

        /// <summary>
        /// Freehand canvas at a fixed 740x220 size, twice the 370x110 design size of panelDraw; it
        /// is stretched to the panel when painted.
        /// </summary>
        private Image signatureDrawImage;

        /// <summary>
        /// Decoded copy of the signature's inserted image, kept at its own size; it is scaled only
        /// when painted.
        /// </summary>
        private Image signatureImage;
        #endregion

        #region Method
        /// <summary>
        /// Replaces the designer's English captions and tooltips with localized strings. It runs
        /// once from the constructor, before theming and scaling.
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

            // The localized caption can change the width of this auto-width button, so its Left is
            // set again to keep its right edge flush with the preview panel's right edge.
            dropDownButtonChangeStyle.Left = panelPreview.Right - dropDownButtonChangeStyle.Width;
        }

        /// <summary>
        /// Commits the stroke in progress to the canvas and stores the canvas in the signature.
        /// With no pending points it does nothing, so repeated MouseHover and MouseUp calls are
        /// harmless.
        /// </summary>
        private void UpdateDrawImage()
        {
            if (this.drawPoints.Count == 0)
                return;

            var points = new Point[this.drawPoints.Count];
            for (var i = 0; i < this.drawPoints.Count; i++)
            {
                var point = this.drawPoints[i];
                // Maps panel pixels to canvas pixels: dividing by the UI scale factor returns to
                // design units, and multiplying by 2 reaches the 740x220 canvas. With a factor of
                // 1.5, point (300, 90) becomes (400, 120).
                points[i] = new Point((int)(point.X / StiScaleUI.Factor * 2), (int)(point.Y / StiScaleUI.Factor * 2));
            }
            // Cleared before drawing so that PanelDraw_Paint stops painting the live stroke once
            // it is part of the canvas.
            this.drawPoints.Clear();

            using (var graphics = Graphics.FromImage(signatureDrawImage))
            {
                var state = graphics.Save();

                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.CompositingQuality = CompositingQuality.HighQuality;

                using (var pen = new Pen(this.buttonPaintColor.SelectedColor, (float)this.panelDrawPenSize))
                {
                    using (var path = new GraphicsPath())
                    {
                        // AddLines joins consecutive points into one polyline, so a fast mouse
                        // move becomes straight segments and not gaps.
                        path.AddLines(points);
                        graphics.DrawPath(pen, path);
                    }
                }

                graphics.Restore(state);
            }

            // The canvas is stored as PNG after every stroke, so Draw.Image stays up to date
            // without waiting for navigation or Sign.
            if (signatureDrawImage == null)
                this.currentSignature.Draw.Image = null;

            else
            {
                using (var stream = new MemoryStream())
                {
                    ImageExt.ConvertAndSave(signatureDrawImage, stream, ImageFormat.Png);
                    this.currentSignature.Draw.Image = stream.ToArray();
                }
            }

            this.panelDraw.Invalidate();
        }

        /// <summary>
        /// Sets the drawing toolbar's background to the current theme color instead of the
        /// designer's white.
        /// </summary>
        private void DoTheming()
        {
            this.toolBarSignature.BackColor = StiUX.Background;
        }
        /// <summary>
        /// Loads the toolbar and save/load icons at small size for the current UI scale.
        /// </summary>
        private void DoScaling()
        {
            this.buttonPaintColor.Image = StiReportViewerImages.Editor.Pen(StiImageSize.Small, true);
            this.buttonInsertText.Image = StiReportViewerImages.Editor.Text(StiImageSize.Small, true);
            this.buttonInsertImage.Image = StiReportImages.Components.Image(StiImageSize.Small, true);
            this.buttonClear.Image = StiReportViewerImages.Editor.ClearContent(StiImageSize.Small, true);
            this.buttonSaveSignature.Image = StiReportViewerImages.Editor.Set(StiImageSize.Small, true);
            this.buttonLoadSignature.Image = StiReportViewerImages.Editor.Get(StiImageSize.Small, true);
        }
        /// <summary>
        /// Enables Save only when there is something to store. On the Type tab that means a full
        /// name or initials (either one is enough). On the Draw tab Save is always enabled. Other
        /// tab indexes leave the state unchanged.
        /// </summary>
        private void UpdateSaveSignatureState()
        {
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    if (string.IsNullOrEmpty(this.textBoxFullName.Text) && string.IsNullOrEmpty(this.textBoxInitials.Text))
                    {
                        this.buttonSaveSignature.Enabled = false;
                    }
                    else
                    {
                        this.buttonSaveSignature.Enabled = true;
                    }
                    break;

                case 1:
                    this.buttonSaveSignature.Enabled = true;
                    break;
            }
        }
        /// <summary>
        /// Loads the current signature into the controls: it picks the tab, fills the text boxes,
        /// builds the preview font and decodes the drawn and inserted images.
        /// </summary>
        private void Build()
        {
            // The handlers are detached while values are set, so selecting a tab does not rewrite
            // Mode and filling the text boxes does not echo back into Type. They are attached
            // again below.
            this.tabControl.SelectedIndexChanged -= this.TabControl_SelectedIndexChanged;
            this.textBoxFullName.TextChanged -= this.TextBoxFullName_TextChanged;
            this.textBoxInitials.TextChanged -= this.TextBoxInitials_TextChanged;

            switch (currentSignature.Mode)
            {
                case StiSignatureMode.Type:
                    this.tabControl.SelectedIndex = 0;
                    break;

                case StiSignatureMode.Draw:
                    this.tabControl.SelectedIndex = 1;
                    // In Draw mode the brush is checked at once, so pressing the mouse on the
                    // panel starts a stroke.
                    this.buttonPaintColor.IsChecked = true;
                    break;
            }

            this.currentPreviewFont = new Font(StiSignatureFontsHelper.GetFont(this.currentSignature.Type.Style), 16);
            this.textBoxFullName.Text = this.currentSignature.Type.FullName;
            this.textBoxInitials.Text = this.currentSignature.Type.Initials;

            // Both images are reset first, so a decode that fails below leaves them null and does
            // not keep the previous signature's pictures.
            this.signatureDrawImage = null;
            this.signatureImage = null;
            if (this.currentSignature.Draw.Image != null)
            {
                try
                {
                    // Stored drawings are scaled into a new 740x220 bitmap, so later strokes use
                    // the same coordinate mapping whatever size the stored PNG has.
                    this.signatureDrawImage = new Bitmap(Image.FromStream(new MemoryStream(this.currentSignature.Draw.Image)), 
                        new Size(740, 220));
                }
                catch
                {
                }
            }
            else
            {
                // Without a stored drawing, a blank transparent canvas of the same size is created
                // for new strokes.
                this.signatureDrawImage = new Bitmap(740, 220);
            }
            if (this.currentSignature.Image.Image != null)
            {
                try
                {
                    // The inserted image is decoded at its own size; PanelDraw_Paint scales and
                    // aligns it.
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

            this.tabControl.SelectedIndexChanged += this.TabControl_SelectedIndexChanged;
            this.textBoxFullName.TextChanged += this.TextBoxFullName_TextChanged;
            this.textBoxInitials.TextChanged += this.TextBoxInitials_TextChanged;

            this.panelDraw.Invalidate();
            this.panelPreview.Invalidate();

            // Runs after the text boxes are filled, because the Save state depends on them.
            this.UpdateSaveSignatureState();
        }
        /// <summary>
        /// Moves forward to the next signature, or to the first one on the initial call from the
        /// constructor.
        /// </summary>
        private void ShowNext()
        {
            // Save prev signature data
            if (this.currentSignature != null)
                this.ApplySignatureData();

            // When no signature is current, the first is chosen and index stays 0. Otherwise the
            // signature just left is marked as signed, and the next position is taken from the
            // current one.
            StiElectronicSignature signature;
            var index = 0;
            if (this.currentSignature == null)
            {
                signature = this.signatures[0];
            }
            else
            {
                this.currentSignature.AlreadySigned = true;
                index = this.signatures.IndexOf(this.currentSignature) + 1;
                signature = this.signatures[index];
            }

            // A single signature shows just the localized signature name. Otherwise a position is
            // shown: with 3 signatures, moving from the first gives index 1, so the format gets 2
            // and 3.
            this.Text = this.signatures.Count == 1 ? StiLocalization.Get("Components", "StiSignature") : string.Format(StiLocalization.Get("Cloud", "NofM"), StiLocalization.Get("Components", "StiSignature"), index + 1, this.signatures.Count);
            this.currentSignature = signature;
            // Build must run after currentSignature is replaced, because it reads every value from
            // it.
            this.Build();
            this.UpdateButtonsState();
            this.viewerControl.ScrollToComponent(this.currentSignature);
            this.ShowHighlights();
        }

        /// <summary>
        /// Moves to the previous signature. The Back button is shown only when there are several
        /// signatures and enabled only when the position is above 0, so index stays in range when
        /// it is reached from the button.
        /// </summary>
        private void ShowBack()
        {
            // Save prev signature data
            if (this.currentSignature != null)
                this.ApplySignatureData();

            // Unlike ShowNext, going back does not mark the signature being left as signed.
            var index = this.signatures.IndexOf(this.currentSignature);

            index--;

            this.currentSignature = this.signatures[index];

            // The position title is always used here, because Back is hidden when only one
            // signature exists.
            this.Text = string.Format(StiLocalization.Get("Cloud", "NofM"), StiLocalization.Get("Components", "StiSignature"), index + 1, this.signatures.Count);

            this.Build();
            this.UpdateButtonsState();
            this.viewerControl.ScrollToComponent(this.currentSignature);
            this.ShowHighlights();
        }

        /// <summary>
        /// Writes the canvas into the current signature as PNG bytes, or clears Draw.Image when
        /// there is no canvas, then repaints the viewer so the page shows the result.
        /// </summary>
        private void ApplySignatureData()
        {
            if (signatureDrawImage == null)
                this.currentSignature.Draw.Image = null;

            else
            {
                using (var stream = new MemoryStream())
                {
                    ImageExt.ConvertAndSave(signatureDrawImage, stream, ImageFormat.Png);
                    this.currentSignature.Draw.Image = stream.ToArray();
                }
            }

            this.viewerControl.Invalidate();
        }

        /// <summary>
        /// Shows highlighting on signatures.
        /// </summary>
        private void ShowHighlights()
        {
            // Only the current signature is highlighted as active; every other one in the list is
            // cleared.
            foreach (var comp in this.signatures)
            {
                comp.HighlightState = comp == this.currentSignature ? StiHighlightState.Active : StiHighlightState.None;
            }

            // CurrentPrintPage counts from 1, while the index in RenderedPages counts from 0, so
            // one is added.
            this.viewerControl.CurrentPrintPage = this.currentSignature.Report.RenderedPages.IndexOf(this.currentSignature.Page) + 1;
            this.viewerControl.ScrollToComponent(this.currentSignature);
            this.viewerControl.View.Refresh();
        }

        /// <summary>
        /// Removes highlighting from signatures.
        /// </summary>
        private void RemoveHighlights()
        {
            // Called when the form closes, so no signature stays highlighted in the viewer
            // afterwards.
            foreach (var comp in this.signatures)
            {
                comp.HighlightState = StiHighlightState.None;
            }
        }

        /// <summary>
        /// Enables Back and Next from the current position: with 3 signatures, position 0 gives
        /// Back off and Next on, and position 2 gives Back on and Next off.
        /// </summary>
        private void UpdateButtonsState()
        {
            var index = this.signatures.IndexOf(this.currentSignature);

            this.buttonBack.Enabled = (index > 0);

            this.buttonNext.Enabled = (index < this.signatures.Count - 1);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The ink color is saved as hex under the same settings key that the constructor reads, so
        /// the next editor starts with the last color used.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiSettings.Set("ElectronicSignatureEditorForm", "DrawColor", this.buttonPaintColor.SelectedColor.ToHex());
            StiSettings.Save();

            this.RemoveHighlights();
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
        /// Marks the current signature as signed and stores its drawing before closing. Setting
        /// DialogResult to OK closes a form shown with ShowDialog.
        /// </summary>
        private void This_FinishClick(object sender, EventArgs e)
        {
            if (this.currentSignature != null)
            {
                this.currentSignature.AlreadySigned = true;
                this.ApplySignatureData();
            }

            this.viewerControl.Refresh();
            this.viewerControl.View.Refresh();
            this.DialogResult = DialogResult.OK;
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.SimpleBorders);
        }

        /// <summary>
        /// Keeps the signature's Mode in step with the selected tab. Build detaches this handler
        /// while it picks the tab itself.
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
                    // Checking the brush on the Draw tab lets the user draw at once without
                    // pressing the color button.
                    this.buttonPaintColor.IsChecked = true;
                    break;
            }

            this.UpdateSaveSignatureState();
        }

        /// <summary>
        /// Stores a cache item built from the current signature, then confirms with a message box.
        /// The enabled state set by UpdateSaveSignatureState decides when this can run.
        /// </summary>
        private void ButtonSaveSignature_Click(object sender, EventArgs e)
        {
            var signatureCacheItem = new StiSignatureCacheItem(this.currentSignature);

            StiSignatureCache.AddAndSave(signatureCacheItem);

            StiMessageBox.Show(this, StiLocalization.Get("Signature", "SignatureSavedSuccessfully"), StiLocalization.Get("Components", "StiSignature"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ButtonLoadSignature_Click(object sender, EventArgs e)
        {
            // Loads the saved signatures, then places them in a scrollable popup panel under the
            // load button.
            var signatures = new List<StiSignatureCacheItem>(StiSignatureCache.Load());
            var panel = new StiCacheSignaturesPanel(this, signatures)
            {
                Height = StiScaleUI.I4,
                AutoScroll = true,
                Tag = signatures,
            };

            // A non-empty list gets a fixed width of 390 scaled pixels (370 plus 20) and a height
            // capped at 600 scaled pixels. An empty list gets a smaller fixed 300 by 100 box.
            if (signatures != null && signatures.Count > 0)
            {
                int width = StiScaleUI.XXI(370);
                width += StiScaleUI.XXI(20);

                panel.Width = width;
                if (panel.Height > StiScaleUI.XXI(600))
                {
                    panel.Height = StiScaleUI.XXI(600);
                }
            }
            else
            {
                panel.Width = StiScaleUI.XXI(300);
                panel.Height = StiScaleUI.YYI(100);
            }

            panel.Fill();

            popupCacheSignatures = new StiPopup(panel);
            // The panel receives a reference to the popup that shows it.
            panel.Popup = popupCacheSignatures;

            var rect = this.buttonLoadSignature.RectangleToScreen(this.buttonLoadSignature.ClientRectangle);
            var y = rect.Bottom + StiScaleUI.I2;

            // The popup's right edge is placed at the button's right edge, just below the button
            // with a small gap.
            popupCacheSignatures.Show(new Point(rect.Left + rect.Width - popupCacheSignatures.Width, y)); ;
        }

        /// <summary>
        /// Copies every part of a cached signature into the current one: mode, text, inserted
        /// image, typed name and style, and the drawing. It then decodes the images and updates the
        /// controls to match.
        /// </summary>
        internal void LoadSignatureFromCache(StiSignatureCacheItem item)
        {
            this.currentSignature.Mode = item.SignatureType;

            this.currentSignature.Text.Text = item.TextText;

            // The font is cloned, so the signature and the cache item do not share one Font
            // object.
            if (item.TextFont != null)
                this.currentSignature.Text.Font = (Font)item.TextFont.Clone();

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
            // The preview font is rebuilt here because the style may differ from the one the form
            // opened with.
            this.currentPreviewFont = new Font(StiSignatureFontsHelper.GetFont(this.currentSignature.Type.Style), 16);
            this.currentSignature.Type.CustomFont = item.SelectStyleCustomFont;

            this.currentSignature.Draw.Image = item.SignatureImageBytes;

            // The TextChanged handlers are attached at this point. They find the values already
            // equal to Type, so they only refresh the Save state.
            this.textBoxFullName.Text = this.currentSignature.Type.FullName;
            this.textBoxInitials.Text = this.currentSignature.Type.Initials;

            var paintRect = this.currentSignature.GetPaintRectangle(true);

            if (this.currentSignature.Draw.Image != null)
            {
                try
                {
                    // As in Build, the drawing is scaled to the fixed 740x220 canvas.
                    // A decode failure is swallowed and leaves the previous canvas.
                    this.signatureDrawImage = new Bitmap(
                        Image.FromStream(new MemoryStream(this.currentSignature.Draw.Image)),
                        new Size(740, 220));
                }
                catch
                {
                }
            }
            else
            {
                this.signatureDrawImage = new Bitmap(740, 220);
            }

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

            // Selecting the tab fires TabControl_SelectedIndexChanged, which sets the same Mode
            // again and, for Draw, checks the brush.
            switch (this.currentSignature.Mode)
            {
                case StiSignatureMode.Type:
                    {
                        this.tabControl.SelectedIndex = 0;
                    }
                    break;

                case StiSignatureMode.Draw:
                    {
                        this.tabControl.SelectedIndex = 1;
                    }
                    break;
            }

            this.panelPreview.Invalidate();
            this.panelDraw.Invalidate();
        }

        /// <summary>
        /// Paints the typed signature: first the full name and then the initials, left to right in
        /// the style font and each centered vertically.
        /// </summary>
        private void PanelPreview_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            var clientRectangle = this.panelPreview.ClientRectangle;

            StiImageDialogPainter.Paint(clientRectangle, g, null, false, true);

            var fullName = this.currentSignature.Type.FullName;
            var initials = this.currentSignature.Type.Initials;

            // With both fields empty, the localized "Full Name" label is shown as a placeholder so
            // the chosen style can still be seen.
            if (string.IsNullOrEmpty(fullName) && string.IsNullOrEmpty(initials))
                fullName = StiLocalization.Get("PropertyMain", "FullName");

            float currentLeft = this.DisplayRectangle.X + StiScaleUI.XXI(12);

            if (!string.IsNullOrEmpty(fullName))
            {
                var sizeFullName = g.MeasureString(fullName, currentPreviewFont);
                using (var brush = new SolidBrush(StiUX.Foreground))
                {
                    // The vertical offset centers the text: in a 60-pixel-high panel, a
                    // 30-pixel-high string is drawn at Y 15.
                    g.DrawString(fullName, currentPreviewFont, brush, new RectangleF(currentLeft, (clientRectangle.Height - sizeFullName.Height) / 2, sizeFullName.Width, sizeFullName.Height));
                }

                // The initials start after the full name plus a 12-pixel scaled gap. If the full
                // name is empty, they start at the first position.
                currentLeft += sizeFullName.Width + StiScaleUI.XXI(12);
            }

            if (!string.IsNullOrEmpty(initials))
            {
                var sizeInitials = g.MeasureString(initials, currentPreviewFont);
                using (var brush = new SolidBrush(StiUX.Foreground))
                {
                    g.DrawString(initials, currentPreviewFont, brush, new RectangleF(currentLeft, (clientRectangle.Height - sizeInitials.Height) / 2, sizeInitials.Width, sizeInitials.Height));
                }
            }
        }

        /// <summary>
        /// Space closes any open popup on the button and then opens the style list, as a click
        /// would.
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
        /// Builds a popup with one button per signature style, each showing the current name and
        /// initials in that style, with the current style checked.
        /// </summary>
        private void DropDownButtonChangeStyle_Click(object sender, EventArgs e)
        {
            var styles = Enum.GetValues(typeof(StiSignatureStyle));
            // The height holds every style row of 40 scaled pixels plus 4 for the border: 5 styles
            // give 204 before scaling.
            var panel = new Stimulsoft.Controls.StiPanel
            {
                AllowDrawBorder = true,
                Width = StiScaleUI.XXI(324),
                Height = StiScaleUI.YYI(40) * styles.Length + StiScaleUI.YYI(4)
            };
            int positionY = StiScaleUI.XXI(2);
            var color = true;
            foreach (StiSignatureStyle style in styles)
            {
                var button = new StiSignatureStyleButton(style, color)
                {
                    IsChecked = this.currentSignature.Type.Style == style,
                    Width = StiScaleUI.XXI(320),
                    Height = StiScaleUI.YYI(40),
                    Left = StiScaleUI.XXI(2),
                    Top = positionY
                };
                button.Click += this.ButtonStyle_Click;
                button.UpdateText(this.currentSignature.Type.FullName, this.currentSignature.Type.Initials);
                panel.Controls.Add(button);
                positionY += button.Height;
                // The color flag alternates, so neighboring rows differ in appearance.
                color = !color;
            }

            popupStyles = new StiPopup(panel);

            var rect = this.dropDownButtonChangeStyle.RectangleToScreen(this.dropDownButtonChangeStyle.ClientRectangle);
            var y = rect.Bottom + StiScaleUI.I2;

            // Like the load popup, this one is right-aligned to the button and opens just below
            // it.
            popupStyles.Show(new Point(rect.Left + rect.Width - popupStyles.Width, y)); ;
        }

        /// <summary>
        /// Writes the typed name into the signature and repaints the preview only when it differs,
        /// so the value set by Build or a cache load is not written again.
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
        /// Hides the style popup, then applies the chosen style. The font is rebuilt and the
        /// preview repainted only if the style actually changed.
        /// </summary>
        private void ButtonStyle_Click(object sender, EventArgs e)
        {
            this.popupStyles?.Hide();
            var button = (StiSignatureStyleButton)sender;

            if (this.currentSignature.Type.Style != button.Style)
            {
                this.currentSignature.Type.Style = button.Style;
                this.currentPreviewFont = new Font(StiSignatureFontsHelper.GetFont(this.currentSignature.Type.Style), 16);
                this.panelPreview.Invalidate();
            }
        }
        /// <summary>
        /// Paints the Draw tab in layers: background, a baseline at two thirds of the height, the
        /// sign icon, the description, the inserted image, the inserted text, the committed canvas
        /// and then the live stroke. Later layers cover earlier ones.
        /// </summary>
        private void PanelDraw_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            var clientRectangle = this.panelDraw.ClientRectangle;
            // For a 110-pixel-high panel the third is 36, so the baseline is at Y 72 and the
            // description band runs from Y 74 to the bottom.
            var helperRectangleHeight = clientRectangle.Height / 3;
            var helperRectangleHeight2 = helperRectangleHeight * 2;

            StiImageDialogPainter.Paint(clientRectangle, g, null, false, true);

            using (var pen = new Pen(StiUX.ButtonBorder, 1f))
            {
                g.DrawLine(pen, clientRectangle.X + StiScaleUI.I6, clientRectangle.Y + helperRectangleHeight2, clientRectangle.Right - StiScaleUI.I6, clientRectangle.Y + helperRectangleHeight2);
            }

            // The icon sits on the left, just above the baseline, and is shown only while the
            // signature is not yet marked as signed.
            if (this.currentSignature.Icon.Visible && !this.currentSignature.AlreadySigned)
            {
                var iconRectangle = new Rectangle(clientRectangle.X + StiScaleUI.XXI(12), (int)(clientRectangle.Y + helperRectangleHeight2 - StiScaleUI.YYI(40)), StiScaleUI.XXI(40), StiScaleUI.YYI(40));
                using (var brush = new SolidBrush(this.currentSignature.Icon.Background))
                {
                    g.FillRectangle(brush, iconRectangle);
                }
                using (var brush = new SolidBrush(this.currentSignature.Icon.Foreground))
                {
                    g.FillRectangle(brush, new Rectangle(iconRectangle.X + StiScaleUI.XXI(8), iconRectangle.Bottom - StiScaleUI.YYI(12), StiScaleUI.XXI(24), StiScaleUI.YYI(4)));
                    using (var path = new GraphicsPath())
                    {
                        path.StartFigure();
                        // These points outline the icon's glyph: they are filled in the foreground
                        // color above a small bar, both inside the 40-pixel square.
                        path.AddLines(new PointF[]
                        {
                            new PointF(iconRectangle.X + StiScaleUI.XXI(18), iconRectangle.Y + StiScaleUI.YYI(8)),
                            new PointF(iconRectangle.X + StiScaleUI.XXI(18), iconRectangle.Y + StiScaleUI.YYI(19)),
                            new PointF(iconRectangle.X + StiScaleUI.XXI(13.5), iconRectangle.Y + StiScaleUI.YYI(15)),
                            new PointF(iconRectangle.X + StiScaleUI.XXI(11.5), iconRectangle.Y + StiScaleUI.YYI(17.5)),
                            new PointF(iconRectangle.X + StiScaleUI.XXI(19.5), iconRectangle.Y + StiScaleUI.YYI(26)),
                            new PointF(iconRectangle.X + StiScaleUI.XXI(28), iconRectangle.Y + StiScaleUI.YYI(17.5)),
                            new PointF(iconRectangle.X + StiScaleUI.XXI(25.5), iconRectangle.Y + StiScaleUI.YYI(15)),
                            new PointF(iconRectangle.X + StiScaleUI.XXI(21.5), iconRectangle.Y + StiScaleUI.YYI(19)),
                            new PointF(iconRectangle.X + StiScaleUI.XXI(21.5), iconRectangle.Y + StiScaleUI.YYI(8))
                        });
                        path.CloseFigure();

                        g.FillPath(brush, path);
                    }
                }
            }

            // The description is drawn only when it is visible and has text. It is centered
            // vertically in the bottom third of the panel.
            if (this.currentSignature.Description.Visible && !string.IsNullOrEmpty(this.currentSignature.Description.Text))
            {
                using (var font = new Font("Arial", 10))
                {
                    using (var brush = new SolidBrush(StiUX.Foreground))
                    {
                        using (var format = new StringFormat())
                        {
                            format.LineAlignment = StringAlignment.Center;

                            g.DrawString(this.currentSignature.Description.Text, font, brush, new RectangleF(clientRectangle.X + StiScaleUI.XXI(12), clientRectangle.Bottom - helperRectangleHeight, clientRectangle.Width - StiScaleUI.XXI(24), helperRectangleHeight), format);
                        }
                    }
                }
            }

            if (this.signatureImage != null)
            {
                // Stretch without aspect ratio fills the whole panel and may distort the image.
                if (this.currentSignature.Image.Stretch && !this.currentSignature.Image.AspectRatio)
                {
                    g.DrawImage(this.signatureImage, clientRectangle);
                }
                else
                {
                    var x = clientRectangle.X;
                    var y = clientRectangle.Y;

                    var rect = new Size(this.signatureImage.Width, this.signatureImage.Height);

                    if (this.currentSignature.Image.Stretch && this.currentSignature.Image.AspectRatio)
                    {
                        // Stretch with aspect ratio fits the image into the panel keeping its
                        // own proportions.
                        var scale = Math.Min((double)clientRectangle.Width / rect.Width, (double)clientRectangle.Height / rect.Height);

                        rect = new Size((int)(rect.Width * scale), (int)(rect.Height * scale));
                    }

                    switch (this.currentSignature.Image.HorAlignment)
                    {
                        case StiHorAlignment.Left:
                            {
                                x = clientRectangle.X;
                            }
                            break;

                        case StiHorAlignment.Center:
                            {
                                // Centering uses integer division: 370 minus 220 is 150, so the
                                // image starts 75 pixels in.
                                x = clientRectangle.X + (clientRectangle.Width - rect.Width) / 2;
                            }
                            break;

                        case StiHorAlignment.Right:
                            {
                                x = clientRectangle.Right - rect.Width;
                            }
                            break;
                    }

                    switch (this.currentSignature.Image.VertAlignment)
                    {
                        case StiVertAlignment.Top:
                            {
                                y = clientRectangle.Y;
                            }
                            break;

                        case StiVertAlignment.Center:
                            {
                                y = clientRectangle.Y + ((clientRectangle.Height - rect.Height) / 2);
                            }
                            break;

                        case StiVertAlignment.Bottom:
                            {
                                y = clientRectangle.Bottom - rect.Height;
                            }
                            break;
                    }

                    g.DrawImage(this.signatureImage, new Rectangle(x, y, rect.Width, rect.Height));
                }
            }

            if (!string.IsNullOrEmpty(this.currentSignature.Text.Text))
            {
                using (var brush = new SolidBrush(this.currentSignature.Text.Color))
                {
                    using (var format = new StringFormat())
                    {
                        switch (this.currentSignature.Text.HorAlignment)
                        {
                            case StiTextHorAlignment.Left:
                            // Justified width has no GDI+ equivalent here, so it is drawn
                            // left-aligned.
                            case StiTextHorAlignment.Width:
                                format.Alignment = StringAlignment.Near;
                                break;

                            case StiTextHorAlignment.Center:
                                format.Alignment = StringAlignment.Center;
                                break;

                            case StiTextHorAlignment.Right:
                                format.Alignment = StringAlignment.Far;
                                break;
                        }
                        switch (this.currentSignature.Text.VertAlignment)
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

                        g.DrawString(this.currentSignature.Text.Text, this.currentSignature.Text.Font, brush, new RectangleF(0, 0, clientRectangle.Width, clientRectangle.Height), format);
                    }
                }
            }

            // The 740x220 canvas is stretched onto the panel, reversing the coordinate mapping in
            // UpdateDrawImage.
            if (this.signatureDrawImage != null)
                g.DrawImage(this.signatureDrawImage, clientRectangle);

            // The stroke not yet committed is drawn straight from panel coordinates, with the same
            // pen, so it does not jump when it is committed.
            if (this.drawPoints.Count > 0)
            {
                var state = g.Save();

                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = CompositingQuality.HighQuality;

                using (var pen = new Pen(this.buttonPaintColor.SelectedColor, (float)this.panelDrawPenSize))
                {
                    using (var path = new GraphicsPath())
                    {
                        path.AddLines(this.drawPoints.ToArray());
                        g.DrawPath(pen, path);
                    }
                }

                g.Restore(state);
            }
        }

        /// <summary>
        /// Both hover and mouse-up commit the pending stroke, so points are not left waiting if the
        /// button is released or the pointer rests.
        /// </summary>
        private void PanelDraw_MouseHover(object sender, EventArgs e)
        {
            UpdateDrawImage();
        }
        private void PanelDraw_MouseUp(object sender, MouseEventArgs e)
        {
            UpdateDrawImage();
        }
        /// <summary>
        /// Pressing the mouse with the brush checked starts a stroke at the cursor; without the
        /// brush, clicks on the panel do nothing.
        /// </summary>
        private void PanelDraw_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.buttonPaintColor.IsChecked)
            {
                var point = this.panelDraw.PointToClient(Cursor.Position);

                this.drawPoints.Add(point);

                this.panelDraw.Invalidate();
            }
        }
        private void PanelDraw_MouseMove(object sender, MouseEventArgs e)
        {
            // Points are added only while the left button is held, so moving the mouse over the
            // panel without pressing does not draw.
            if (this.buttonPaintColor.IsChecked && e.Button == MouseButtons.Left)
            {
                var point = this.panelDraw.PointToClient(Cursor.Position);

                this.drawPoints.Add(point);

                this.panelDraw.Invalidate();
            }
        }
        /// <summary>
        /// Unchecks the brush, then opens the image editor on the signature's image settings. After
        /// OK the picture is decoded again from the signature's bytes, or cleared when there are
        /// none.
        /// </summary>
        private void ButtonInsertImage_Click(object sender, EventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;

            using (var form = new StiSignatureImageEditorForm(this.currentSignature.Image))
            {
                // When the report has a designer, the dialog becomes owned by it.
                this.currentSignature.Report?.Designer?.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.signatureImage = this.currentSignature.Image.Image != null ? Image.FromStream(new MemoryStream(this.currentSignature.Image.Image)) : null;

                    this.panelDraw.Invalidate();
                }
            }
        }
        /// <summary>
        /// Unchecks the brush and opens the text editor on the signature's text settings. After OK
        /// the panel is repainted to show the new text.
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
        /// Removes the inserted text, inserted image and drawing from the signature and refreshes
        /// the viewer so the page shows the empty signature.
        /// </summary>
        private void ButtonClear_Click(object sender, EventArgs e)
        {
            this.currentSignature.Text.Text = string.Empty;
            this.currentSignature.Image.Image = null;
            this.currentSignature.Draw.Image = null;

            if (this.signatureImage != null)
            {
                // The decoded image is disposed here, because no other reference to it remains
                // after the signature's bytes are cleared.
                this.signatureImage.Dispose();
                this.signatureImage = null;
            }

            using (var graphics = Graphics.FromImage(signatureDrawImage))
            {
                // The canvas is cleared to transparent and not replaced, so new strokes keep
                // drawing onto the same 740x220 bitmap.
                graphics.Clear(Color.Transparent);
            }

            this.buttonPaintColor.IsChecked = false;
            this.panelDraw.Invalidate();
            this.viewerControl.Refresh();
            this.viewerControl.View.Refresh();
        }
        #endregion

        #region IDispose override
        /// <summary>
        /// Releases the unmanaged resources used by the System.Windows.Forms.Form and optionally releases
        /// the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the editor for the given signatures and opens the first one straight away. The
        /// list must not be empty, since ShowNext takes its first item.
        /// </summary>
        public StiSetSignaturesForm(StiViewerControl viewerControl, List<StiElectronicSignature> signatures)
        {
            // Double buffering limits flicker while each mouse move invalidates the drawing panel.
            this.DoubleBuffered = true;

            InitializeComponent();

            // In the designer the form stops after layout, without any signature data or handlers.
            if (this.DesignMode)
                return;

            this.viewerControl = viewerControl;
            this.signatures = signatures;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.buttonLoadSignature.ShowArrow = true;
            this.dropDownButtonChangeStyle.ShowArrow = true;

            // These handlers are attached here, not in the designer code, so they run only outside
            // design mode.
            this.buttonSaveSignature.Click += this.ButtonSaveSignature_Click;
            this.buttonLoadSignature.Click += this.ButtonLoadSignature_Click;
            this.dropDownButtonChangeStyle.Click += this.DropDownButtonChangeStyle_Click;
            this.dropDownButtonChangeStyle.KeyPress += this.DropDownButtonChangeStyle_KeyPress;
            this.buttonInsertText.Click += this.ButtonSetText_Click;
            this.buttonInsertImage.Click += this.ButtonInsertImage_Click;
            this.buttonClear.Click += this.ButtonClear_Click;
            this.panelPreview.Paint += this.PanelPreview_Paint;
            this.panelDraw.Paint += this.PanelDraw_Paint;
            this.panelDraw.MouseMove += this.PanelDraw_MouseMove;
            this.panelDraw.MouseDown += this.PanelDraw_MouseDown;
            this.panelDraw.MouseUp += this.PanelDraw_MouseUp;
            this.panelDraw.MouseHover += this.PanelDraw_MouseHover;

            var drawColor = StiSettings.GetStr("ElectronicSignatureEditorForm", "DrawColor", "");
            if (!string.IsNullOrEmpty(drawColor))
            {
                var color = StiColor.Get(drawColor);
                // A saved color whose alpha is 0 would draw invisible ink, so it is made fully
                // opaque: a fully transparent red becomes solid red.
                if (color.A == 0)
                    color = Color.FromArgb(255, color);

                this.buttonPaintColor.SelectedColor = color;
            }

            // With a single signature there is nowhere to navigate, so Back and Next are hidden
            // and Sign finishes at once.
            if (signatures.Count == 1)
            {
                this.buttonBack.Visible = false;
                this.buttonNext.Visible = false;
            }

            this.Localize();
            this.DoTheming();
            this.DoScaling();
            // ShowNext runs last, after localizing, theming and scaling, because it picks the
            // first signature, fills the controls and sets the form title.
            this.ShowNext();

            this.FormClosed += this.This_FormClosed;
        }
        #endregion
    }
}

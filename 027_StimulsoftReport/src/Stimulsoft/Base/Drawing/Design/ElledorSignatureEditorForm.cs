/*
 * A modal dialog edits one ElledorSignature in three modes chosen by tab: a typed full name and
 * initials rendered in a selectable signature font, a drawing surface that layers an inserted
 * image, a text block and free-hand brush strokes, and a digital-signature placeholder. The
 * constructor clones the signature as a snapshot, then runs Localize, DoTheming, DoScaling, Build
 * and CalculateWindowHeight in that order, because Build sizes the panels that
 * CalculateWindowHeight measures. Every handler writes straight into the passed signature; Ok
 * serializes the stroke bitmap to PNG bytes, and any other close copies the snapshot fields back.
 * Save and load buttons exchange whole signatures with ElledorSignatureCache through a popup list
 * panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.SignatureFonts;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.SignatureFonts;

namespace Stimulsoft.Base.Drawing.Design
{
	#region class ElledorSignatureEditorForm
	[ToolboxItem(false)]
	public partial class ElledorSignatureEditorForm : ElledorFormUX
	{
		#region class ElledorCacheSignaturesPanel
		/// <summary>
		/// Scrollable list painted by hand, one row per cached signature, with a hover highlight
		/// and a delete square on the hovered row. itemsInfo runs parallel to items, index for
		/// index, and OnPaint and both mouse handlers index it by item position, so Fill has to be
		/// called after the panel width is set and after every change to items.
		/// </summary>
		[ToolboxItem(false)]
		[Browsable(false)]
		private class ElledorCacheSignaturesPanel : Panel
		{
			#region class ItemInfo
			/// <summary>
			/// Layout and hover state of one row, kept in content coordinates, that is, before the
			/// scroll offset is applied.
			/// </summary>
			private class ItemInfo
			{
				/// <summary>
				/// Row bounds; the height comes from the cache item's SignatureImageSize.Height, so
				/// rows can differ in height.
				/// </summary>
				public Rectangle ItemRect { get; set; }

				/// <summary>
				/// A 20x20 scaled square inside the top right of the row; OnMouseClick tests it
				/// before ItemRect because it lies inside the row.
				/// </summary>
				public Rectangle DeleteButtonRect { get; set; }

				/// <summary>
				/// Both hover flags are written only by OnMouseMove and decide the row fill color
				/// and whether the delete square is drawn.
				/// </summary>
				public bool IsMouseOver { get; set; }

				public bool IsDeleteMouseOver { get; set; }
			}
			#endregion

			#region Properties
			/// <summary>
			/// Assigned by ButtonLoadSignature_Click after the panel is built; it is null-checked
			/// before hiding it when a row is picked.
			/// </summary>
			public ElledorPopup Popup {	get; set; }
			#endregion

			#region Fields
			/// <summary>
			/// Owning editor; a click on a row hands the item to its LoadSignatureFromCache.
			/// </summary>
			private ElledorSignatureEditorForm form;
			/// <summary>
			/// Same list instance the caller also stores in Tag; deleting a row removes the item
			/// from it.
			/// </summary>
			private List<ElledorSignatureCacheItem> items;
			/// <summary>
			/// Built only by Fill, and only when items is not empty.
			/// </summary>
			private List<ItemInfo> itemsInfo;			
			#endregion

			#region Methods
			/// <summary>
			/// Background and border are drawn in untranslated client coordinates; then either a
			/// centered message for an empty cache or every row, shifted by the scroll position.
			/// </summary>
			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				var g = e.Graphics;

				var rect = this.ClientRectangle;
				ElledorDrawing.FillRectangle(g, ElledorUX.Background, rect);

				// Shrinking by one pixel keeps the right and bottom border lines inside the client
				// area.
				rect.Width -= 1;
				rect.Height -= 1;
				ElledorDrawing.DrawRectangle(g, ElledorUX.ButtonBorder, rect);

				// An empty or null list shows the localized message across the whole client area
				// and returns before itemsInfo is touched.
				if (items == null || items.Count == 0)
				{
					var text = ElledorLocalization.Get("Signature", "NoSavedItems");
					using (SolidBrush brush = new SolidBrush(ElledorUX.Foreground))
					using (StringFormat format = new StringFormat())
                    {
						format.Alignment = StringAlignment.Center;
						format.LineAlignment = StringAlignment.Center;
                        g.DrawString(text, Font, brush, new RectangleF(0, 0, Width, Height), format);
                    }

                    return;
				}

				// AutoScrollPosition is zero or negative, so translating by it moves content up as
				// the user scrolls: scrolled 50 px down, a row at content Y 68 is drawn at Y 18.
				g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);

				for (int index = 0; index < items.Count; index++)
				{
					var item = items[index];
					var itemInfo = itemsInfo[index];

					if (itemInfo.IsMouseOver)
					{
						// The hover fill follows the dark theme flag; in light themes a fixed
						// Office 2013 blue hover color is used.
						using (SolidBrush brush = new SolidBrush(ElledorUX.IsDark ? ElledorUX.ItemBackgroundMouseOver : ElledorStyleOffice2013Blue.ColorButtonButtonMouseOver))
							g.FillRectangle(brush, itemInfo.ItemRect);
					}
					else
						using (SolidBrush brush = new SolidBrush(ElledorUX.ItemBackground))
							g.FillRectangle(brush, itemInfo.ItemRect);

					using (Pen pen = new Pen(ElledorUX.ButtonBorder, 1f))
						g.DrawRectangle(pen, itemInfo.ItemRect);

					// Clipping to the row stops large images and long text from spilling onto
					// neighbouring rows; ResetClip at the end of the loop body frees the next row.
					g.SetClip(itemInfo.ItemRect);

                    #region Draw Preview
                    // The preview repeats the layout rules of PanelPreview_Paint and
                    // PanelDraw_Paint using the values saved in the cache item; a type outside
                    // these two cases draws only the row background and border.
                    switch (item.SignatureType)
					{
						case ElledorSignatureType.SelectStyle:
                            #region ElledorSignatureType.SelectStyle
                            {
								// The font is created at size 16 from the item's own style on
								// every paint.
								var font = new Font(ElledorSignatureFontsHelper.GetFont(item.SelectStyleStyle), 16);

								var fullName = item.SelectStyleFullName;
								var initials = item.SelectStyleInitials;

								// When both name parts are empty the localized placeholder labels
								// are shown, the same fallback the editor preview uses.
								if (string.IsNullOrEmpty(fullName) && string.IsNullOrEmpty(initials))
								{
									fullName = ElledorLocalization.Get("Signature", "FullName");
									initials = ElledorLocalization.Get("Signature", "InitialsSimple");
								}

								// The pen moves left to right: full name first, then 12 scaled px
								// of gap, then initials. At scale 1 with row X 4 and a full name
								// 100 px wide, the name starts at 16 and the initials at 128.
								int x = itemInfo.ItemRect.X + ElledorScale.XXI(12);

								if (!string.IsNullOrEmpty(fullName))
								{
									var size = g.MeasureString(fullName, font);
									using (SolidBrush brush = new SolidBrush(ElledorUX.Foreground))
										g.DrawString(fullName, font, brush, new RectangleF(x, itemInfo.ItemRect.Y + (itemInfo.ItemRect.Height - size.Height) / 2, size.Width, size.Height));

									x += (int)size.Width + ElledorScale.XXI(12);
								}

								if (!string.IsNullOrEmpty(initials))
								{
									var size = g.MeasureString(initials, font);
									using (SolidBrush brush = new SolidBrush(ElledorUX.Foreground))
										g.DrawString(initials, font, brush, new RectangleF(x, itemInfo.ItemRect.Y + (itemInfo.ItemRect.Height - size.Height) / 2, size.Width, size.Height));
								}

								break;
							}
                            #endregion

						case ElledorSignatureType.Draw:
                            #region ElledorSignatureType.Draw
                            {
								// Layers are drawn in the same order as on the editor surface:
								// inserted image, then text, then the stroke bitmap on top.
								if (item.ImageImage != null)
								{
									// The stored bytes are decoded on each paint and the decoded
									// image is released at the end of the using block.
									using (var signatureImage = Image.FromStream(new MemoryStream(item.ImageImage)))
                                    {
										// Stretch without aspect ratio fills the whole row,
										// changing the image proportions.
										if (item.ImageStretch && !item.ImageAspectRatio)
										{
											g.DrawImage(signatureImage, itemInfo.ItemRect);
										}
										else
                                        {
											int X = itemInfo.ItemRect.X;
											int Y = itemInfo.ItemRect.Y;
											// Otherwise the image keeps its natural pixel size,
											// except that stretch with aspect ratio uses a square
											// of the row's smaller side: a 300x60 row gives a
											// 60x60 image.
											var size = new Size(signatureImage.Width, signatureImage.Height);

											if (item.ImageStretch && item.ImageAspectRatio)
                                            {
												int maxSize = Math.Min(itemInfo.ItemRect.Width, itemInfo.ItemRect.Height);
												size = new Size(maxSize, maxSize);
											}

											// Center places the image at X plus half the spare
											// width: a 60 px image in a 300 px row starting at 4
											// lands at 124. Right aligns its right edge with the
											// row's right edge.
											switch (item.ImageHorAlignment)
											{
												case ElledorHorAlignment.Left:
													X = itemInfo.ItemRect.X;
													break;

												case ElledorHorAlignment.Center:
													X = itemInfo.ItemRect.X + (itemInfo.ItemRect.Width - size.Width) / 2;
													break;

												case ElledorHorAlignment.Right:
													X = itemInfo.ItemRect.Right - size.Width;
													break;
											}

											// Vertical placement follows the same pattern as the
											// horizontal one: top edge, half the spare height, or
											// bottom edge.
											switch (item.ImageVertAlignment)
											{
												case ElledorVertAlignment.Top:
													Y = itemInfo.ItemRect.Y;
													break;

												case ElledorVertAlignment.Center:
													Y = itemInfo.ItemRect.Y + (itemInfo.ItemRect.Height - size.Height) / 2;
													break;

												case ElledorVertAlignment.Bottom:
													Y = itemInfo.ItemRect.Bottom - size.Height;
													break;
											}

											g.DrawImage(signatureImage, new RectangleF(X, Y, size.Width, size.Height));
										}
									}
								}

								if (!string.IsNullOrEmpty(item.TextText))
								{
									using (SolidBrush brush = new SolidBrush(item.TextColor))
									using (StringFormat format = new StringFormat())
                                    {
										// The Width alignment is drawn with Near, the same as
										// Left.
										switch (item.TextHorAlignment)
										{
											case ElledorTextHorAlignment.Left:
												format.Alignment = StringAlignment.Near;
												break;

											case ElledorTextHorAlignment.Center:
												format.Alignment = StringAlignment.Center;
												break;

											case ElledorTextHorAlignment.Right:
												format.Alignment = StringAlignment.Far;
												break;

											case ElledorTextHorAlignment.Width:
												format.Alignment = StringAlignment.Near;
												break;
										}

										// Text vertical alignment maps Top, Center and Bottom to
										// Near, Center and Far line alignment.
										switch (item.TextVertAlignment)
										{
											case ElledorVertAlignment.Top:
												format.LineAlignment = StringAlignment.Near;
												break;

											case ElledorVertAlignment.Center:
												format.LineAlignment = StringAlignment.Center;
												break;

											case ElledorVertAlignment.Bottom:
												format.LineAlignment = StringAlignment.Far;
												break;
										}

										// The text rectangle starts at the item origin.
										g.DrawString(item.TextText, item.TextFont, brush, new RectangleF(itemInfo.ItemRect.X, itemInfo.ItemRect.Y, itemInfo.ItemRect.Width, itemInfo.ItemRect.Height), format);
									}
								}

								// The stroke bitmap is stretched over the whole row, whatever its
								// pixel size.
								if (item.SignatureImageBytes != null)
								{
									using (var signatureImage = Image.FromStream(new MemoryStream(item.SignatureImageBytes)))
										g.DrawImage(signatureImage, itemInfo.ItemRect);
								}

								break;
							}
                            #endregion
					}
                    #endregion

                    #region Draw Delete Button
                    // The delete square appears only on the hovered row, its fill showing whether
                    // the pointer is over the square itself.
                    if (itemInfo.IsMouseOver)
					{
						using (SolidBrush brush = new SolidBrush(itemInfo.IsDeleteMouseOver ? ElledorUX.ButtonBackgroundMouseOver : ElledorUX.ButtonBackground))
							g.FillRectangle(brush, itemInfo.DeleteButtonRect);
						
						using (Pen pen = new Pen(ElledorUX.ButtonBorder, 1f))
							g.DrawRectangle(pen, itemInfo.DeleteButtonRect);

						var image = ElledorReportDesignImages.Actions.Remove(ElledorImageSize.Small, true);
						// The remove icon is inset 2 scaled px from the square's top left corner
						// and drawn at its own pixel size.
						g.DrawImage(image, new Rectangle(itemInfo.DeleteButtonRect.X + ElledorScale.I2, itemInfo.DeleteButtonRect.Y + ElledorScale.I2, image.Width, image.Height));
					}
                    #endregion

                    g.ResetClip();
				}
			}

			/// <summary>
			/// The pointer is converted to content coordinates by subtracting AutoScrollPosition:
			/// pointer Y 10 with the list scrolled 50 px down becomes 60. Each row's two flags are
			/// updated, and a repaint is requested only when some flag changed, so plain pointer
			/// movement inside one row repaints nothing.
			/// </summary>
			protected override void OnMouseMove(MouseEventArgs e)
			{
				base.OnMouseMove(e);

				bool invalidate = false;
				var location = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);

				for (int index = 0; index < items.Count; index++)
                {
					var itemInfo = itemsInfo[index];
					bool cond = itemInfo.ItemRect.Contains(location);
					if (itemInfo.IsMouseOver != cond)
                    {
						itemInfo.IsMouseOver = cond;
						invalidate = true;
                    }

					cond = itemInfo.DeleteButtonRect.Contains(location);
					if (itemInfo.IsDeleteMouseOver != cond)
					{
						itemInfo.IsDeleteMouseOver = cond;
						invalidate = true;
					}
				}

				if (invalidate)
					this.Invalidate();
			}

			/// <summary>
			/// Rows are tested in order; within a row the delete square is checked first, since it
			/// lies inside the row and would otherwise trigger a load.
			/// </summary>
			protected override void OnMouseClick(MouseEventArgs e)
			{
				base.OnMouseClick(e);
				var location = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);

				for (int index = 0; index < items.Count; index ++)
                {
					var itemInfo = itemsInfo[index];

					if (itemInfo.DeleteButtonRect.Contains(location))
					{
						// The item is removed from the persisted cache, then from both parallel
						// lists at the same index so they stay aligned; Fill recomputes positions
						// so later rows move up, and the method returns because the indices have
						// shifted.
						ElledorSignatureCache.DeleteAndSave(items[index]);
						
						items.RemoveAt(index);
						itemsInfo.RemoveAt(index);

						this.Fill();
						this.Invalidate();

						return;
					}

					if (itemInfo.ItemRect.Contains(location))
					{
						// The popup is hidden before the item is loaded into the editor.
						if (Popup != null)
							Popup.Hide();

						form.LoadSignatureFromCache(items[index]);

						return;
					}
				}
			}

			/// <summary>
			/// Rows are stacked top to bottom: left at 4 scaled px, width equal to the panel width
			/// minus 18 scaled px, height equal to the item's stored height, with 4 scaled px
			/// between rows. At scale 1 with heights 60 and 80, rows start at Y 4 and 68. An empty
			/// list leaves itemsInfo untouched.
			/// </summary>
			public void Fill()
			{
				if (items.Count > 0)
				{
					this.itemsInfo = new List<ItemInfo>();

					int width = this.Width - ElledorScale.XXI(18);
					int top = ElledorScale.I4;
					for (int index = 0; index < items.Count; index++)
					{						
						var item = items[index];

						var rect = new Rectangle(ElledorScale.XXI(4), top, width, item.SignatureImageSize.Height);
						var itemInfo = new ItemInfo
						{
							ItemRect = rect,
							DeleteButtonRect = new Rectangle(rect.Width - ElledorScale.XXI(24), rect.Y + ElledorScale.I4, ElledorScale.XXI(20), ElledorScale.XXI(20))
						};

						this.itemsInfo.Add(itemInfo);

						top += itemsInfo[index].ItemRect.Height + ElledorScale.I4;
					}
				}
			}

			/// <summary>
			/// Only stores the references; itemsInfo stays null until Fill runs. Double buffering
			/// keeps the frequent hover repaints from flickering.
			/// </summary>
			public ElledorCacheSignaturesPanel(ElledorSignatureEditorForm form, List<ElledorSignatureCacheItem> items)
			{
				this.form = form;
				this.items = items;
				this.DoubleBuffered = true;
			}
			#endregion
		}
        #endregion

        #region Fields
        /// <summary>
        /// Side length, in stroke-bitmap pixels, of the square stamped at each brush event;
        /// replaced by the chosen weight's PenSize.
        /// </summary>
        private float panelDrawPenSize = ElledorScale.I1;
        #endregion

        #region Fields

        /// <summary>
        /// The signature being edited; every handler changes it in place, not a copy.
        /// </summary>
        private ElledorSignature signature;
        /// <summary>
        /// Snapshot cloned before any edit, the source This_FormClosed restores from when the
        /// dialog is not confirmed.
        /// </summary>
        private ElledorSignature defaultSignature;

		/// <summary>
		/// Cached 16 pt font of the current style; it is rebuilt only when the style changes, in
		/// Build, ButtonStyle_Click and LoadSignatureFromCache.
		/// </summary>
		private Font currentPreviewFont;
		/// <summary>
		/// A new popup is created on every opening; the field keeps the latest one so
		/// ButtonStyle_Click can hide it.
		/// </summary>
		private ElledorPopup popupStyles;
		/// <summary>
		/// Latest cache popup; the list panel also holds it and hides it when a row is picked.
		/// </summary>
		private ElledorPopup popupCacheSignatures;

		/// <summary>
		/// Brush strokes at the unscaled paint size; mouse positions are divided by the scale
		/// factor to map into it, and it is saved as PNG bytes on Ok and on save.
		/// </summary>
		private Image signatureDrawImage = null;
		/// <summary>
		/// Decoded copy of the inserted image bytes, drawn beneath the text and strokes.
		/// </summary>
		private Image signatureImage = null;

		/// <summary>
		/// Drop-down menu lists, built on first opening and then reused. Handlers and
		/// LoadSignatureFromCache index them by position: text menu 1 horizontal and 2 vertical;
		/// image menu 0 aspect ratio, 1 stretch, 2 horizontal, 3 vertical.
		/// </summary>
		private List<ElledorSignatureColorSelectionCustomItem> buttonPaintColorAdditionalItems = null;
		private List<ElledorSignatureColorSelectionCustomItem> buttonSetTextAdditionalItems = null;
		private List<ElledorSignatureColorSelectionCustomItem> buttonInsertImageAdditionalItems = null;
        #endregion

        /// <summary>
        /// In design mode the method returns before the signature is used, so the form can open
        /// without one. The clone is taken before any step that writes into the signature.
        /// </summary>
        public ElledorSignatureEditorForm(ElledorSignature signature)
		{
			this.DoubleBuffered = true;
			this.InitializeComponent();

            if (this.DesignMode) return;

            this.signature = signature;
            this.defaultSignature = (ElledorSignature)signature.Clone();

            if (ElledorOptions.Appearance.ShowFormsHelp)
                HelpButton = true;

            // Build sizes the drawing panels that CalculateWindowHeight measures, so the two must
            // run in this order.
            Localize();
			DoTheming();
			DoScaling();
			Build();
			CalculateWindowHeight();
		}

		#region Methods
		/// <summary>
		/// Replaces the designer's fixed texts with localized strings; the icon-only save, load and
		/// clear buttons get tooltips only.
		/// </summary>
		private void Localize()
		{
			this.Text = ElledorLocalization.Get("Components", "ElledorSignature");
			btOk.Text = ElledorLocalization.Get("Buttons", "Ok");
			btCancel.Text = ElledorLocalization.Get("Buttons", "Cancel");

			pageSelectStyle.Text = ElledorLocalization.Get("PropertyEnum", "ElledorSignatureTypeSelectStyle");
			pageDraw.Text = ElledorLocalization.Get("PropertyEnum", "ElledorSignatureTypeDraw");
			pageDigitalSignature.Text = ElledorLocalization.Get("PropertyEnum", "ElledorSignatureTypeDigitalSignature");

			labelFullName.Text = ElledorLocalization.Get("Signature", "FullName");
			labelInitials.Text = ElledorLocalization.Get("Signature", "Initials");
			dropDownButtonChangeStyle.Text = ElledorLocalization.Get("ChartRibbon", "Style");

			pageSelectStyle.Text = ElledorLocalization.Get("PropertyEnum", "ElledorSignatureTypeSelectStyle");
			pageDraw.Text = ElledorLocalization.Get("PropertyEnum", "ElledorSignatureTypeDraw");
			pageDigitalSignature.Text = ElledorLocalization.Get("PropertyEnum", "ElledorSignatureTypeDigitalSignature");

			buttonInsertImage.Text = ElledorLocalization.Get("Signature", "InsertImage");
			toolTip.SetToolTip(buttonInsertImage, ElledorLocalization.Get("Signature", "InsertImage"));

			buttonSetText.Text = ElledorLocalization.Get("Signature", "InsertText");
			toolTip.SetToolTip(buttonSetText, ElledorLocalization.Get("Signature", "InsertText"));

			buttonPaintColor.Text = ElledorLocalization.Get("Signature", "UseBrush");
			toolTip.SetToolTip(buttonPaintColor, ElledorLocalization.Get("Signature", "UseBrush"));

			toolTip.SetToolTip(buttonSaveSignature, ElledorLocalization.Get("Signature", "SaveSignature"));
			toolTip.SetToolTip(buttonLoadSignature, ElledorLocalization.Get("Signature", "LoadSignature"));
			toolTip.SetToolTip(buttonClear, ElledorLocalization.Get("Gui", "monthcalendar_clearbutton"));
		}

		/// <summary>
		/// Only the toolbar strip follows the theme background; the drawing surface keeps its own
		/// white fill in PanelDraw_Paint.
		/// </summary>
		private void DoTheming()
		{
			toolBarSignature.BackColor = ElledorUX.Background;
		}

		/// <summary>
		/// Right-aligns the style drop-down with the initials box and assigns the small toolbar
		/// icons.
		/// </summary>
		private void DoScaling()
		{
			dropDownButtonChangeStyle.Left = textBoxInitials.Right - dropDownButtonChangeStyle.Width;

			buttonPaintColor.Image = ElledorReportDesignImages.Signature.Brush(ElledorImageSize.Small, true);
			buttonSetText.Image = ElledorReportDesignImages.Signature.Text(ElledorImageSize.Small, true);
			buttonInsertImage.Image = ElledorReportDesignImages.Signature.Image(ElledorImageSize.Small, true);
			buttonClear.Image = ElledorReportDesignImages.Signature.ClearContent(ElledorImageSize.Small, true);

			buttonSaveSignature.Image = ElledorReportDesignImages.Signature.Save(ElledorImageSize.Small, true);
			buttonLoadSignature.Image = ElledorReportDesignImages.Signature.Open(ElledorImageSize.Small, true);
		}

		/// <summary>
		/// With layout suspended, the four toolbar buttons are laid out in one row 1 scaled px
		/// apart, the tab width becomes the widest of the toolbar, the name box and the drawing
		/// panel plus margins, narrower panels are centered, and the form is sized around the
		/// result. Example at scale 1: toolbar right 346 and name box right 360 give 366; a 300 px
		/// drawing panel gives diff 33 and panels at left 39; the final tab width is 368.
		/// </summary>
		private void CalculateWindowHeight()
		{
			headerPanel.SuspendLayout();

			tabControl.SuspendLayout();
			pageSelectStyle.SuspendLayout();
			pageDraw.SuspendLayout();
			pageDigitalSignature.SuspendLayout();

			panelDraw.SuspendLayout();
			panelDigitalSignature.SuspendLayout();

			this.SuspendLayout();

            buttonPaintColor.Top = buttonSetText.Top = buttonInsertImage.Top = buttonClear.Top = ElledorScale.XXI(4);

            buttonPaintColor.Left = ElledorScale.I12;
			buttonSetText.Left = buttonPaintColor.Right + ElledorScale.I1;
			buttonInsertImage.Left = buttonSetText.Right + ElledorScale.I1;
			buttonClear.Left = buttonInsertImage.Right + ElledorScale.I1;

			panelDigitalSignature.Top = ElledorScale.I12;

			int tabWidth = buttonClear.Right;
			if (textBoxFullName.Right > tabWidth)
				tabWidth = textBoxFullName.Right;
			tabWidth = tabWidth + ElledorScale.I6;

			// A drawing panel wider than the controls sets the tab width itself, with 12 scaled px
			// on each side, and both panels sit at left 12.
			if (panelDraw.Width > tabWidth)
			{
				tabWidth = panelDraw.Width + ElledorScale.I12 + ElledorScale.I12;

				panelDraw.Left = ElledorScale.I12;
				panelDigitalSignature.Left = ElledorScale.I12;
			}
			else
			{
				int diff = (tabWidth - panelDraw.Width) / 2;

				panelDraw.Left = ElledorScale.I6 + diff;
				panelDigitalSignature.Left = ElledorScale.I6 + diff;
			}

			tabWidth += ElledorScale.I2;
			tabControl.Width = tabWidth;

			// Tab height is the lower of the preview bottom and the drawing panel bottom plus 34
			// scaled px.
			int tabHeight = panelPreview.Bottom;
			if (panelDraw.Bottom > tabHeight)
				tabHeight = panelDraw.Bottom;

			tabHeight += ElledorScale.YYI(34);
			tabControl.Height = tabHeight;			

			// Load and save sit side by side ending at the tab control's right edge, keeping their
			// designer Top.
			buttonLoadSignature.Left = tabControl.Right - buttonLoadSignature.Width;
			buttonSaveSignature.Left = buttonLoadSignature.Left - buttonSaveSignature.Width;

			// Client width is the tab width plus 38 scaled px; height stacks the tab bottom, a 12
			// scaled px gap and the bottom button panel.
			this.ClientSize = new Size(tabWidth + ElledorScale.XXI(38), tabControl.Bottom + ElledorScale.I12 + headerPanel.Height);

			headerPanel.ResumeLayout();

			panelDraw.ResumeLayout();
			panelDigitalSignature.ResumeLayout();

			tabControl.ResumeLayout();
			pageSelectStyle.ResumeLayout();
			pageDraw.ResumeLayout();
			pageDigitalSignature.ResumeLayout();

			this.ResumeLayout();
		}

		/// <summary>
		/// Sizes the panels to the signature, selects the tab for its type, wires every handler and
		/// decodes the stored images. The tab is selected before SelectedIndexChanged is
		/// subscribed, and the name boxes are filled before their TextChanged handlers are
		/// attached, so building the form writes nothing back into the signature.
		/// </summary>
		private void Build()
		{
			// The paint rectangle is unscaled: the panels are scaled up with XXI and YYI, while
			// the stroke bitmap stays at this unscaled size.
			var psignatureSize = signature.GetPaintRectangle(true, false);
			panelDraw.Width = ElledorScale.XXI(psignatureSize.Width);
			panelDraw.Height = ElledorScale.YYI(psignatureSize.Height);

			panelDigitalSignature.Width = ElledorScale.XXI(psignatureSize.Width);
			panelDigitalSignature.Height = ElledorScale.YYI(psignatureSize.Height);

            // A type other than these three leaves the tab control on its default page.
            switch (signature.SignatureType)
			{
				case ElledorSignatureType.SelectStyle:
					tabControl.SelectedIndex = 0;
					break;

				case ElledorSignatureType.Draw:
					tabControl.SelectedIndex = 1;
					break;

				case ElledorSignatureType.Digital:
					tabControl.SelectedIndex = 2;
					break;
			}
			tabControl.SelectedIndexChanged += TabControl_SelectedIndexChanged;

            buttonSaveSignature.Click += ButtonSaveSignature_Click;

            buttonLoadSignature.IsDrawDropDownArrow = true;
            buttonLoadSignature.Click += ButtonLoadSignature_Click;

            /// Select Style
            dropDownButtonChangeStyle.IsDrawDropDownArrow = true;
			dropDownButtonChangeStyle.Click += DropDownButtonChangeStyle_Click;
			currentPreviewFont = new Font(ElledorSignatureFontsHelper.GetFont(signature.SelectStyle.Style), 16f);

			/// Draw
			buttonPaintColor.AddSeparatorAtEnd = true;
			buttonPaintColor.InitAdditionalItems += ButtonPaintColor_InitAdditionalItems;
			buttonPaintColor.ShowTransparent = false;

			buttonSetText.AddSeparatorAtEnd = true;
			buttonSetText.IsCheckelableActionButton = false;
			buttonSetText.InitAdditionalItems += ButtonSetText_InitAdditionalItems;
			buttonSetText.ActionClick += ButtonSetText_ActionClick;
			buttonSetText.SelectedColorChanged += ButtonSetText_SelectedColorChanged;

			textBoxFullName.Text = signature.SelectStyle.FullName;
			textBoxInitials.Text = signature.SelectStyle.Initials;

			textBoxFullName.TextChanged += TextBoxFullName_TextChanged;
			textBoxInitials.TextChanged += TextBoxInitials_TextChanged;

			buttonInsertImage.ShowThemeColors = false;
			buttonInsertImage.ShowStandardColors = false;
			buttonInsertImage.ShowTransparent = false;
			buttonInsertImage.ShowMoreColors = false;
			buttonInsertImage.IsCheckelableActionButton = false;
			buttonInsertImage.ShowColorRect = false;
			buttonInsertImage.InitAdditionalItems += ButtonInsertImage_InitAdditionalItems;
			buttonInsertImage.ActionClick += ButtonInsertImage_ActionClick;

			buttonClear.Click += ButtonClear_Click;

			panelPreview.Paint += PanelPreview_Paint;
			panelDraw.Paint += PanelDraw_Paint;
			panelDraw.MouseMove += PanelDraw_MouseMove;
			panelDraw.MouseDown += PanelDraw_MouseDown;

			panelDigitalSignature.Paint += PanelDigitalSignature_Paint;

			if (signature.SignatureImageBytes != null)
			{
				try
				{
					// Stored bytes are decoded and resized to the unscaled paint size, so the
					// mouse mapping stays one-to-one. If decoding fails, the exception is
					// swallowed and an empty bitmap of the unscaled paint size is used.
					this.signatureDrawImage = new Bitmap(Image.FromStream(new MemoryStream(signature.SignatureImageBytes)), psignatureSize.Size.ToSize());
				}
				catch
				{ 
					this.signatureDrawImage = new Bitmap((int)psignatureSize.Size.Width, (int)psignatureSize.Size.Height);
				}
			}
			else
			{
				// Without stored strokes a blank bitmap of the unscaled paint size is created, so
				// drawing always has a target.
				this.signatureDrawImage = new Bitmap((int)psignatureSize.Size.Width, (int)psignatureSize.Size.Height);
			}

			// A decode failure is swallowed and leaves signatureImage null, so nothing is drawn
			// for the image.
			if (signature.Image.Image != null)
			{
				try
				{
					signatureImage = new Bitmap(Image.FromStream(new MemoryStream(signature.Image.Image)));
				}
				catch
				{ 
				}
			}

			// Subscribed last, after every field the restore path reads has been set up.
			this.FormClosed += This_FormClosed;
		}

		/// <summary>
		/// Text, image and style edits were already written live; only the stroke bitmap still has
		/// to be serialized. PNG keeps transparency, so the layers under the strokes stay visible.
		/// Setting DialogResult to OK closes the modal dialog and makes This_FormClosed skip the
		/// restore.
		/// </summary>
		private void This_OkClick(Object sender, EventArgs e)
		{
			if (this.signatureDrawImage == null)
			{
				signature.SignatureImageBytes = null;
			}
			else
            {
				using (var stream = new MemoryStream())
				{
					this.signatureDrawImage.Save(stream, ImageFormat.Png);
					signature.SignatureImageBytes = stream.ToArray();
				}
			}

			this.DialogResult = DialogResult.OK;
		}

        /// <summary>
        /// Opens a fixed page of the help viewer.
        /// </summary>
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            ElledorHelpProvider.ShowHelpViewer("user-manual/report_internals_appearance_borders_simple_borders.htm");
        }

		/// <summary>
		/// Any result other than OK, such as Cancel or the close box, copies the snapshot fields
		/// back one by one into the same signature instance, so other holders of that object see
		/// the old values. Only the fields listed here are restored.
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

				this.signature.SelectStyle.FullName = this.defaultSignature.SelectStyle.FullName;
				this.signature.SelectStyle.Initials = this.defaultSignature.SelectStyle.Initials;
				this.signature.SelectStyle.Style = this.defaultSignature.SelectStyle.Style;
				this.signature.SelectStyle.CustomFont = this.defaultSignature.SelectStyle.CustomFont;
			}
		}

		/// <summary>
		/// Switching tabs changes SignatureType at once; the digital tab disables save and load,
		/// the other two enable them again.
		/// </summary>
		private void TabControl_SelectedIndexChanged(Object sender, EventArgs e)
		{
			switch (tabControl.SelectedIndex)
			{
				case 0:
					signature.SignatureType = ElledorSignatureType.SelectStyle;
					buttonSaveSignature.Enabled = true;
					buttonLoadSignature.Enabled = true;
					break;

				case 1:
					signature.SignatureType = ElledorSignatureType.Draw;
					buttonSaveSignature.Enabled = true;
					buttonLoadSignature.Enabled = true;
					break;

				case 2:
					signature.SignatureType = ElledorSignatureType.Digital;
					buttonSaveSignature.Enabled = false;
					buttonLoadSignature.Enabled = false;
					break;
			}
		}
        #endregion

        #region Methods.Panel Digital Signature
        /// <summary>
        /// Fills the panel gray and, when it is wider than 40 scaled px, draws the red localized
        /// watermark centered with 12 scaled px margins on each side.
        /// </summary>
        private void PanelDigitalSignature_Paint(object sender, PaintEventArgs e)
        {
			var rect = new RectangleF(0, 0, panelDigitalSignature.ClientRectangle.Width, panelDigitalSignature.ClientRectangle.Height);

			using (var brush = new SolidBrush(Color.FromArgb(211, 211, 211)))
				ElledorDrawing.FillRectangle(e.Graphics, brush, rect);

			if (rect.Width > ElledorScale.XXI(40))
			{
				rect.X += ElledorScale.I12;
				rect.Width -= ElledorScale.I12 + ElledorScale.I12;

				using (var font = new Font("Segoe UI", 10))
				using (var format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;

					e.Graphics.DrawString(ElledorLocalization.Get("Signature", "DigitalSignatureEmptyWatermark"), font, Brushes.Red, rect, format);
				}
            }
        }

		/// <summary>
		/// Serializes the current strokes into SignatureImageBytes first so the cached copy
		/// includes them; a cancelled dialog reverts that field in This_FormClosed. The cache item
		/// stores the drawing panel size divided by the scale factor, so a 450 px panel at factor
		/// 1.5 is saved as 300. The cache is persisted and a message box confirms it.
		/// </summary>
		private void ButtonSaveSignature_Click(object sender, EventArgs e)
        {
			if (this.signatureDrawImage != null)
			{
				using (var stream = new MemoryStream())
				{
					this.signatureDrawImage.Save(stream, ImageFormat.Png);
					signature.SignatureImageBytes = stream.ToArray();
				}
			}

			var item = new ElledorSignatureCacheItem(this.signature, new Size((int)(panelDraw.Width / ElledorScale.Factor), (int)(panelDraw.Height / ElledorScale.Factor)));

			ElledorSignatureCache.AddAndSave(item);

			MessageBox.Show(this, ElledorLocalization.Get("Signature", "SignatureSavedSuccessfully"), ElledorLocalization.Get("Components", "ElledorSignature"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void ButtonLoadSignature_Click(object sender, EventArgs e)
        {
			// A fresh list is built from the persisted cache and shared between the panel and its
			// Tag.
			var items = new List<ElledorSignatureCacheItem>(ElledorSignatureCache.Load());

			var panel = new ElledorCacheSignaturesPanel(this, items)
			{ 
				Height = ElledorScale.I4,
				AutoScroll = true,
				Tag = items
			};

			if (items != null && items.Count > 0)
			{
				// Panel height starts at 4 scaled px and grows by each row height plus 4 scaled
				// px, the same steps Fill uses for row tops, so AutoScrollMinSize matches the full
				// content. Width is the widest scaled signature plus 20 scaled px.
				int maxSignatureWidth = 0;
				foreach (var item in items)
                {
					if (ElledorScale.XXI(item.SignatureImageSize.Width) > maxSignatureWidth)
						maxSignatureWidth = ElledorScale.XXI(item.SignatureImageSize.Width);

					panel.Height += item.SignatureImageSize.Height + ElledorScale.I4;
                }

				maxSignatureWidth += ElledorScale.XXI(20);

				panel.Width = maxSignatureWidth;
				panel.AutoScrollMinSize = new Size(0, panel.Height);
				// The visible height is capped at 600 scaled px; longer lists scroll because the
				// minimum scroll size keeps the full height.
				if (panel.Height > ElledorScale.XXI(600))
					panel.Height = ElledorScale.XXI(600);
			}
			else
            {
				// An empty cache gets a fixed 300x100 scaled panel for the centered message.
				panel.Width = ElledorScale.XXI(300);
				panel.Height = ElledorScale.YYI(100);
			}
			// Fill runs after the width is final because row widths are derived from it.
			panel.Fill();
	
			this.popupCacheSignatures = new ElledorPopup(panel);
			panel.Popup = this.popupCacheSignatures;

			Rectangle screen = buttonLoadSignature.RectangleToScreen(buttonLoadSignature.ClientRectangle);
			int topPopup = screen.Bottom + ElledorScale.I2;

			// The popup is right-aligned with the load button and opens 2 scaled px below it.
			this.popupCacheSignatures.Show(new Point(screen.Left + screen.Width - popupCacheSignatures.Width, topPopup));
		}

		/// <summary>
		/// Copies every field of the cached item into the edited signature, then rebuilds the
		/// preview font, the name boxes, both decoded images, the selected tab and the menu check
		/// marks, and repaints. Setting the name boxes raises TextChanged, but those handlers
		/// compare with the signature first, find equal values and do nothing.
		/// </summary>
		private void LoadSignatureFromCache(ElledorSignatureCacheItem item)
        {
			signature.SignatureType = item.SignatureType;

			signature.Text.Text = item.TextText;
			// The font is cloned so the signature does not share the cache item's Font instance.
			signature.Text.Font = (Font)item.TextFont.Clone();
			signature.Text.Color = item.TextColor;
			signature.Text.HorAlignment = item.TextHorAlignment;
			signature.Text.VertAlignment = item.TextVertAlignment;

			signature.Image.Stretch = item.ImageStretch;
			signature.Image.AspectRatio = item.ImageAspectRatio;
			signature.Image.HorAlignment = item.ImageHorAlignment;
			signature.Image.VertAlignment = item.ImageVertAlignment;
			signature.Image.Image = item.ImageImage;

			signature.SelectStyle.FullName = item.SelectStyleFullName;
			signature.SelectStyle.Initials = item.SelectStyleInitials;
			signature.SelectStyle.Style = item.SelectStyleStyle;
			currentPreviewFont = new Font(ElledorSignatureFontsHelper.GetFont(signature.SelectStyle.Style), 16f);
			signature.SelectStyle.CustomFont = item.SelectStyleCustomFont;

			signature.SignatureImageBytes = item.SignatureImageBytes;

			this.textBoxFullName.Text = signature.SelectStyle.FullName;
			this.textBoxInitials.Text = signature.SelectStyle.Initials;

			// The stroke bitmap is rebuilt at the unscaled paint size, the same size Build uses; a
			// decode failure keeps the previous bitmap.
			var psignatureSize = signature.GetPaintRectangle(true, false);
			if (signature.SignatureImageBytes != null)
			{
				try
				{
					this.signatureDrawImage = new Bitmap(Image.FromStream(new MemoryStream(signature.SignatureImageBytes)), psignatureSize.Size.ToSize());
				}
				catch
				{
				}
			}
			else
			{
				this.signatureDrawImage = new Bitmap((int)psignatureSize.Size.Width, (int)psignatureSize.Size.Height);
			}

			if (signature.Image.Image != null)
			{
				try
				{
					signatureImage = new Bitmap(Image.FromStream(new MemoryStream(signature.Image.Image)));
				}
				catch
				{
				}
			}
			else
			{
				// Clearing the decoded image when the item has none stops the previous image from
				// still being drawn.
				signatureImage = null;
			}

			// Setting SelectedIndex raises SelectedIndexChanged, which writes the same
			// SignatureType back and updates the save and load buttons.
			switch (signature.SignatureType)
			{
				case ElledorSignatureType.SelectStyle:
					tabControl.SelectedIndex = 0;
					break;

				case ElledorSignatureType.Draw:
					tabControl.SelectedIndex = 1;
					break;

				case ElledorSignatureType.Digital:
					tabControl.SelectedIndex = 2;
					break;
			}

			// Menus are synced only if they have been built; otherwise their first opening builds
			// them from the loaded signature.
			if (buttonSetTextAdditionalItems != null)
			{
                foreach (var item2 in buttonSetTextAdditionalItems[1].SubItems)
                {
					item2.IsChecked = (ElledorTextHorAlignment)item2.Tag == signature.Text.HorAlignment;
				}

				foreach (var item2 in buttonSetTextAdditionalItems[2].SubItems)
				{
					item2.IsChecked = (ElledorVertAlignment)item2.Tag == signature.Text.VertAlignment;
				}
			}

			if (buttonInsertImageAdditionalItems != null)
            {
				buttonInsertImageAdditionalItems[0].IsChecked = signature.Image.AspectRatio;
				buttonInsertImageAdditionalItems[1].IsChecked = signature.Image.Stretch;

				foreach (var item2 in buttonInsertImageAdditionalItems[2].SubItems)
				{
					item2.IsChecked = (ElledorHorAlignment)item2.Tag == signature.Image.HorAlignment;
				}

				foreach (var item2 in buttonInsertImageAdditionalItems[3].SubItems)
				{
					item2.IsChecked = (ElledorVertAlignment)item2.Tag == signature.Image.VertAlignment;
				}
			}

			panelPreview.Invalidate();
			panelDraw.Invalidate();
		}
        #endregion

        #region Methods.Panel Select Style
        /// <summary>
        /// Background and border first, then the full name and initials in the cached style font,
        /// each centered vertically, left to right with a 12 scaled px gap, the same layout as a
        /// cache row.
        /// </summary>
        private void PanelPreview_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			Rectangle rect = panelPreview.ClientRectangle;
			ElledorDrawing.FillRectangle(g, ElledorUX.Background, rect);

			rect.Width -= 1;
			rect.Height -= 1;
			ElledorDrawing.DrawRectangle(g, ElledorUX.ButtonBorder, rect);

			string fullName = signature.SelectStyle.FullName;
			string initials = signature.SelectStyle.Initials;

			// Both parts empty shows the localized placeholder labels so the style is still
			// visible.
			if (string.IsNullOrEmpty(fullName) && string.IsNullOrEmpty(initials))
            {
				fullName = ElledorLocalization.Get("Signature", "FullName");
				initials = ElledorLocalization.Get("Signature", "InitialsSimple");
			}

			// The preview font is rebuilt only when the style changes, in Build,
			// ButtonStyle_Click and LoadSignatureFromCache.
			float x = this.DisplayRectangle.X + ElledorScale.XXI(12);

			if (!string.IsNullOrEmpty(fullName))
			{
				var size = g.MeasureString(fullName, currentPreviewFont);
				using (SolidBrush brush = new SolidBrush(ElledorUX.Foreground))
					g.DrawString(fullName, currentPreviewFont, brush, new RectangleF(x, (rect.Height - size.Height) / 2, size.Width, size.Height));

				x += size.Width + ElledorScale.XXI(12);
			}

			if (!string.IsNullOrEmpty(initials))
			{
				var size = g.MeasureString(initials, currentPreviewFont);
				using (SolidBrush brush = new SolidBrush(ElledorUX.Foreground))
					g.DrawString(initials, currentPreviewFont, brush, new RectangleF(x, (rect.Height - size.Height) / 2, size.Width, size.Height));
			}
		}

		/// <summary>
		/// Lists every ElledorSignatureStyle value as a 40 scaled px button stacked vertically,
		/// each previewing the current name and initials. The panel height is 40 per style plus 4,
		/// so five styles give 204 at scale 1. A new popup is built on each click and right-aligned
		/// under the button.
		/// </summary>
		private void DropDownButtonChangeStyle_Click(object sender, EventArgs e)
		{
			var signatureStyles = Enum.GetValues(typeof(ElledorSignatureStyle));

			var panel = new ElledorStylesPanel
			{
				Width = ElledorScale.XXI(324),
				Height = ElledorScale.YYI(40) * signatureStyles.Length + ElledorScale.YYI(4),
			};

			int top = ElledorScale.XXI(2);
			foreach (ElledorSignatureStyle style in signatureStyles)
			{
				var button = new ElledorSignatureStyleButton(style)
				{
					Width = ElledorScale.XXI(320),
					Height = ElledorScale.YYI(40),
					Left = ElledorScale.XXI(2),
					Top = top
				};

				button.Click += ButtonStyle_Click;
				button.UpdateText(signature.SelectStyle.FullName, signature.SelectStyle.Initials);
				panel.Controls.Add(button);

				top += button.Height;
			}
			
			this.popupStyles = new ElledorPopup(panel);

			Rectangle screen = dropDownButtonChangeStyle.RectangleToScreen(dropDownButtonChangeStyle.ClientRectangle);
			int topPopup = screen.Bottom + ElledorScale.I2;

			this.popupStyles.Show(new Point(screen.Left + screen.Width - popupStyles.Width, topPopup));
		}

		/// <summary>
		/// Comparing first means an assignment of the same text, as in LoadSignatureFromCache,
		/// neither writes nor repaints.
		/// </summary>
		private void TextBoxFullName_TextChanged(object sender, EventArgs e)
		{
			if (signature.SelectStyle.FullName != textBoxFullName.Text)
			{
				signature.SelectStyle.FullName = textBoxFullName.Text;
				panelPreview.Invalidate();
			}
		}

		private void TextBoxInitials_TextChanged(object sender, EventArgs e)
		{
			if (signature.SelectStyle.Initials != textBoxInitials.Text)
			{
				signature.SelectStyle.Initials = textBoxInitials.Text;
				panelPreview.Invalidate();
			}
		}

		/// <summary>
		/// Hides the popup, then rebuilds the preview font and repaints only when a different style
		/// was picked.
		/// </summary>
		private void ButtonStyle_Click(object sender, EventArgs e)
		{
			if (this.popupStyles != null)
				this.popupStyles.Hide();
			
			var button = (ElledorSignatureStyleButton)sender;
			if (signature.SelectStyle.Style != button.Style)
			{
				signature.SelectStyle.Style = button.Style;
				currentPreviewFont = new Font(ElledorSignatureFontsHelper.GetFont(signature.SelectStyle.Style), 16f);
				panelPreview.Invalidate();
			}				
		}
        #endregion

        #region Methods.Panel Draw
        /// <summary>
        /// Draws a white surface with a border, then the inserted image, the text, and the stroke
        /// bitmap on top. The unscaled stroke bitmap is stretched over the panel, which scales it
        /// up to screen size.
        /// </summary>
        private void PanelDraw_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			Rectangle rect = panelDraw.ClientRectangle;
			ElledorDrawing.FillRectangle(g, Color.White, rect);

			rect.Width -= 1;
			rect.Height -= 1;
			ElledorDrawing.DrawRectangle(g, ElledorUX.ButtonBorder, rect);

			// Image placement follows the same stretch, aspect ratio and alignment rules as the
			// cache row preview.
			if (signatureImage != null)
            {
				if (signature.Image.Stretch && !signature.Image.AspectRatio)
				{
					g.DrawImage(signatureImage, rect);
				}
				else
				{
					int X = rect.X;
					int Y = rect.Y;
					var size = new Size(signatureImage.Width, signatureImage.Height);

					if (signature.Image.Stretch && signature.Image.AspectRatio)
					{
						int maxSize = Math.Min(rect.Width, rect.Height);
						size = new Size(maxSize, maxSize);
					}

					switch (signature.Image.HorAlignment)
					{
						case ElledorHorAlignment.Left:
							X = rect.X;
							break;

						case ElledorHorAlignment.Center:
							X = rect.X + (rect.Width - size.Width) / 2;
							break;

						case ElledorHorAlignment.Right:
							X = rect.Right - size.Width;
							break;
					}

					switch (signature.Image.VertAlignment)
					{
						case ElledorVertAlignment.Top:
							Y = rect.Y;
							break;

						case ElledorVertAlignment.Center:
							Y = rect.Y + (rect.Height - size.Height) / 2;
							break;

						case ElledorVertAlignment.Bottom:
							Y = rect.Bottom - size.Height;
							break;
					}

					g.DrawImage(signatureImage, new Rectangle(X, Y, size.Width, size.Height));
				}
			}

			if (!string.IsNullOrEmpty(signature.Text.Text))
            {
				using (SolidBrush brush = new SolidBrush(signature.Text.Color))
				using (StringFormat format = new StringFormat())
				{
					switch (signature.Text.HorAlignment)
					{
						case ElledorTextHorAlignment.Left:
							format.Alignment = StringAlignment.Near;
							break;

						case ElledorTextHorAlignment.Center:
							format.Alignment = StringAlignment.Center;
							break;

						case ElledorTextHorAlignment.Right:
							format.Alignment = StringAlignment.Far;
							break;

						case ElledorTextHorAlignment.Width:
							format.Alignment = StringAlignment.Near;
							break;
					}

					switch (signature.Text.VertAlignment)
					{
						case ElledorVertAlignment.Top:
							format.LineAlignment = StringAlignment.Near;
							break;

						case ElledorVertAlignment.Center:
							format.LineAlignment = StringAlignment.Center;
							break;

						case ElledorVertAlignment.Bottom:
							format.LineAlignment = StringAlignment.Far;
							break;
					}

					// Text is laid out in a rectangle from the panel origin sized to the border
					// rectangle.
					g.DrawString(signature.Text.Text, signature.Text.Font, brush, new RectangleF(0, 0, rect.Width, rect.Height), format);
				}
			}
			
			// Strokes are drawn last so they lie over the image and the text.
			if (this.signatureDrawImage != null)
				g.DrawImage(this.signatureDrawImage, rect);
        }

        /// <summary>
        /// Only in brush mode. The current cursor position is converted to panel coordinates and
        /// divided by the scale factor to reach bitmap pixels: a click at 150,30 with factor 1.5
        /// stamps at 100,20. A single click leaves one square of the pen size.
        /// </summary>
        private void PanelDraw_MouseDown(object sender, MouseEventArgs e)
        {
			if (buttonPaintColor.IsChecked)
			{
				var cursorPos = panelDraw.PointToClient(Cursor.Position);
				cursorPos.X = (int)(cursorPos.X / ElledorScale.Factor);
				cursorPos.Y = (int)(cursorPos.Y / ElledorScale.Factor);

				using (var graphics = Graphics.FromImage(this.signatureDrawImage))
                using (SolidBrush brush = new SolidBrush(buttonPaintColor.SelectedColor))
                {
					graphics.FillRectangle(brush, cursorPos.X, cursorPos.Y, this.panelDrawPenSize, this.panelDrawPenSize);
				}

				this.panelDraw.Invalidate();
			}
		}

		/// <summary>
		/// While the left button is held in brush mode, each move event stamps another pen-size
		/// square at the mapped position, in the same way as MouseDown.
		/// </summary>
		private void PanelDraw_MouseMove(object sender, MouseEventArgs e)
		{
			if (buttonPaintColor.IsChecked && e.Button == MouseButtons.Left)
			{
				var cursorPos = panelDraw.PointToClient(Cursor.Position);
				cursorPos.X = (int)(cursorPos.X / ElledorScale.Factor);
				cursorPos.Y = (int)(cursorPos.Y / ElledorScale.Factor);

				using (var graphics = Graphics.FromImage(this.signatureDrawImage))
				using (SolidBrush brush = new SolidBrush(buttonPaintColor.SelectedColor))
				{
					graphics.FillRectangle(brush, cursorPos.X, cursorPos.Y, this.panelDrawPenSize, this.panelDrawPenSize);
				}

				this.panelDraw.Invalidate();
			}
		}

		/// <summary>
		/// Turns the brush off, lets the user pick an image file, stores its raw bytes on the
		/// signature and decodes them for display. Read failures are swallowed and leave the
		/// signature's image bytes as they were.
		/// </summary>
		private void ButtonInsertImage_ActionClick(object sender, EventArgs e)
		{
			buttonPaintColor.IsChecked = false;

			OpenFileDialog dlg = new OpenFileDialog
			{
				Filter = "Images (*.png;*.bmp;*.jpeg;*.jpg;*.gif)|*.png;*.bmp;*.jpeg;*.jpg;*.gif"
			};

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				try
				{
					signature.Image.Image = File.ReadAllBytes(dlg.FileName);
					if (signature.Image.Image != null)
					{
						try
						{
							signatureImage = new Bitmap(Image.FromStream(new MemoryStream(signature.Image.Image)));
						}
						catch
						{
						}

						this.panelDraw.Invalidate();
					}
				}
				catch
				{
				}
			}			
		}

		/// <summary>
		/// On first opening builds the image menu from the current signature values: aspect ratio
		/// and stretch toggles, then horizontal and vertical alignment groups whose sub items carry
		/// the alignment value in Tag.
		/// </summary>
		private void ButtonInsertImage_InitAdditionalItems(object sender, EventArgs e)
		{
			var ctrl = (ElledorSignatureColorSelectionControlUX)sender;
			if (buttonInsertImageAdditionalItems == null)
			{
				this.buttonInsertImageAdditionalItems = new List<ElledorSignatureColorSelectionCustomItem>
				{
					new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyMain", "AspectRatio"), true, signature.Image.AspectRatio, this.ButtonInsertImageAspectRatio_Click),
					new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyMain", "Stretch"), true, signature.Image.Stretch, this.ButtonInsertImageStretch_Click),

					new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyMain", "HorAlignment"))
					{ 
						SubItems = new List<ElledorSignatureColorSelectionCustomItem>
						{
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorTextHorAlignmentLeft"), true, ElledorHorAlignment.Left, signature.Image.HorAlignment == ElledorHorAlignment.Left, this.ButtonInsertImageHorAlignment_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorTextHorAlignmentCenter"), true, ElledorHorAlignment.Center, signature.Image.HorAlignment == ElledorHorAlignment.Center, this.ButtonInsertImageHorAlignment_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorTextHorAlignmentRight"), true, ElledorHorAlignment.Right, signature.Image.HorAlignment == ElledorHorAlignment.Right, this.ButtonInsertImageHorAlignment_Click)
						}
					},

					new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyMain", "VertAlignment"))
					{
						SubItems = new List<ElledorSignatureColorSelectionCustomItem>
						{
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorVertAlignmentTop"), true, ElledorVertAlignment.Top, signature.Image.VertAlignment == ElledorVertAlignment.Top, this.ButtonInsertImageVertAlignment_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorVertAlignmentCenter"), true, ElledorVertAlignment.Center, signature.Image.VertAlignment == ElledorVertAlignment.Center, this.ButtonInsertImageVertAlignment_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorVertAlignmentBottom"), true, ElledorVertAlignment.Bottom, signature.Image.VertAlignment == ElledorVertAlignment.Bottom, this.ButtonInsertImageVertAlignment_Click)
						}
					},
				};
			}

			ctrl.AdditionalItems = this.buttonInsertImageAdditionalItems;
		}

		/// <summary>
		/// Copies the toggle's check state into the signature and repaints.
		/// </summary>
		private void ButtonInsertImageAspectRatio_Click(object sender, EventArgs e)
        {
			var item = (ElledorSignatureColorSelectionCustomItem)sender;
			signature.Image.AspectRatio = item.IsChecked;

			panelDraw.Invalidate();
		}

		private void ButtonInsertImageStretch_Click(object sender, EventArgs e)
        {
			var item = (ElledorSignatureColorSelectionCustomItem)sender;
			signature.Image.Stretch = item.IsChecked;

			panelDraw.Invalidate();
		}

		/// <summary>
		/// Takes the alignment from the clicked item's Tag, then re-checks the group so only the
		/// matching entry stays checked, like radio buttons.
		/// </summary>
		private void ButtonInsertImageHorAlignment_Click(object sender, EventArgs e)
		{
			var item = (ElledorSignatureColorSelectionCustomItem)sender;
			signature.Image.HorAlignment = (ElledorHorAlignment)item.Tag;

			foreach (var item2 in this.buttonInsertImageAdditionalItems[2].SubItems)
			{
				item2.IsChecked = (ElledorHorAlignment)item2.Tag == signature.Image.HorAlignment;
			}

			this.panelDraw.Invalidate();
		}

		private void ButtonInsertImageVertAlignment_Click(object sender, EventArgs e)
		{
			var item = (ElledorSignatureColorSelectionCustomItem)sender;
			signature.Image.VertAlignment = (ElledorVertAlignment)item.Tag;

			foreach (var item2 in this.buttonInsertImageAdditionalItems[3].SubItems)
			{
				item2.IsChecked = (ElledorVertAlignment)item2.Tag == signature.Image.VertAlignment;
			}

			this.panelDraw.Invalidate();
		}

		/// <summary>
		/// On first opening builds the text menu: a change-font entry with the trailing ellipsis
		/// removed from its label, then horizontal and vertical alignment groups whose sub items
		/// carry the value in Tag.
		/// </summary>
		private void ButtonSetText_InitAdditionalItems(object sender, EventArgs e)
		{
			var ctrl = (ElledorSignatureColorSelectionControlUX)sender;
			if (buttonSetTextAdditionalItems == null)
			{
				this.buttonSetTextAdditionalItems = new List<ElledorSignatureColorSelectionCustomItem>
				{
					new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("FormConditions", "ChangeFont").Replace("...", ""), this.BttonSetTextChangeFont_Click),

					new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyMain", "HorAlignment"))
					{
						SubItems = new List<ElledorSignatureColorSelectionCustomItem>
						{
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorTextHorAlignmentLeft"), true, ElledorTextHorAlignment.Left, signature.Text.HorAlignment == ElledorTextHorAlignment.Left, this.BttonSetTextHorAlignment_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorTextHorAlignmentCenter"), true, ElledorTextHorAlignment.Center, signature.Text.HorAlignment == ElledorTextHorAlignment.Center, this.BttonSetTextHorAlignment_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorTextHorAlignmentRight"), true, ElledorTextHorAlignment.Right, signature.Text.HorAlignment == ElledorTextHorAlignment.Right, this.BttonSetTextHorAlignment_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorTextHorAlignmentWidth"), true, ElledorTextHorAlignment.Width, signature.Text.HorAlignment == ElledorTextHorAlignment.Width, this.BttonSetTextHorAlignment_Click)
						}
					},
					
					new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyMain", "VertAlignment"))
					{
						SubItems = new List<ElledorSignatureColorSelectionCustomItem>
						{
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorVertAlignmentTop"), true, ElledorVertAlignment.Top, signature.Text.VertAlignment == ElledorVertAlignment.Top, this.BttonSetTextVertAlignment_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorVertAlignmentCenter"), true, ElledorVertAlignment.Center, signature.Text.VertAlignment == ElledorVertAlignment.Center, this.BttonSetTextVertAlignment_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorLocalization.Get("PropertyEnum", "ElledorVertAlignmentBottom"), true, ElledorVertAlignment.Bottom, signature.Text.VertAlignment == ElledorVertAlignment.Bottom, this.BttonSetTextVertAlignment_Click)
						}
					},
				};
            }

			ctrl.AdditionalItems = this.buttonSetTextAdditionalItems;
		}

		/// <summary>
		/// The font editor starts from the signature's current font; only a confirmed choice
		/// replaces it and repaints.
		/// </summary>
		private void BttonSetTextChangeFont_Click(object sender, EventArgs e)
		{
			using (var editor = new ElledorFontEditorForm(signature.Text.Font, signature.Report))
			{
				if (editor.ShowDialog() == DialogResult.OK)
                {
					signature.Text.Font = editor.SelectedFont;

					panelDraw.Invalidate();
                }
			}
		}

		/// <summary>
		/// Stores the horizontal alignment from the Tag and keeps exactly one entry of that group
		/// checked.
		/// </summary>
		private void BttonSetTextHorAlignment_Click(object sender, EventArgs e)
		{
			var item = (ElledorSignatureColorSelectionCustomItem)sender;
			signature.Text.HorAlignment = (ElledorTextHorAlignment)item.Tag;

			foreach (var item2 in this.buttonSetTextAdditionalItems[1].SubItems)
			{
				item2.IsChecked = (ElledorTextHorAlignment)item2.Tag == signature.Text.HorAlignment;
			}

			this.panelDraw.Invalidate();
		}

		/// <summary>
		/// Same pattern for vertical alignment, using group 2 of the text menu.
		/// </summary>
		private void BttonSetTextVertAlignment_Click(object sender, EventArgs e)
		{
			var item = (ElledorSignatureColorSelectionCustomItem)sender;
			signature.Text.VertAlignment = (ElledorVertAlignment)item.Tag;

			foreach (var item2 in this.buttonSetTextAdditionalItems[2].SubItems)
			{
				item2.IsChecked = (ElledorVertAlignment)item2.Tag == signature.Text.VertAlignment;
			}

			this.panelDraw.Invalidate();
		}

		/// <summary>
		/// Turns the brush off and opens the text editor on a copy of the text; the signature is
		/// written and repainted only when the result is confirmed and differs.
		/// </summary>
		private void ButtonSetText_ActionClick(object sender, EventArgs e)
		{
			buttonPaintColor.IsChecked = false;

			string text = signature.Text.Text;
			if (ElledorTextEditor.EditText(signature.Report, ref text, ElledorCodeEditorMode.EditorText, null, true, null) == DialogResult.OK)
            {
				if (signature.Text.Text != text)
				{
                    signature.Text.Text = text;
                    this.panelDraw.Invalidate();
                }
			}
		}

		/// <summary>
		/// Applies the text color only when it differs, avoiding needless repaints.
		/// </summary>
		private void ButtonSetText_SelectedColorChanged(object sender, EventArgs e)
        {
			if (signature.Text.Color != buttonSetText.SelectedColor)
			{
				signature.Text.Color = buttonSetText.SelectedColor;
				this.panelDraw.Invalidate();
			}
		}

		/// <summary>
		/// Removes the text, the inserted image bytes and the stored stroke bytes, disposes the
		/// decoded image, clears the stroke bitmap to transparent in place at the same size, and
		/// turns the brush off. Font, color and alignment settings are kept.
		/// </summary>
		private void ButtonClear_Click(object sender, EventArgs e)
		{
            signature.Text.Text = string.Empty;

			signature.Image.Image = null;

			signature.SignatureImageBytes = null;
			if (this.signatureImage != null)
			{
				this.signatureImage.Dispose();
				this.signatureImage = null;
			}

			using (var graphics = Graphics.FromImage(this.signatureDrawImage))
			{
				graphics.Clear(Color.Transparent);
			}

			buttonPaintColor.IsChecked = false;
			this.panelDraw.Invalidate();
		}

		/// <summary>
		/// On first opening builds the weight menu: one parent entry with nine sub items, each
		/// carrying a fractional pen weight read as PenSize by the click handler and a whole-pixel
		/// LineSize read by the draw callback.
		/// </summary>
		private void ButtonPaintColor_InitAdditionalItems(object sender, EventArgs e)
		{
			var ctrl = (ElledorSignatureColorSelectionControlUX)sender;
			if (buttonPaintColorAdditionalItems == null)
			{
				this.buttonPaintColorAdditionalItems = new List<ElledorSignatureColorSelectionCustomItem>
                {
					new ElledorSignatureColorSelectionCustomItem(ElledorReportDesignImages.ColorButton.Weight(ElledorImageSize.Small, true), ElledorLocalization.Get("PropertyMain", "Weight"))
					{
						SubItems = new List<ElledorSignatureColorSelectionCustomItem>
                        {
							new ElledorSignatureColorSelectionCustomItem(ElledorReportDesignImages.ColorButton.Weight025px(ElledorImageSize.Small, true), new ElledorSignatureColorSelectionCustomItem.DrawCustomItemDelegate(this.ButtonPaintColorWeight_Draw), ElledorScale.XXI(1) * 0.25f, ElledorScale.XXI(1), this.ButtonPaintColorWeight_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorReportDesignImages.ColorButton.Weight05px(ElledorImageSize.Small, true), new ElledorSignatureColorSelectionCustomItem.DrawCustomItemDelegate(this.ButtonPaintColorWeight_Draw), ElledorScale.XXI(1) * 0.5f, ElledorScale.XXI(1), this.ButtonPaintColorWeight_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorReportDesignImages.ColorButton.Weight075px(ElledorImageSize.Small, true), new ElledorSignatureColorSelectionCustomItem.DrawCustomItemDelegate(this.ButtonPaintColorWeight_Draw), ElledorScale.XXI(1) * 0.75f, ElledorScale.XXI(1), this.ButtonPaintColorWeight_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorReportDesignImages.ColorButton.Weight1px(ElledorImageSize.Small, true), new ElledorSignatureColorSelectionCustomItem.DrawCustomItemDelegate(this.ButtonPaintColorWeight_Draw), ElledorScale.XXI(1), ElledorScale.XXI(2), this.ButtonPaintColorWeight_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorReportDesignImages.ColorButton.Weight15px(ElledorImageSize.Small, true), new ElledorSignatureColorSelectionCustomItem.DrawCustomItemDelegate(this.ButtonPaintColorWeight_Draw), ElledorScale.XXI(1) * 1.5f, ElledorScale.XXI(2), this.ButtonPaintColorWeight_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorReportDesignImages.ColorButton.Weight225px(ElledorImageSize.Small, true), new ElledorSignatureColorSelectionCustomItem.DrawCustomItemDelegate(this.ButtonPaintColorWeight_Draw), ElledorScale.XXI(1) * 2.25f, ElledorScale.XXI(3), this.ButtonPaintColorWeight_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorReportDesignImages.ColorButton.Weight3px(ElledorImageSize.Small, true), new ElledorSignatureColorSelectionCustomItem.DrawCustomItemDelegate(this.ButtonPaintColorWeight_Draw), ElledorScale.XXI(1) * 3, ElledorScale.XXI(4), this.ButtonPaintColorWeight_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorReportDesignImages.ColorButton.Weight45px(ElledorImageSize.Small, true), new ElledorSignatureColorSelectionCustomItem.DrawCustomItemDelegate(this.ButtonPaintColorWeight_Draw), ElledorScale.XXI(1) * 4.5f, ElledorScale.XXI(6), this.ButtonPaintColorWeight_Click),
							new ElledorSignatureColorSelectionCustomItem(ElledorReportDesignImages.ColorButton.Weight6px(ElledorImageSize.Small, true), new ElledorSignatureColorSelectionCustomItem.DrawCustomItemDelegate(this.ButtonPaintColorWeight_Draw), ElledorScale.XXI(1) * 6, ElledorScale.XXI(8), this.ButtonPaintColorWeight_Click)
						}
					}
				};
			}

			ctrl.AdditionalItems = this.buttonPaintColorAdditionalItems;
		}

		/// <summary>
		/// Draws a dark 90 scaled px bar, LineSize tall, 3 scaled px from the left and centered
		/// vertically: a 24 px row with LineSize 4 puts the bar 10 px below the row top.
		/// </summary>
		private void ButtonPaintColorWeight_Draw(ElledorSignatureColorSelectionCustomItem item, Graphics g, Rectangle rect)
		{
			var lineRect = new Rectangle(rect.X + ElledorScale.I3, rect.Y + (rect.Height - item.LineSize) / 2, ElledorScale.XXI(90), item.LineSize);
			g.FillRectangle(new SolidBrush(Color.FromArgb(64, 64, 64)), lineRect);
		}

		/// <summary>
		/// Stores the chosen weight as the pen size for later strokes and closes the color popup.
		/// </summary>
		private void ButtonPaintColorWeight_Click(object sender, EventArgs e)
		{
			var item = (ElledorSignatureColorSelectionCustomItem)sender;
			this.panelDrawPenSize = item.PenSize;
			buttonPaintColor.ClosePopup();
		}
        #endregion
    }
	#endregion
}

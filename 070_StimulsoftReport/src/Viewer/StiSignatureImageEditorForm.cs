/*
 * A modal dialog that edits an IStiSignatureImage: its picture bytes, its horizontal and vertical
 * alignment, and its aspect-ratio and stretch flags. The constructor copies the object's values
 * into the toolbar controls and decodes the stored bytes into a preview image. Toolbar clicks
 * change only local state and repaint the preview panel. The object is written back only when
 * Insert is clicked. Form settings are loaded in the constructor and saved when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Images;
using Stimulsoft.Report.Components;
using System.IO;

namespace Stimulsoft.Report.Viewer
{
    public class StiSignatureImageEditorForm : StiForm
    {

		#region Fields
        /// <summary>
        /// The object being edited; only ButtonInsert_Click writes to it.
        /// </summary>
        private IStiSignatureImage signtureImage;
		/// <summary>
		/// True only while the constructor copies values into the buttons; every toolbar click
		/// handler returns early while it is set.
		/// </summary>
		private bool locked;
		/// <summary>
		/// Raw bytes that Insert writes back to the object; null means no image.
		/// </summary>
		private byte[] imageBuffer;
		/// <summary>
		/// Decoded from imageBuffer and used only for the preview; the two are always set or
		/// cleared together.
		/// </summary>
		private System.Drawing.Image image;
		#endregion

		public StiSignatureImageEditorForm(IStiSignatureImage signtureImage)
		{
			Stimulsoft.Controls.StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;

			InitializeComponent();
			// In the designer the edited object is never read, so the form shows only its designed
			// layout.
			if (DesignMode) return;

			if (StiOptions.Appearance.ShowFormsHelp) HelpButton = true;

			this.signtureImage = signtureImage;
			Localize();
			DoScaling();

			locked = true;

			// Each group ends with at most one pushed button; an alignment outside the three
			// values leaves none pushed, and Insert then falls back to Right or Bottom.
			buttonHorLeft.Pushed = this.signtureImage.HorAlignment == StiHorAlignment.Left;
			buttonHorCenter.Pushed = this.signtureImage.HorAlignment == StiHorAlignment.Center;
			buttonHorRight.Pushed = this.signtureImage.HorAlignment == StiHorAlignment.Right;

			buttonVertTop.Pushed = this.signtureImage.VertAlignment == StiVertAlignment.Top;
			buttonVertCenter.Pushed = this.signtureImage.VertAlignment == StiVertAlignment.Center;
			buttonVertBottom.Pushed = this.signtureImage.VertAlignment == StiVertAlignment.Bottom;
			buttonAspectRatio.Checked = this.signtureImage.AspectRatio;
			buttonStretch.Checked = this.signtureImage.Stretch;

			// This decode has no try block, unlike ButtonOpen_Click, so stored bytes that do not
			// decode make the constructor throw.
			imageBuffer = this.signtureImage.Image;
			if(imageBuffer != null)
				image = System.Drawing.Image.FromStream(new MemoryStream(imageBuffer));
			locked = false;

			// The handler is attached after the image is decoded, so the first paint already draws
			// it.
			panelImageExample.Paint += new PaintEventHandler(ImageExample_Paint);

            StiSettings.Load();
            StiFormSettings.Load(this, false, true);
            base.ShowIcon = false;
		}
		
		private void Localize()
		{
			this.Text = StiLocalization.Get("Components", "StiImage");

			this.buttonInsert.Text = StiLocalization.Get("PropertyMain", "Insert");
			this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

			toolTip.SetToolTip(this.buttonOpen, Stimulsoft.Base.StiHint.CreateHint(StiLocalization.Get("Buttons", "Open")));
			this.buttonOpen.Text = StiLocalization.Get("Buttons", "Open");			
			toolTip.SetToolTip(this.buttonHorLeft, Stimulsoft.Base.StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft")));
			toolTip.SetToolTip(this.buttonHorCenter, Stimulsoft.Base.StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter")));
			toolTip.SetToolTip(this.buttonHorRight, Stimulsoft.Base.StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight")));
			toolTip.SetToolTip(this.buttonVertTop, Stimulsoft.Base.StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignTop")));
			toolTip.SetToolTip(this.buttonVertCenter, Stimulsoft.Base.StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignMiddle")));
			toolTip.SetToolTip(this.buttonVertBottom, Stimulsoft.Base.StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignBottom")));
			toolTip.SetToolTip(this.buttonRemove, Stimulsoft.Base.StiHint.CreateHint(StiLocalization.Get("Buttons", "Remove")));

			this.buttonAspectRatio.Text = StiLocalization.Get("PropertyMain", "AspectRatio");
			this.buttonStretch.Text = StiLocalization.Get("PropertyMain", "Stretch");
		}
		
		private void DoScaling()
		{
		    buttonOpen.Image = StiReportViewerImages.Viewer.Open(StiImageSize.Small, true);
		    buttonRemove.Image = StiReportViewerImages.Editor.Remove(StiImageSize.Small, true);
		    buttonHorLeft.Image = StiReportViewerImages.Editor.AlignLeft(StiImageSize.Small, true);
		    buttonHorCenter.Image = StiReportViewerImages.Editor.AlignCenter(StiImageSize.Small, true);
		    buttonHorRight.Image = StiReportViewerImages.Editor.AlignRight(StiImageSize.Small, true);
		    buttonVertTop.Image = StiReportViewerImages.Editor.AlignTop(StiImageSize.Small, true);
		    buttonVertCenter.Image = StiReportViewerImages.Editor.AlignMiddle(StiImageSize.Small, true);
		    buttonVertBottom.Image = StiReportViewerImages.Editor.AlignBottom(StiImageSize.Small, true);
        }

		#region Events
		/// <summary>
		/// The horizontal and vertical groups each resolve to their last value when no earlier
		/// button is pushed.
		/// </summary>
		private void ButtonInsert_Click(object sender, System.EventArgs e)
		{
			this.signtureImage.Image = imageBuffer;
			this.signtureImage.AspectRatio = buttonAspectRatio.Checked;
			this.signtureImage.Stretch = buttonStretch.Checked;

			if (buttonHorLeft.Pushed)
				this.signtureImage.HorAlignment = StiHorAlignment.Left;
			else if (buttonHorCenter.Pushed)
				this.signtureImage.HorAlignment = StiHorAlignment.Center;
			else
				this.signtureImage.HorAlignment = StiHorAlignment.Right;

			if (buttonVertTop.Pushed)
				this.signtureImage.VertAlignment = StiVertAlignment.Top;
			else if (buttonVertCenter.Pushed)
				this.signtureImage.VertAlignment = StiVertAlignment.Center;
			else
				this.signtureImage.VertAlignment = StiVertAlignment.Bottom;

			// Setting DialogResult closes the modal form, which raises FormClosing and saves the
			// form settings.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// buttonCancel also has DialogResult.Cancel set in InitializeComponent, so the form closes
		/// through either path.
		/// </summary>
		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void This_FormClosing(object sender, FormClosingEventArgs e)
		{
            StiFormSettings.Save(this);
		}

		private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
            Help.StiHelpProvider.ShowHelpInBrowser(Help.StiHelpProvider.Report.RichTextOutputEditor);
        }

		/// <summary>
		/// The method has three cases. Stretch without aspect ratio fills the whole panel and
		/// ignores alignment. Stretch with aspect ratio scales to fit, then aligns. Otherwise the
		/// image keeps its natural size and is aligned, and it may overflow the panel. For example,
		/// an 800-pixel-wide image right-aligned in a 616-pixel panel gets x = 616 - 800 = -184, so
		/// its left part is cut off.
		/// </summary>
		private void ImageExample_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = panelImageExample.ClientRectangle;

			// The background is painted on every repaint, even when there is no image.
			StiImageDialogPainter.Paint(r, g, null, false, true, false, true, true, null, true, null);
			if (image != null)
			{
				if (buttonStretch.Checked && !buttonAspectRatio.Checked)
				{
					g.DrawImage(image, r);
				}
				else
				{
					int x = r.X;
					int y = r.Y;
					Size imageSize = new Size(image.Width, image.Height);

					// Stretch with aspect ratio scales the image to fit the client area while
					// keeping the image's own proportions.
					if (buttonStretch.Checked && buttonAspectRatio.Checked)
					{					
						// Both ratios are computed in double to avoid integer division. For
						// example, with a 200x100 image in a 616x358 panel, scale = min(3.08,
						// 3.58) = 3.08, giving 616x308. Centered vertically, y = (358 - 308) / 2 =
						// 25.
						double scale = Math.Min((double)r.Width / image.Width, (double)r.Height / image.Height);
						imageSize = new Size((int)(image.Width * scale), (int)(image.Height * scale));
					}

					if (buttonHorLeft.Pushed)
					{
						x = r.X;
					}
					else if (buttonHorCenter.Pushed)
					{
						x = r.X + (r.Width - imageSize.Width) / 2;
					}
					else
					{
						x = r.Right - imageSize.Width;
					}

					if (buttonVertTop.Pushed)
					{
						y = r.Y;
					}
					else if (buttonVertCenter.Pushed)
					{
						y = r.Y + (r.Height - imageSize.Height) / 2;
					}
					else
					{
						y = r.Bottom - imageSize.Height;
					}

					g.DrawImage(image, new Rectangle(x, y, imageSize.Width, imageSize.Height));
				}
				
			}

		}

		/// <summary>
		/// Only files whose decode succeeds replace the current image; cancelling the dialog
		/// changes nothing.
		/// </summary>
		private void ButtonOpen_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
			dialog.Filter = "Images (*.png;*.bmp;*.jpeg;*.jpg;*.gif)|*.png;*.bmp;*.jpeg;*.jpg;*.gif";
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					// Any read or decode failure is swallowed and the preview is not invalidated.
					// The buffer and the preview change together, only once the file decodes.
					var buffer = File.ReadAllBytes(dialog.FileName);
					var newImage = System.Drawing.Image.FromStream(new MemoryStream(buffer));
					imageBuffer = buffer;
					image = newImage;
					
					// The repaint happens only after both fields hold the new pair.
					panelImageExample.Invalidate();

				}
				catch{}
			}		
		}

		/// <summary>
		/// After this, Insert writes null as the object's image.
		/// </summary>
		private void ButtonDelete_Click(object sender, System.EventArgs e)
		{
			imageBuffer = null;
			image = null;
			panelImageExample.Invalidate();
		}
		
		/// <summary>
		/// Each alignment handler pushes its own button and clears the other two in its group,
		/// keeping exactly one pushed, then repaints the preview.
		/// </summary>
		private void ButtonHorLeft_Click(object sender, System.EventArgs e)
		{
			if (this.locked ) return;
			
			buttonHorLeft.Pushed = true;
			buttonHorCenter.Pushed = false;
			buttonHorRight.Pushed = false;
			panelImageExample.Invalidate();
		}

		private void ButtonHorCenter_Click(object sender, System.EventArgs e)
		{
			if (this.locked ) return;
			
			buttonHorLeft.Pushed = false;
			buttonHorCenter.Pushed = true;
			buttonHorRight.Pushed = false;
			panelImageExample.Invalidate();
		}

		private void ButtonHorRight_Click(object sender, System.EventArgs e)
		{
			if (this.locked ) return;
			
			buttonHorLeft.Pushed = false;
			buttonHorCenter.Pushed = false;
			buttonHorRight.Pushed = true;
			panelImageExample.Invalidate();
		}

		private void ButtonVertTop_Click(object sender, System.EventArgs e)
		{
			if (this.locked ) return;
			
			buttonVertTop.Pushed = true;
			buttonVertCenter.Pushed = false;
			buttonVertBottom.Pushed = false;
			panelImageExample.Invalidate();
		}

		private void ButtonVertCenter_Click(object sender, System.EventArgs e)
		{
			if (this.locked ) return;
			
			buttonVertTop.Pushed = false;
			buttonVertCenter.Pushed = true;
			buttonVertBottom.Pushed = false;
			panelImageExample.Invalidate();
		}

		private void ButtonVertBottom_Click(object sender, System.EventArgs e)
		{
			if (this.locked ) return;
			
			buttonVertTop.Pushed = false;
			buttonVertCenter.Pushed = false;
			buttonVertBottom.Pushed = true;
			panelImageExample.Invalidate();
		}

		/// <summary>
		/// The check box toggles its own state; this handler only repaints so the preview follows
		/// the new value.
		/// </summary>
		private void ButtonAspectRatio_Click(object sender, System.EventArgs e)
		{
			if (this.locked) return;
			
			panelImageExample.Invalidate();
		}

		private void ButtonStretch_Click(object sender, System.EventArgs e)
		{
			if (this.locked) return;
			
			panelImageExample.Invalidate();
		}

		/// <summary>
		/// The components container is disposed here; it owns the tooltip.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-generated layout that also wires every click handler. Controls docked Left are
		/// added in reverse order, so buttonOpen, added last, sits leftmost at x = 3.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.buttonInsert = new Stimulsoft.Controls.StiButton();
			this.buttonCancel = new Stimulsoft.Controls.StiButton();
			this.footerPanel = new Stimulsoft.Controls.StiButtonPanel();
			this.stiToolButton4 = new Stimulsoft.Controls.StiToolButton();
			this.editorPanel = new System.Windows.Forms.Panel();
			this.panelImageExample = new Stimulsoft.Controls.StiPanel();
			this.toolBar = new Stimulsoft.Controls.StiToolBar();
			this.buttonStretch = new Stimulsoft.Controls.StiCheckBox();
			this.buttonAspectRatio = new Stimulsoft.Controls.StiCheckBox();
			this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
			this.buttonVertBottom = new Stimulsoft.Controls.StiToolButton();
			this.buttonVertCenter = new Stimulsoft.Controls.StiToolButton();
			this.buttonVertTop = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
			this.buttonHorRight = new Stimulsoft.Controls.StiToolButton();
			this.buttonHorCenter = new Stimulsoft.Controls.StiToolButton();
			this.buttonHorLeft = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
			this.buttonRemove = new Stimulsoft.Controls.StiToolButton();
			this.buttonOpen = new Stimulsoft.Controls.StiToolButton();
			this.footerPanel.SuspendLayout();
			this.editorPanel.SuspendLayout();
			this.toolBar.SuspendLayout();
			this.SuspendLayout();
			//
			// buttonInsert
			//
			this.buttonInsert.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonInsert.FixedHeight = true;
			this.buttonInsert.Location = new System.Drawing.Point(470, 12);
			this.buttonInsert.Name = "buttonInsert";
			this.buttonInsert.Size = new System.Drawing.Size(75, 26);
			this.buttonInsert.TabIndex = 0;
			this.buttonInsert.Text = "Insert";
			this.buttonInsert.UseVisualStyleBackColor = true;
			this.buttonInsert.Click += new System.EventHandler(this.ButtonInsert_Click);
			//
			// buttonCancel
			//
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonCancel.FixedHeight = true;
			this.buttonCancel.Location = new System.Drawing.Point(553, 12);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 26);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			//
			// footerPanel
			//
			this.footerPanel.Controls.Add(this.buttonInsert);
			this.footerPanel.Controls.Add(this.stiToolButton4);
			this.footerPanel.Controls.Add(this.buttonCancel);
			this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.footerPanel.Location = new System.Drawing.Point(0, 408);
			this.footerPanel.Name = "footerPanel";
			this.footerPanel.Size = new System.Drawing.Size(640, 50);
			this.footerPanel.TabIndex = 0;
			//
			// stiToolButton4
			//
			this.stiToolButton4.Dock = System.Windows.Forms.DockStyle.Right;
			this.stiToolButton4.Location = new System.Drawing.Point(545, 12);
			this.stiToolButton4.Name = "stiToolButton4";
			this.stiToolButton4.Size = new System.Drawing.Size(8, 26);
			this.stiToolButton4.Style = StiToolBarButtonStyle.GripLine;
			this.stiToolButton4.TabIndex = 16;
			//
			// editorPanel
			//
			this.editorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
								| System.Windows.Forms.AnchorStyles.Left)
								| System.Windows.Forms.AnchorStyles.Right)));
			this.editorPanel.BackColor = System.Drawing.Color.White;
			this.editorPanel.Controls.Add(this.panelImageExample);
			this.editorPanel.Controls.Add(this.toolBar);
			this.editorPanel.Location = new System.Drawing.Point(12, 4);
			this.editorPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.editorPanel.Name = "editorPanel";
			this.editorPanel.Size = new System.Drawing.Size(616, 390);
			this.editorPanel.TabIndex = 16;
			//
			// panelImageExample
			//
			this.panelImageExample.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelImageExample.Location = new System.Drawing.Point(0, 32);
			this.panelImageExample.Name = "panelImageExample";
			this.panelImageExample.Size = new System.Drawing.Size(616, 358);
			this.panelImageExample.TabIndex = 1;
			//
			// toolBar
			//
			this.toolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.toolBar.Controls.Add(this.buttonStretch);
			this.toolBar.Controls.Add(this.buttonAspectRatio);
			this.toolBar.Controls.Add(this.stiToolButton1);
			this.toolBar.Controls.Add(this.buttonVertBottom);
			this.toolBar.Controls.Add(this.buttonVertCenter);
			this.toolBar.Controls.Add(this.buttonVertTop);
			this.toolBar.Controls.Add(this.stiToolButton3);
			this.toolBar.Controls.Add(this.buttonHorRight);
			this.toolBar.Controls.Add(this.buttonHorCenter);
			this.toolBar.Controls.Add(this.buttonHorLeft);
			this.toolBar.Controls.Add(this.stiToolButton2);
			this.toolBar.Controls.Add(this.buttonRemove);
			this.toolBar.Controls.Add(this.buttonOpen);
			this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolBar.Font = new System.Drawing.Font("Arial", 9F);
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.MinimumSize = new System.Drawing.Size(0, 30);
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(616, 32);
			this.toolBar.TabIndex = 0;
			//
			// buttonStretch
			//
			this.buttonStretch.BackFill = Stimulsoft.Controls.StiFill.Empty;
			this.buttonStretch.AutoWidth = true;
			this.buttonStretch.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonStretch.Location = new System.Drawing.Point(310, 3);
			this.buttonStretch.Margin = new System.Windows.Forms.Padding(0);
			this.buttonStretch.Name = "buttonStretch";
			this.buttonStretch.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.buttonStretch.Size = new System.Drawing.Size(25, 26);
			this.buttonStretch.TabIndex = 0;
			this.buttonStretch.Click += new System.EventHandler(this.ButtonStretch_Click);
			//
			// buttonAspectRatio
			//
			this.buttonAspectRatio.BackFill = Stimulsoft.Controls.StiFill.Empty;
			this.buttonAspectRatio.AutoWidth = true;
			this.buttonAspectRatio.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonAspectRatio.Location = new System.Drawing.Point(291, 3);
			this.buttonAspectRatio.Name = "buttonAspectRatio";
			this.buttonAspectRatio.Size = new System.Drawing.Size(19, 26);
			this.buttonAspectRatio.TabIndex = 1;
			this.buttonAspectRatio.Click += new System.EventHandler(this.ButtonAspectRatio_Click);
			//
			// stiToolButton1
			//
			this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton1.Location = new System.Drawing.Point(283, 3);
			this.stiToolButton1.Name = "stiToolButton1";
			this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
			this.stiToolButton1.Style = StiToolBarButtonStyle.GripLine;
			this.stiToolButton1.TabIndex = 10;
			//
			// buttonVertBottom
			//
			this.buttonVertBottom.AutoWidth = true;
			this.buttonVertBottom.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonVertBottom.Location = new System.Drawing.Point(250, 3);
			this.buttonVertBottom.Name = "buttonVertBottom";
			this.buttonVertBottom.Size = new System.Drawing.Size(33, 26);
			this.buttonVertBottom.Style = StiToolBarButtonStyle.Button;
			this.buttonVertBottom.TabIndex = 2;
			this.buttonVertBottom.Click += new System.EventHandler(this.ButtonVertBottom_Click);
			//
			// buttonVertCenter
			//
			this.buttonVertCenter.AutoWidth = true;
			this.buttonVertCenter.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonVertCenter.Location = new System.Drawing.Point(217, 3);
			this.buttonVertCenter.Name = "buttonVertCenter";
			this.buttonVertCenter.Size = new System.Drawing.Size(33, 26);
			this.buttonVertCenter.Style = StiToolBarButtonStyle.Button;
			this.buttonVertCenter.TabIndex = 3;
			this.buttonVertCenter.Click += new System.EventHandler(this.ButtonVertCenter_Click);
			//
			// buttonVertTop
			//
			this.buttonVertTop.AutoWidth = true;
			this.buttonVertTop.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonVertTop.Location = new System.Drawing.Point(184, 3);
			this.buttonVertTop.Name = "buttonVertTop";
			this.buttonVertTop.Size = new System.Drawing.Size(33, 26);
			this.buttonVertTop.Style = StiToolBarButtonStyle.Button;
			this.buttonVertTop.TabIndex = 4;
			this.buttonVertTop.Click += new System.EventHandler(this.ButtonVertTop_Click);
			//
			// stiToolButton3
			//
			this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton3.Location = new System.Drawing.Point(176, 3);
			this.stiToolButton3.Name = "stiToolButton3";
			this.stiToolButton3.Size = new System.Drawing.Size(8, 26);
			this.stiToolButton3.Style = StiToolBarButtonStyle.GripLine;
			this.stiToolButton3.TabIndex = 12;
			//
			// buttonHorRight
			//
			this.buttonHorRight.AutoWidth = true;
			this.buttonHorRight.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonHorRight.Location = new System.Drawing.Point(143, 3);
			this.buttonHorRight.Name = "buttonHorRight";
			this.buttonHorRight.Size = new System.Drawing.Size(33, 26);
			this.buttonHorRight.Style = StiToolBarButtonStyle.Button;
			this.buttonHorRight.TabIndex = 5;
			this.buttonHorRight.Click += new System.EventHandler(this.ButtonHorRight_Click);
			//
			// buttonHorCenter
			//
			this.buttonHorCenter.AutoWidth = true;
			this.buttonHorCenter.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonHorCenter.Location = new System.Drawing.Point(110, 3);
			this.buttonHorCenter.Name = "buttonHorCenter";
			this.buttonHorCenter.Size = new System.Drawing.Size(33, 26);
			this.buttonHorCenter.Style = StiToolBarButtonStyle.Button;
			this.buttonHorCenter.TabIndex = 6;
			this.buttonHorCenter.Click += new System.EventHandler(this.ButtonHorCenter_Click);
			//
			// buttonHorLeft
			//
			this.buttonHorLeft.AutoWidth = true;
			this.buttonHorLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonHorLeft.Location = new System.Drawing.Point(77, 3);
			this.buttonHorLeft.Name = "buttonHorLeft";
			this.buttonHorLeft.Size = new System.Drawing.Size(33, 26);
			this.buttonHorLeft.Style = StiToolBarButtonStyle.Button;
			this.buttonHorLeft.TabIndex = 7;
			this.buttonHorLeft.Click += new System.EventHandler(this.ButtonHorLeft_Click);
			//
			// stiToolButton2
			//
			this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton2.Location = new System.Drawing.Point(69, 3);
			this.stiToolButton2.Name = "stiToolButton2";
			this.stiToolButton2.Size = new System.Drawing.Size(8, 26);
			this.stiToolButton2.Style = StiToolBarButtonStyle.GripLine;
			this.stiToolButton2.TabIndex = 11;
			//
			// buttonRemove
			//
			this.buttonRemove.AutoWidth = true;
			this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonRemove.ForeColor = System.Drawing.SystemColors.ControlText;
			this.buttonRemove.Location = new System.Drawing.Point(36, 3);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(33, 26);
			this.buttonRemove.TabIndex = 8;
			this.buttonRemove.Click += new System.EventHandler(this.ButtonDelete_Click);
			//
			// buttonOpen
			//
			this.buttonOpen.AutoWidth = true;
			this.buttonOpen.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonOpen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.buttonOpen.Location = new System.Drawing.Point(3, 3);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new System.Drawing.Size(33, 26);
			this.buttonOpen.TabIndex = 9;
			this.buttonOpen.Click += new System.EventHandler(this.ButtonOpen_Click);
			//
			// StiSignatureImageEditorForm
			//
			this.AcceptButton = this.buttonInsert;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(640, 458);
			this.Controls.Add(this.editorPanel);
			this.Controls.Add(this.footerPanel);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiSignatureImageEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Image Editor";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.This_FormClosing);
			this.footerPanel.ResumeLayout(false);
			this.footerPanel.PerformLayout();
			this.editorPanel.ResumeLayout(false);
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Controls
		/// <summary>
		/// Container for non-visual components such as the tooltip; it is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip;
		private Stimulsoft.Controls.StiButton buttonInsert, buttonCancel;
		private System.Windows.Forms.Panel editorPanel;
		private StiButtonPanel footerPanel;
		private StiToolBar toolBar;
		private StiToolButton buttonOpen, buttonRemove;
		private StiToolButton buttonHorLeft, buttonHorCenter, buttonHorRight;
		private StiToolButton buttonVertTop, buttonVertCenter, buttonVertBottom;
		private Stimulsoft.Controls.StiCheckBox buttonAspectRatio;
        private Stimulsoft.Controls.StiCheckBox buttonStretch;
		private Stimulsoft.Controls.StiPanel panelImageExample;
		/// <summary>
		/// stiToolButton1 to stiToolButton4 are GripLine separators with no click handlers.
		/// </summary>
		private StiToolButton stiToolButton4;
		private StiToolButton stiToolButton1;
		private StiToolButton stiToolButton3;
		private StiToolButton stiToolButton2;
		#endregion
	}
}

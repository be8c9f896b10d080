/*
 * Provides a modal editor for an IStiSignatureImage's picture bytes, horizontal and vertical
 * alignment, aspect-ratio and stretch flags. The constructor copies the object's current values
 * into the toolbar controls and decodes the stored bytes into a preview Image. Toolbar clicks only
 * change control state and invalidate the preview panel, whose Paint handler redraws the picture
 * from that same state. The raw byte buffer and its decoded Image are kept side by side and
 * changed together. Values are written back to the object only in ButtonInsert_Click, which also
 * closes the dialog with OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Components
{
	using StiPanel = Stimulsoft.Controls.StiPanel;
	using StiCheckBox = Stimulsoft.Controls.StiCheckBox;

	public class StiSignatureImageEditorForm : StiForm
	{
		#region Fields
		/// <summary>
		/// Object being edited; read by the constructor and written only when Insert is clicked.
		/// </summary>
		private IStiSignatureImage signatureImage;
		/// <summary>
		/// While true, the alignment and option click handlers return at once; the constructor
		/// holds it true while it copies the object's values into the buttons.
		/// </summary>
		private bool locked = false;
		/// <summary>
		/// Decoded form of imageBuffer used only for the preview; null means only the background is
		/// painted.
		/// </summary>
		private Image image = null;
        /// <summary>
        /// Raw file bytes, handed unchanged to signatureImage.Image on Insert.
        /// </summary>
        private byte[] imageBuffer;
				private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;
        private StiButton buttonInsert;
		private StiButton buttonCancel;
		private System.Windows.Forms.Panel editorPanel;
		private StiButtonPanel footerPanel;
		private StiToolBar toolBar;
        private StiToolButton buttonOpen;
        private StiToolButton buttonRemove;
		private StiToolButton buttonHorLeft;
		private StiToolButton buttonHorCenter;
		private StiToolButton buttonHorRight;
		private StiToolButton buttonVertTop;
		private StiToolButton buttonVertCenter;
		private StiToolButton buttonVertBottom;
		private StiCheckBox buttonAspectRatio;
		private StiCheckBox buttonStretch;
		private StiPanel panelImageExample;
		private StiToolButton separatorButtons;
		#endregion

        #region Properties
        /// <summary>
        /// The setter keeps the toolbar in step with the buffer: null disables Remove, all six
        /// alignment buttons and both check boxes, and any non-null buffer enables them; Open is
        /// never touched.
        /// </summary>
        private byte[] ImageBuffer
        {
            get
            {
                return this.imageBuffer;
            }
            set
            {
                this.imageBuffer = value;
                if (value == null)
                {
                    buttonRemove.Enabled = false;
                    buttonHorLeft.Enabled = false;
                    buttonHorCenter.Enabled = false;
                    buttonHorRight.Enabled = false;
                    buttonVertTop.Enabled = false;
                    buttonVertCenter.Enabled = false;
                    buttonVertBottom.Enabled = false;
                    buttonAspectRatio.Enabled = false;
                    buttonStretch.Enabled = false;
                }
                else
                {
                    buttonRemove.Enabled = true;
                    buttonHorLeft.Enabled = true;
                    buttonHorCenter.Enabled = true;
                    buttonHorRight.Enabled = true;
                    buttonVertTop.Enabled = true;
                    buttonVertCenter.Enabled = true;
                    buttonVertBottom.Enabled = true;
                    buttonAspectRatio.Enabled = true;
                    buttonStretch.Enabled = true;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Needs the controls created by InitializeComponent, so the constructor calls it only
        /// after that.
        /// </summary>
        private void Localize()
		{
			Text = StiLocalization.Get("Components", "StiImage");
			buttonInsert.Text = StiLocalization.Get("PropertyMain", "Insert");
			buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

			toolTip.SetToolTip(buttonOpen, StiHint.CreateHint(StiLocalization.Get("Buttons", "Open")));
			buttonOpen.Text = StiLocalization.Get("Buttons", "Open");

            toolTip.SetToolTip(buttonHorLeft, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft")));
            toolTip.SetToolTip(buttonHorCenter, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter")));
            toolTip.SetToolTip(buttonHorRight, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight")));

            toolTip.SetToolTip(buttonVertTop, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignTop")));
            toolTip.SetToolTip(buttonVertCenter, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignMiddle")));
            toolTip.SetToolTip(buttonVertBottom, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignBottom")));

			toolTip.SetToolTip(buttonRemove, StiHint.CreateHint(StiLocalization.Get("Buttons", "Remove")));

            buttonAspectRatio.Text = StiLocalization.Get("PropertyMain", "AspectRatio");
			buttonStretch.Text = StiLocalization.Get("PropertyMain", "Stretch");
		}

		/// <summary>
		/// Replaces the toolbar icons with the designer's Normal-size images.
		/// </summary>
		private void DoScaling()
		{
            this.buttonOpen.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Normal);
            this.buttonRemove.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Normal);
            this.buttonHorLeft.Image = StiReportDesignImages.Editor.AlignLeft(StiImageSize.Normal);
            this.buttonHorCenter.Image = StiReportDesignImages.Editor.AlignCenter(StiImageSize.Normal);
            this.buttonHorRight.Image = StiReportDesignImages.Editor.AlignRight(StiImageSize.Normal);
            this.buttonVertTop.Image = StiReportDesignImages.Editor.AlignTop(StiImageSize.Normal);
            this.buttonVertCenter.Image = StiReportDesignImages.Editor.AlignMiddle(StiImageSize.Normal);
            this.buttonVertBottom.Image = StiReportDesignImages.Editor.AlignBottom(StiImageSize.Normal);
		}
		#endregion

		/// <summary>
		/// The preview panel is docked to fill, so a form resize changes its client rectangle and
		/// the image must be re-laid out.
		/// </summary>
		private void This_SizeChanged(object sender, EventArgs e)
		{
			panelImageExample.Invalidate();
		}

		#region UI Events
		/// <summary>
		/// The alignment is derived from the pushed buttons with a fallthrough: if neither Left nor
		/// Center is pushed, Right is stored, and likewise Bottom for the vertical axis. Setting
		/// DialogResult closes the modal form.
		/// </summary>
		private void ButtonInsert_Click(object sender, EventArgs e)
		{
            signatureImage.Image = ImageBuffer;
			signatureImage.AspectRatio = buttonAspectRatio.Checked;
			signatureImage.Stretch = buttonStretch.Checked;

			if (buttonHorLeft.Pushed)signatureImage.HorAlignment = StiHorAlignment.Left;
			else if (buttonHorCenter.Pushed)signatureImage.HorAlignment = StiHorAlignment.Center;
			else signatureImage.HorAlignment = StiHorAlignment.Right;

			if (buttonVertTop.Pushed)signatureImage.VertAlignment = StiVertAlignment.Top;
			else if (buttonVertCenter.Pushed)signatureImage.VertAlignment = StiVertAlignment.Center;
			else signatureImage.VertAlignment = StiVertAlignment.Bottom;

			DialogResult = DialogResult.OK;
		}


		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel; 
		}

		/// <summary>
		/// Counterpart of StiFormSettings.Load at the end of the constructor.
		/// </summary>
		private void This_FormClosing(object sender, FormClosingEventArgs e)
		{
			StiFormSettings.Save(this);
		}

		/// <summary>
		/// Reached only when the constructor turned HelpButton on via
		/// StiOptions.Appearance.ShowFormsHelp.
		/// </summary>
		private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.RichTextOutputEditor);
		}

		/// <summary>
		/// The background is painted first so it shows around and behind the image. The
		/// aspect-ratio box changes the preview only when stretch is also checked; with stretch
		/// off, the image keeps its native size.
		/// </summary>
		private void ImageExample_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			var g = e.Graphics;
			var rect = panelImageExample.ClientRectangle;

			StiImageDialogPainter.Paint(rect, g);

			if (image != null)
			{
				#region Stretch & Don't AspectRadio
				// Filling the whole rectangle ignores the image's proportions, so no alignment
				// applies.
				if (buttonStretch.Checked && !buttonAspectRatio.Checked)
				{
					g.DrawImage(image, rect);
					return;
				}
				#endregion

				int x = 0, y = 0;
				Size newSize = new Size(image.Width, image.Height);

				#region Stretch & AspectRadio
				// Example: a 400x200 image in a 1232x751 panel gives scale min(3.08, 3.755) =
				// 3.08, so newSize is 1232x616; with vertical center, y = (751 - 616) / 2 = 67.
				if (buttonStretch.Checked && buttonAspectRatio.Checked)
				{
					// Stretch with aspect ratio scales the image to fit the panel while keeping
					// the image's own proportions.
					double scale = Math.Min((double)rect.Width / image.Width, (double)rect.Height / image.Height);
					newSize = new Size((int)(image.Width * scale), (int)(image.Height * scale));
				}
				#endregion

				#region Horizontal
				// Same fallthrough as Insert, so the preview and the saved value agree. A
				// native-size image wider than the panel gets a negative x for center or right,
				// and the overflow is clipped.
				if (buttonHorLeft.Pushed)x = rect.X;
				else if (buttonHorCenter.Pushed)x = rect.X + (rect.Width - newSize.Width) / 2;
				else x = rect.Right - newSize.Width;
				#endregion

				#region Vertical
				if (buttonVertTop.Pushed)y = rect.Y;
				else if (buttonVertCenter.Pushed)y = rect.Y + (rect.Height - newSize.Height) / 2;
				else y = rect.Bottom - newSize.Height;

				g.DrawImage(image, new Rectangle(x, y, newSize.Width, newSize.Height));
				#endregion
			}
		}

		/// <summary>
		/// The decode runs before any field changes, so a file that fails to read or decode leaves
		/// the previous picture in place. The exception is swallowed with no message.
		/// Image.FromStream needs its stream kept open while the image lives, which is why the
		/// MemoryStream is not disposed.
		/// </summary>
		private void ButtonOpen_Click(object sender, EventArgs e)
		{
            var openDialog = new OpenFileDialog() { Filter = "Images (*.png;*.bmp;*.jpeg;*.jpg;*.gif)|*.png;*.bmp;*.jpeg;*.jpg;*.gif" };
			if (openDialog.ShowDialog() != DialogResult.OK)return;

			try
			{
				var buffer = File.ReadAllBytes(openDialog.FileName);
                var newImage = Image.FromStream(new MemoryStream(buffer));
                ImageBuffer = buffer;
                image = newImage;

				panelImageExample.Invalidate();
			}
			catch { }
		}

        /// <summary>
        /// Going through the property also disables the alignment and option controls.
        /// </summary>
        private void ButtonDelete_Click(object sender, EventArgs e)
		{
            this.ImageBuffer = null;
			image = null;

			panelImageExample.Invalidate();
		}

		/// <summary>
		/// The three horizontal buttons act as a radio group by hand: each handler pushes itself
		/// and releases the other two, then repaints.
		/// </summary>
		private void ButtonHorLeft_Click(object sender, EventArgs e)
		{
			if (locked)return;

			buttonHorLeft.Pushed = true;
			buttonHorCenter.Pushed = false;
			buttonHorRight.Pushed = false;

			panelImageExample.Invalidate();
		}

		private void ButtonHorCenter_Click(object sender, EventArgs e)
		{
			if (locked)return;

			buttonHorLeft.Pushed = false;
			buttonHorCenter.Pushed = true;
			buttonHorRight.Pushed = false;

			panelImageExample.Invalidate();
		}

		private void ButtonHorRight_Click(object sender, EventArgs e)
		{
			if (locked)return;

			buttonHorLeft.Pushed = false;
			buttonHorCenter.Pushed = false;
			buttonHorRight.Pushed = true;

			panelImageExample.Invalidate();
		}

		/// <summary>
		/// Same exclusive grouping for the three vertical buttons.
		/// </summary>
		private void ButtonVertTop_Click(object sender, EventArgs e)
		{
			if (locked)return;

			buttonVertTop.Pushed = true;
			buttonVertCenter.Pushed = false;
			buttonVertBottom.Pushed = false;

			panelImageExample.Invalidate();
		}

		private void ButtonVertCenter_Click(object sender, EventArgs e)
		{
			if (locked)return;

			buttonVertTop.Pushed = false;
			buttonVertCenter.Pushed = true;
			buttonVertBottom.Pushed = false;

			panelImageExample.Invalidate();
		}

		private void ButtonVertBottom_Click(object sender, EventArgs e)
		{
			if (locked)return;

			buttonVertTop.Pushed = false;
			buttonVertCenter.Pushed = false;
			buttonVertBottom.Pushed = true;

			panelImageExample.Invalidate();
		}
		
		/// <summary>
		/// The check box toggles its own Checked state; Paint reads it directly, so only a repaint
		/// is needed.
		/// </summary>
		private void ButtonAspectRatio_Click(object sender, EventArgs e)
		{
			if (locked)return;

			panelImageExample.Invalidate();
		}

		private void ButtonStretch_Click(object sender, EventArgs e)
		{
			if (locked)return;

			panelImageExample.Invalidate();
		}
		#endregion

        #region Initialization
        /// <summary>
        /// Order matters: InitializeComponent must create the controls before Localize, DoScaling
        /// and the ImageBuffer setter touch them, and DesignMode stops here so the designer never
        /// reads a signature object.
        /// </summary>
        public StiSignatureImageEditorForm(IStiSignatureImage signatureImage)
		{
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;

            InitializeComponent();

            if (this.DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp) HelpButton = true;

            this.signatureImage = signatureImage;
			
			Localize();
			DoScaling();

			// Guards the click handlers while the buttons are set from the object.
			locked = true;

			buttonHorLeft.Pushed = signatureImage.HorAlignment == StiHorAlignment.Left;
			buttonHorCenter.Pushed = signatureImage.HorAlignment == StiHorAlignment.Center;
			buttonHorRight.Pushed = signatureImage.HorAlignment == StiHorAlignment.Right;

			buttonVertTop.Pushed = signatureImage.VertAlignment == StiVertAlignment.Top;
			buttonVertCenter.Pushed = signatureImage.VertAlignment == StiVertAlignment.Center;
			buttonVertBottom.Pushed = signatureImage.VertAlignment == StiVertAlignment.Bottom;
			
			buttonAspectRatio.Checked = signatureImage.AspectRatio;
			buttonStretch.Checked = signatureImage.Stretch;                        

			this.ImageBuffer = signatureImage.Image;
            // Unlike ButtonOpen_Click, this decode has no try, so an exception from it propagates
            // out of the constructor.
            if (this.ImageBuffer != null) image = Image.FromStream(new MemoryStream(this.ImageBuffer));

			locked = false;

			// Attached after the initial state is in place, so the first paint sees the loaded
			// image and settings.
			this.SizeChanged += new EventHandler(This_SizeChanged);
			panelImageExample.Paint += new System.Windows.Forms.PaintEventHandler(this.ImageExample_Paint);

            StiSettings.Load();
			StiFormSettings.Load(this, UseLastFormState:false);
            this.ShowIcon = false;
        }

		/// <summary>
		/// The components container owns the ToolTip created in InitializeComponent.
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
		/// Designer layout. Left-docked toolbar controls are added in reverse, so buttonOpen, added
		/// last, sits leftmost. AcceptButton makes Enter trigger Insert, and CancelButton makes
		/// Escape trigger Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.buttonInsert = new Stimulsoft.Controls.StiButton();
			this.buttonCancel = new Stimulsoft.Controls.StiButton();
			this.footerPanel = new Stimulsoft.Controls.StiButtonPanel();
			this.editorPanel = new System.Windows.Forms.Panel();
			this.panelImageExample = new Stimulsoft.Controls.StiPanel();
			this.toolBar = new Stimulsoft.Controls.StiToolBar();
			this.buttonStretch = new Stimulsoft.Controls.StiCheckBox();
			this.buttonAspectRatio = new Stimulsoft.Controls.StiCheckBox();
			this.buttonVertBottom = new Stimulsoft.Controls.StiToolButton();
			this.buttonVertCenter = new Stimulsoft.Controls.StiToolButton();
			this.buttonVertTop = new Stimulsoft.Controls.StiToolButton();
			this.buttonHorRight = new Stimulsoft.Controls.StiToolButton();
			this.buttonHorCenter = new Stimulsoft.Controls.StiToolButton();
			this.buttonHorLeft = new Stimulsoft.Controls.StiToolButton();
			this.buttonRemove = new Stimulsoft.Controls.StiToolButton();
			this.buttonOpen = new Stimulsoft.Controls.StiToolButton();
			this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
			this.footerPanel.SuspendLayout();
			this.editorPanel.SuspendLayout();
			this.toolBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonInsert
			// 
			this.buttonInsert.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonInsert.Location = new System.Drawing.Point(940, 24);
			this.buttonInsert.Margin = new System.Windows.Forms.Padding(6);
			this.buttonInsert.Name = "buttonInsert";
			this.buttonInsert.Size = new System.Drawing.Size(150, 52);
			this.buttonInsert.TabIndex = 0;
			this.buttonInsert.Text = "Insert";
			this.buttonInsert.UseVisualStyleBackColor = true;
			this.buttonInsert.Click += new System.EventHandler(this.ButtonInsert_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonCancel.Location = new System.Drawing.Point(1106, 24);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(150, 52);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// footerPanel
			// 
			this.footerPanel.Controls.Add(this.buttonInsert);
			this.footerPanel.Controls.Add(this.separatorButtons);
			this.footerPanel.Controls.Add(this.buttonCancel);
			this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.footerPanel.Location = new System.Drawing.Point(0, 823);
			this.footerPanel.Margin = new System.Windows.Forms.Padding(6);
			this.footerPanel.Name = "footerPanel";
			this.footerPanel.Size = new System.Drawing.Size(1280, 100);
			this.footerPanel.TabIndex = 1;
			// 
			// editorPanel
			// 
			this.editorPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.editorPanel.BackColor = System.Drawing.Color.White;
			this.editorPanel.Controls.Add(this.panelImageExample);
			this.editorPanel.Controls.Add(this.toolBar);
			this.editorPanel.Location = new System.Drawing.Point(24, 8);
			this.editorPanel.Margin = new System.Windows.Forms.Padding(8);
			this.editorPanel.Name = "editorPanel";
			this.editorPanel.Size = new System.Drawing.Size(1232, 815);
			this.editorPanel.TabIndex = 0;
			// 
			// panelImageExample
			// 
			this.panelImageExample.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelImageExample.Location = new System.Drawing.Point(0, 64);
			this.panelImageExample.Margin = new System.Windows.Forms.Padding(6);
			this.panelImageExample.Name = "panelImageExample";
			this.panelImageExample.Size = new System.Drawing.Size(1232, 751);
			this.panelImageExample.TabIndex = 0;
			// 
			// toolBar
			// 
			this.toolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.toolBar.Controls.Add(this.buttonStretch);
			this.toolBar.Controls.Add(this.buttonAspectRatio);
			this.toolBar.Controls.Add(this.buttonVertBottom);
			this.toolBar.Controls.Add(this.buttonVertCenter);
			this.toolBar.Controls.Add(this.buttonVertTop);
			this.toolBar.Controls.Add(this.buttonHorRight);
			this.toolBar.Controls.Add(this.buttonHorCenter);
			this.toolBar.Controls.Add(this.buttonHorLeft);
			this.toolBar.Controls.Add(this.buttonRemove);
			this.toolBar.Controls.Add(this.buttonOpen);
			this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolBar.Font = new System.Drawing.Font("Arial", 9F);
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.MinimumSize = new System.Drawing.Size(0, 58);
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(1232, 64);
			this.toolBar.TabIndex = 1;

			// 
			// buttonStretch
			// 
			this.buttonStretch.AutoWidth = true;
			this.buttonStretch.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonStretch.Location = new System.Drawing.Point(580, 6);
			this.buttonStretch.Margin = new System.Windows.Forms.Padding(6);
			this.buttonStretch.Name = "buttonStretch";
			this.buttonStretch.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.buttonStretch.Size = new System.Drawing.Size(38, 52);
			this.buttonStretch.TabIndex = 9;
			this.buttonStretch.Click += new System.EventHandler(this.ButtonStretch_Click);
			// 
			// buttonAspectRatio
			// 
			this.buttonAspectRatio.AutoWidth = true;
			this.buttonAspectRatio.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonAspectRatio.Location = new System.Drawing.Point(542, 6);
			this.buttonAspectRatio.Margin = new System.Windows.Forms.Padding(6);
			this.buttonAspectRatio.Name = "buttonAspectRatio";
			this.buttonAspectRatio.Size = new System.Drawing.Size(38, 52);
			this.buttonAspectRatio.TabIndex = 8;
			this.buttonAspectRatio.Click += new System.EventHandler(this.ButtonAspectRatio_Click);
			// 
			// buttonVertBottom
			// 
			this.buttonVertBottom.AutoWidth = true;
			this.buttonVertBottom.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonVertBottom.Location = new System.Drawing.Point(475, 6);
			this.buttonVertBottom.Name = "buttonVertBottom";
			this.buttonVertBottom.Size = new System.Drawing.Size(67, 52);
			this.buttonVertBottom.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
			this.buttonVertBottom.TabIndex = 7;
			this.buttonVertBottom.Click += new System.EventHandler(this.ButtonVertBottom_Click);
			// 
			// buttonVertCenter
			// 
			this.buttonVertCenter.AutoWidth = true;
			this.buttonVertCenter.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonVertCenter.Location = new System.Drawing.Point(408, 6);
			this.buttonVertCenter.Name = "buttonVertCenter";
			this.buttonVertCenter.Size = new System.Drawing.Size(67, 52);
			this.buttonVertCenter.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
			this.buttonVertCenter.TabIndex = 6;
			this.buttonVertCenter.Click += new System.EventHandler(this.ButtonVertCenter_Click);
			// 
			// buttonVertTop
			// 
			this.buttonVertTop.AutoWidth = true;
			this.buttonVertTop.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonVertTop.Location = new System.Drawing.Point(341, 6);
			this.buttonVertTop.Name = "buttonVertTop";
			this.buttonVertTop.Size = new System.Drawing.Size(67, 52);
			this.buttonVertTop.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
			this.buttonVertTop.TabIndex = 5;
			this.buttonVertTop.Click += new System.EventHandler(this.ButtonVertTop_Click);
			// 
			// buttonHorRight
			// 
			this.buttonHorRight.AutoWidth = true;
			this.buttonHorRight.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonHorRight.Location = new System.Drawing.Point(274, 6);
			this.buttonHorRight.Name = "buttonHorRight";
			this.buttonHorRight.Size = new System.Drawing.Size(67, 52);
			this.buttonHorRight.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
			this.buttonHorRight.TabIndex = 4;
			this.buttonHorRight.Click += new System.EventHandler(this.ButtonHorRight_Click);
			// 
			// buttonHorCenter
			// 
			this.buttonHorCenter.AutoWidth = true;
			this.buttonHorCenter.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonHorCenter.Location = new System.Drawing.Point(207, 6);
			this.buttonHorCenter.Name = "buttonHorCenter";
			this.buttonHorCenter.Size = new System.Drawing.Size(67, 52);
			this.buttonHorCenter.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
			this.buttonHorCenter.TabIndex = 3;
			this.buttonHorCenter.Click += new System.EventHandler(this.ButtonHorCenter_Click);
			// 
			// buttonHorLeft
			// 
			this.buttonHorLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonHorLeft.Location = new System.Drawing.Point(140, 6);
			this.buttonHorLeft.Name = "buttonHorLeft";
			this.buttonHorLeft.Size = new System.Drawing.Size(67, 52);
			this.buttonHorLeft.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Check;
			this.buttonHorLeft.TabIndex = 2;
			this.buttonHorLeft.Click += new System.EventHandler(this.ButtonHorLeft_Click);
			// 
			// buttonRemove
			// 
			this.buttonRemove.AutoWidth = true;
			this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonRemove.ForeColor = System.Drawing.SystemColors.ControlText;
			this.buttonRemove.Location = new System.Drawing.Point(73, 6);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(67, 52);
			this.buttonRemove.TabIndex = 1;
			this.buttonRemove.Click += new System.EventHandler(this.ButtonDelete_Click);
			// 
			// buttonOpen
			// 
			this.buttonOpen.AutoWidth = true;
			this.buttonOpen.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonOpen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.buttonOpen.Location = new System.Drawing.Point(6, 6);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new System.Drawing.Size(67, 52);
			this.buttonOpen.TabIndex = 0;
			this.buttonOpen.Click += new System.EventHandler(this.ButtonOpen_Click);
			// 
			// separatorButtons
			// 
			this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.separatorButtons.Location = new System.Drawing.Point(1090, 24);
			this.separatorButtons.Name = "separatorButtons";
			this.separatorButtons.Size = new System.Drawing.Size(16, 52);
			this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
			this.separatorButtons.TabIndex = 1;
			// 
			// StiSignatureImageEditorForm
			// 
			this.AcceptButton = this.buttonInsert;
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(1280, 923);
			this.Controls.Add(this.editorPanel);
			this.Controls.Add(this.footerPanel);
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(6);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiSignatureImageEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Image Editor";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.This_FormClosing);
			this.footerPanel.ResumeLayout(false);
			this.editorPanel.ResumeLayout(false);
			this.toolBar.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion
    }
}

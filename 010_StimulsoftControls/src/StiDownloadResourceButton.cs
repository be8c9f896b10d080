/*
 * A bordered panel that shows a resource as an icon, a title and a description, with a small menu
 * button on the right. Clicking the panel, icon or labels writes Content to a temp file and opens
 * it. The button opens a context menu with View and Save. The constructor builds the children,
 * wires their events and localizes the menu texts. Setting Text or Description re-measures and
 * resizes the panel's width. Two hover flags drive the border and background colors. The save
 * dialog is created on first use, and saving packs report content with gzip for .mrz or .mdz
 * names.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiDownloadResourceButton : Panel
    {
        #region Methods.Draw
        private void OnSizeChanged(object sender, EventArgs e)
        {
            // Keeps the label and button anchored to the right edge. Example at scale 1 with width
            // 200: the label is 126 wide and the button's left edge is at 172.
            this.label.Width = this.Width - (int)Math.Ceiling((74d * StiScaleUI.X));
            this.button.Left = this.Width - (int)Math.Ceiling((28d * StiScaleUI.X));
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            // While hovered, the border is derived from the highlight color instead of the border
            // color, darkened by 30 either way.
            var border = StiColorUtils.Dark(this.isMouseEnter ? this.HighlightColor : this.BorderColor, 30);
            var pen = new Pen(border, 1f);

            e.Graphics.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            // The icon, labels and button route into these handlers too, so the whole panel
            // highlights as one unit.
            this.isMouseEnter = true;
            this.BackColor = StiColorUtils.Light(this.HighlightColor, 20);
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            this.isMouseEnter = false;
            this.BackColor = BackgroundColor;
        }
        #endregion
        private void OnSaveClick(object sender, EventArgs e)
        {
            // Only left-button clicks act; events whose arguments are not MouseEventArgs, such as
            // some menu clicks, pass through.
            if (e is MouseEventArgs && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // The dialog is reused across saves, so its FileOk handler is attached only once.
            if (this.saveFileDialog == null)
            {
                this.saveFileDialog = new SaveFileDialog();
                this.saveFileDialog.FileOk += OnSaveFileDialogFileOk;
            }
            this.saveFileDialog.FileName = this.GetFileName();
            this.saveFileDialog.Filter = this.SaveDialogFilter;
            this.saveFileDialog.ShowDialog();
        }

        private void OnViewClick(object sender, EventArgs e)
        {
            if (e is MouseEventArgs && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // Writes to the system temp folder under the title-derived name, replacing any
            // existing file, then opens it with StiProcess.Start.
            var path = System.IO.Path.GetTempPath();
            var filename = this.GetFileName();
            var fullname = System.IO.Path.Combine(path, filename);
            System.IO.File.WriteAllBytes(fullname, this.Content);
            StiProcess.Start(fullname);
        }

        #region Methods.Draw
        private void OnButtonPaint(object sender, PaintEventArgs e)
        {
            // The button gets a border only while hovered. The arrow image is chosen by the scale
            // step name and centered.
            if (this.isButtonMouseEnter)
            {
                var border = StiColorUtils.Dark(this.HighlightColor, 30);
                var pen = new Pen(border, 1f);

                e.Graphics.DrawRectangle(pen, 0, 0, this.button.Width - 1, this.button.Height - 1);
            }

            var img = StiImageUtils.GetImage("Stimulsoft.Controls", "Stimulsoft.Controls.Bmp.DropDown" + this.stepScaleName + ".png");
            e.Graphics.DrawImage(
                img,
                (this.button.Width - img.Width) / 2,
                (this.button.Height - img.Height) / 2,
                img.Width,
                img.Height);
        }

        private void OnButtonMouseEnter(object sender, EventArgs e)
        {
            this.isButtonMouseEnter = true;
            this.button.BackColor = StiColorUtils.Light(this.HighlightColor, 20);
            // Entering the button also marks the whole panel as hovered.
            this.OnMouseEnter(sender, e);
        }

        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            this.isButtonMouseEnter = false;
            this.button.BackColor = BackgroundColor;
            this.OnMouseLeave(sender, e);
        }
        #endregion

        private void OnButtonClick(object sender, EventArgs e)
        {
            // Shows the panel's context menu at the button's top-left corner.
            this.ContextMenuStrip.Show(this.button, new System.Drawing.Point(0, 0));
        }

        private void OnSaveFileDialogFileOk(object sender, CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.saveFileDialog.FileName))
            {
                // Packing applies only when ContentType starts with "Report" and the name ends in
                // .mrz or .mdz; both checks are case-sensitive. Example: a Report type saved as
                // "a.mrz" is packed, while "a.mrt" is written raw.
                byte[] content = this.ContentType.StartsWith("Report")
                    && (this.saveFileDialog.FileName.EndsWith(".mrz") || this.saveFileDialog.FileName.EndsWith(".mdz"))
                    ? StiGZipHelper.Pack(this.Content)
                    : this.Content;

                File.WriteAllBytes(this.saveFileDialog.FileName, content);
            }
        }

        /// <summary>
        /// Caps the title at 125 scaled pixels, truncating the label text to fit. The width is then
        /// the wider of title and description plus 75 scaled pixels for the icon and button.
        /// Example at scale 1: a 200-pixel title and an 80-pixel description give 125 + 75 = 200.
        /// </summary>
        private void MeasureWidth()
        {
            using (var graph = this.CreateGraphics())
            {
                var widthText = graph.MeasureString(this.Text, this.Font).Width;
                if (widthText > (int)Math.Ceiling((125d * StiScaleUI.X)))
                {
                    label.Text = GetMeasureText(Text, label.Font, (int)Math.Ceiling((125d * StiScaleUI.X)));
                    widthText = (int)Math.Ceiling((125d * StiScaleUI.X));
                }

                var widthDescription = graph.MeasureString(this.Description, this.Font).Width;

                this.Width = (int)Math.Max(widthText, widthDescription) + (int)Math.Ceiling((75d * StiScaleUI.X));
            }
        }

        /// <summary>
        /// Grows a prefix one character at a time until it is wider than maxWidth. A prefix of six
        /// characters or fewer is returned as is; a longer one has its last three characters
        /// replaced by "...". Example: if the first 10 characters overflow, the result is 7
        /// characters plus "...". If no prefix overflows, the whole text is returned.
        /// </summary>
        internal static string GetMeasureText(string text, Font font, double maxWidth)
        {
            for (int index = 0; index < text.Length; index++)
            {
                string value = text.Substring(0, index);
                if (maxWidth < TextRenderer.MeasureText(value, font).Width)
                {
                    if (value.Length <= 6) return value;
                    else return value.Substring(0, value.Length - 3) + "...";
                }
            }
            return text;
        }

        private string GetFileName()
        {
            char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();
            // Splits the title on invalid file name characters, drops empty pieces, joins with "_"
            // and trims trailing dots. Example: "Sales: Q1?" becomes "Sales_ Q1".
            string name = string.Join("_", Text.Split(invalidChars, StringSplitOptions.RemoveEmptyEntries)).TrimEnd('.');

            if (!string.IsNullOrEmpty(this.FileExtension))
                return name + "." + FileExtension;

            return name;
        }
        #region Memebers
        /// <summary>
        /// Captured once at construction; these fix the icon, button and height sizes and the image
        /// names for the control's lifetime.
        /// </summary>
        private double stepScale = StiScaleUI.Step;
        private string stepScaleName = StiScaleUI.StepName;
        private PictureBox icon;
        private Label label;
        private Label labelDescription;
        private Panel button;
        private ContextMenuStrip menu;
        private ToolStripMenuItem itemView;
        private ToolStripMenuItem itemSave;
        private SaveFileDialog saveFileDialog;
        private ToolTip toolTip;
        private bool isMouseEnter;
        private bool isButtonMouseEnter;
        private string toolTipCaption;
        private Color backgroundColor = Color.White;
        #endregion

        #region Methods

        /// <summary>
        /// Positions are in scaled pixels. The button's top centers it within the 40-step height
        /// that the constructor sets afterwards, and its left edge is corrected by OnSizeChanged
        /// whenever the width changes.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // icon
            //
            this.icon = new PictureBox();
            this.icon.Left = (int)Math.Ceiling((4d * StiScaleUI.X));
            this.icon.Top = (int)Math.Ceiling((4d * StiScaleUI.Y));
            this.icon.Width = (int)Math.Ceiling(32 * stepScale);
            this.icon.Height = (int)Math.Ceiling(32 * stepScale);
            this.Controls.Add(this.icon);

            //
            //label
            //
            this.label = new Label();
            this.label.Left = (int)Math.Ceiling((42d * StiScaleUI.X));
            this.label.Top = (int)Math.Ceiling((4d * StiScaleUI.Y));
            this.label.Height = (int)Math.Ceiling((13d * StiScaleUI.Y));
            this.Controls.Add(this.label);

            //
            //label Description
            //
            this.labelDescription = new Label();
            this.labelDescription.Left = (int)Math.Ceiling((42d * StiScaleUI.X));
            this.labelDescription.Top = this.label.Bottom + (int)Math.Ceiling((1d * StiScaleUI.Y));
            this.labelDescription.Height = (int)Math.Ceiling((13d * StiScaleUI.Y));
            this.labelDescription.AutoSize = true;
            this.Controls.Add(this.labelDescription);

            //
            //button
            //
            this.button = new Panel();
            this.button.Width = (int)Math.Ceiling((22d * StiScaleUI.X));
            this.button.Height = (int)Math.Ceiling((22d * StiScaleUI.Y));
            this.button.Left = this.Width - (int)Math.Ceiling((30d * StiScaleUI.X));
            this.button.Top = (int)Math.Ceiling((40 * stepScale - this.button.Height) / 2d);
            this.button.BackColor = BackgroundColor;
            this.Controls.Add(this.button);

            //
            //menu item
            //
            this.itemView = new ToolStripMenuItem();
            this.itemSave = new ToolStripMenuItem();

            //
            // menu
            //
            this.menu = new ContextMenuStrip();
            this.menu.Items.Add(this.itemView);
            this.menu.Items.Add(this.itemSave);

            //
            // tool tip
            //
            this.toolTip = new ToolTip();
            this.toolTip.ShowAlways = true;

            this.InitializeEvents();
            this.Localize();
        }

        /// <summary>
        /// The view action is bound to the panel, the icon, both labels and the View menu item;
        /// Save is reachable only from the menu.
        /// </summary>
        private void InitializeEvents()
        {
            //
            // this
            //
            this.Paint += OnPaint;
            this.SizeChanged += OnSizeChanged;
            this.MouseEnter += OnMouseEnter;
            this.MouseLeave += OnMouseLeave;
            this.Click += OnViewClick;

            //
            // icon
            //
            this.icon.MouseEnter += OnMouseEnter;
            this.icon.MouseLeave += OnMouseLeave;
            this.icon.Click += OnViewClick;

            //
            // label
            //
            this.label.MouseEnter += OnMouseEnter;
            this.label.MouseLeave += OnMouseLeave;
            this.label.Click += OnViewClick;

            //
            // label Description
            //
            this.labelDescription.MouseEnter += OnMouseEnter;
            this.labelDescription.MouseLeave += OnMouseLeave;
            this.labelDescription.Click += OnViewClick;

            //
            // button
            //
            this.button.Paint += OnButtonPaint;
            this.button.MouseEnter += OnButtonMouseEnter;
            this.button.MouseLeave += OnButtonMouseLeave;
            this.button.Click += OnButtonClick;

            //
            // menu itemView
            //
            this.itemView.Click += OnViewClick;

            //
            // menu item Save As
            //
            this.itemSave.Click += OnSaveClick;
        }

        /// <summary>
        /// Menu texts must be set before a title is assigned, because the Text setter builds the
        /// tooltip from the View item's text.
        /// </summary>
        private void Localize()
        {
            this.itemView.Text = StiLocalization.Get("Cloud", "ButtonView");
            this.itemSave.Text = StiLocalization.Get("Cloud", "SaveFile");

            this.InitializeToolTips();
        }

        private void InitializeToolTips()
        {
            this.toolTip.SetToolTip(this, this.toolTipCaption);
            this.toolTip.SetToolTip(this.icon, this.toolTipCaption);
            this.toolTip.SetToolTip(this.label, this.toolTipCaption);
            this.toolTip.SetToolTip(this.labelDescription, this.toolTipCaption);
        }
        #endregion
        #region Properties
        private string text;
        /// <summary>
        /// Title
        /// </summary>
        public override string Text
        {
            get
            {
                return this.text;
            }

            // The caption is built from the View item's text plus the title, then the tooltips are
            // refreshed and the width is re-measured.
            set
            {
                this.toolTipCaption = this.itemView.Text + " " + value;
                this.text = value;
                this.label.Text = value;
                this.InitializeToolTips();
                this.MeasureWidth();
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                return this.labelDescription.Text;
            }

            set
            {
                this.labelDescription.Text = value;
                this.MeasureWidth();
            }
        }

        /// <summary>
        /// Content
        /// </summary>
        public byte[] Content { get; set; }

        /// <summary>
        /// Content type
        /// </summary>
        public string ContentType
        {
            get
            {
                return this.icon.Name;
            }

            // The content type is stored as the icon's Name and selects the embedded icon image by
            // that name and the scale step.
            set
            {
                this.icon.Name = value;
                this.icon.Image = StiImageUtils.GetImage("Stimulsoft.Controls", "Stimulsoft.Controls.Bmp.Resources." + value + this.stepScaleName + ".png");
            }
        }

        /// <summary>
        /// File Extension
        /// </summary>
        public string FileExtension { get; set; }

        /// <summary>
        /// Save Dialog Filter
        /// </summary>
        public string SaveDialogFilter { get; set; }

        public Color BorderColor { get; set; } = Color.Silver;

        public Color HighlightColor { get; set; } = Color.Gainsboro;

        /// <summary>
        /// Applies the color to the panel and the button at once; mouse-leave handlers restore it
        /// after hover.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return this.backgroundColor;
            }
            set
            {
                this.backgroundColor = value;
                this.BackColor = value;
                this.button.BackColor = value;
            }
        }
        #endregion
        #region Constructors
        public StiDownloadResourceButton()
        {
            this.InitializeComponent();
            // The built menu becomes the panel's context menu, which OnButtonClick shows.
            this.ContextMenuStrip = this.menu;
            
            // The height is 40 pixels times the scale step, matching the vertical centering of the
            // button in InitializeComponent.
            this.Height = (int)Math.Ceiling((40 * this.stepScale));
        }
        #endregion
    }
}

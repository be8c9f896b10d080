/*
 * Lets the user pick or type a custom text format pattern: the list holds the localized entries
 * whose key contains "custom", and both the list and the mask edit box write the chosen pattern
 * into the StiCustomFormatService and raise UpdateSample. Build fills the list and the inherited
 * Formats collection side by side, so a list index is also an index into Formats. The selection
 * handler copies that pattern into the mask box, and the mask box's TextChanged handler writes it
 * to the service. When AI chat is enabled, the mask box shows a button that runs a
 * StiTextFormatAIWrapper check, and a one-shot 800 ms timer blocks repeat clicks.
 */
namespace Stimulsoft.Report.Components.TextFormats.Design
{
    [System.ComponentModel.ToolboxItem(false)]
    public class StiCustomEditor : Stimulsoft.Report.Components.TextFormats.Design.StiFormatEditor
    {
        #region Fields
        /// <summary>
        /// Created on the first button click and reused for every later click.
        /// </summary>
        private Stimulsoft.Report.Design.DraleBex.StiTextFormatAIWrapper textFormatAIWrapper;

        private Stimulsoft.Report.Components.TextFormats.StiCustomFormatService service;

        private System.ComponentModel.IContainer components = null;

        private Stimulsoft.Controls.StiListBox listBoxFormats;

        private Stimulsoft.Controls.StiLabel lbFormatMask;

        private Stimulsoft.Controls.StiEditBox textBoxFormatMask;
        #endregion

        public StiCustomEditor(Stimulsoft.Report.Components.TextFormats.StiCustomFormatService service, Stimulsoft.Report.Design.StiDesignerControl designer) : base(designer)
        {
            this.service = service;

            this.InitializeComponent();

            // In the forms designer only the layout is built, and the localization and the service
            // are not read.
            if (this.DesignMode) return;

            // Build returns -1 when the service's StringFormat is not one of the listed patterns,
            // which leaves the list with no selection. Setting a real index raises
            // SelectedIndexChanged, which copies that pattern into the mask box and the service.
            this.listBoxFormats.SelectedIndex = this.Build(service, "custom", this.listBoxFormats.Items);
            // This is set after the selection so the box shows the service's own pattern, even
            // when that pattern is not in the list. It raises TextChanged, which writes the same
            // value back to the service.
            this.textBoxFormatMask.Text = service.StringFormat;
            // The AI check button is shown only when AI chat is enabled.
            this.textBoxFormatMask.ShowButton = Stimulsoft.Report.Helpers.StiAIHelper.IsAIChatEnabled();

            this.Localize();
            this.DoScaling();
        }

        #region Methods
        private void Localize()
        {
            this.lbFormatMask.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("FormFormatEditor", "FormatMask");
        }

        private void DoScaling()
        {
            this.textBoxFormatMask.ButtonBitmap = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.CheckSmall(Stimulsoft.Base.StiImageSize.Normal, true);
        }

        /// <summary>
        /// Unlike the base version, plain entries are listed as their raw pattern. Only starred
        /// entries show the service's Sample formatted with the pattern, behind a star, and no
        /// Process suffix is added.
        /// </summary>
        protected override int Build(Stimulsoft.Report.Components.TextFormats.StiFormatService service, string category, System.Windows.Forms.ListBox.ObjectCollection items)
        {
            System.Globalization.CultureInfo cultureInfo = null;

            try
            {
                cultureInfo = Stimulsoft.Base.StiCultureInfo.Set(this.Designer?.Report?.GetParsedCulture(), true);

                int index = 0;
                string[] keys = Stimulsoft.Base.Localization.StiLocalization.GetKeys("Formats");

                foreach (string key in keys)
                {
                    // Any key that contains the category text at any position is taken, and keys
                    // whose value is null are skipped.
                    if (key.IndexOf(category, System.StringComparison.InvariantCulture) > -1)
                    {
                        string str = Stimulsoft.Base.Localization.StiLocalization.Get("Formats", key);
                        if (str == null)
                            continue;

                        if (str.Length > 0 && str[0] == '*')
                        {
                            this.Formats.Add(str.Substring(1));
                            items.Add("*" + service.Format(str.Substring(1), service.Sample));
                        }
                        else
                        {
                            this.Formats.Add(str);
                            items.Add(str);
                        }
                    }
                }

                // Formats and items were appended side by side, so the first Formats position
                // equal to StringFormat is also the list index to select.
                foreach (string formatString in this.Formats)
                {
                    if (formatString == service.StringFormat)
                        return index;
                    index++;
                }

                return -1;
            }
            finally
            {
                if (cultureInfo != null)
                    System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            }
        }

        private void ListBoxFormats_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // For a starred entry the list shows the sample text, while the mask and StringFormat
            // get the pattern from Formats.
            this.textBoxFormatMask.Text = this.Formats[this.listBoxFormats.SelectedIndex];
            this.service.StringFormat = this.Formats[this.listBoxFormats.SelectedIndex];
            this.InvokeUpdateSample();
        }

        private void TextBoxFormatMask_TextChanged(object sender, System.EventArgs e)
        {
            // Every edit, whether typed or copied in from the list, becomes the service's pattern
            // at once.
            this.service.StringFormat = this.textBoxFormatMask.Text;
            this.InvokeUpdateSample();
        }

        private void TextBoxFormatMask_ButtonClick(object sender, System.EventArgs e)
        {
            // IsButtonClickable works as a lock: while it is false, clicks are ignored until
            // TimerLock_Tick sets it back to true.
            if (this.textBoxFormatMask.IsButtonClickable == false)
                return;

            this.textBoxFormatMask.IsButtonClickable = false;

            if (this.textFormatAIWrapper == null)
                this.textFormatAIWrapper = new Stimulsoft.Report.Design.DraleBex.StiTextFormatAIWrapper(this.textBoxFormatMask, this.Designer?.Report, this.FindForm());

            this.textFormatAIWrapper.Check();

            // Each click starts its own WinForms timer, and after 800 ms the timer's first Tick
            // re-enables the button.
            var timerLock = new System.Windows.Forms.Timer
            {
                Interval = 800
            };
            timerLock.Tick += this.TimerLock_Tick;
            timerLock.Start();
        }

        private void TimerLock_Tick(object sender, System.EventArgs e)
        {
            var timer = (System.Windows.Forms.Timer)sender;
            // Stopping the timer here makes it fire only once.
            timer.Stop();
            this.textBoxFormatMask.IsButtonClickable = true;
        }
        #endregion

        #region Methods.Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// The label and mask box share the top row. The list starts at y=88 and is anchored on all
        /// four sides, so it stretches with the editor. The label's placeholder text is replaced by
        /// Localize.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxFormats = new Stimulsoft.Controls.StiListBox();
            this.lbFormatMask = new Stimulsoft.Controls.StiLabel();
            this.textBoxFormatMask = new Stimulsoft.Controls.StiEditBox();
            this.SuspendLayout();

            this.listBoxFormats.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listBoxFormats.BackFill = Stimulsoft.Controls.StiFill.Control;
            this.listBoxFormats.Location = new System.Drawing.Point(0, 88);
            this.listBoxFormats.Margin = new System.Windows.Forms.Padding(6);
            this.listBoxFormats.Name = "listBoxFormats";
            this.listBoxFormats.Size = new System.Drawing.Size(512, 266);
            this.listBoxFormats.TabIndex = 2;
            this.listBoxFormats.SelectedIndexChanged += new System.EventHandler(this.ListBoxFormats_SelectedIndexChanged);

            this.lbFormatMask.Location = new System.Drawing.Point(24, 32);
            this.lbFormatMask.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lbFormatMask.Name = "lbFormatMask";
            this.lbFormatMask.Size = new System.Drawing.Size(160, 31);
            this.lbFormatMask.TabIndex = 0;
            this.lbFormatMask.Text = "FormatMask";
            this.lbFormatMask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.textBoxFormatMask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFormatMask.Location = new System.Drawing.Point(192, 24);
            this.textBoxFormatMask.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxFormatMask.Name = "textBoxFormatMask";
            this.textBoxFormatMask.Size = new System.Drawing.Size(320, 48);
            this.textBoxFormatMask.TabIndex = 1;
            this.textBoxFormatMask.TextChanged += new System.EventHandler(this.TextBoxFormatMask_TextChanged);
            this.textBoxFormatMask.ButtonClick += new System.EventHandler(this.TextBoxFormatMask_ButtonClick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.textBoxFormatMask);
            this.Controls.Add(this.lbFormatMask);
            this.Controls.Add(this.listBoxFormats);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "StiCustomEditor";
            this.Size = new System.Drawing.Size(512, 354);

            this.ResumeLayout(false);
        }
        #endregion
    }
}

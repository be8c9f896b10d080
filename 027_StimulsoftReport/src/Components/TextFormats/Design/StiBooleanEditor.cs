/*
 * A designer panel for editing a boolean text format, backed by the StiBooleanFormatService passed
 * to the constructor. Four combo boxes hold the false and true value strings and the false and
 * true display strings. The constructor loads them from the service while `locked` is set. After
 * that, any text change copies all four texts back into the service and asks the base editor to
 * update its sample.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.TextFormats.Design
{
    [ToolboxItem(false)]
    public class StiBooleanEditor : StiFormatEditor
    {
        #region Fields
        /// <summary>
        /// The format object being edited; the handler writes into it directly, so edits take
        /// effect as they are typed, not on a confirm step.
        /// </summary>
        private StiBooleanFormatService service;
        /// <summary>
        /// Makes the handler do nothing while the constructor fills the boxes. Without it, setting
        /// comboBoxFalseDisplay.Text would fire the handler and copy FalseValue's designer text
        /// "stiComboBox1" into the service before that value is read back.
        /// </summary>
        private bool locked;
        #endregion

        #region Methods.override
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Methods.InitializeComponent
        private void InitializeComponent()
        {
            labelFalseValue = new StiLabel();
            comboBoxFalseValue = new StiComboBox();
            comboBoxTrueValue = new StiComboBox();
            labelTrueValue = new StiLabel();
            comboBoxFalseDisplay = new StiComboBox();
            labelFalseDisplay = new StiLabel();
            comboBoxTrueDisplay = new StiComboBox();
            labelTrueDisplay = new StiLabel();
            groupBoxFalse = new StiGroupBox();
            groupBoxTrue = new StiGroupBox();
            groupBoxFalse.SuspendLayout();
            groupBoxTrue.SuspendLayout();
            SuspendLayout();

            // 
            // labelFalseValue
            // 
            labelFalseValue.Location = new Point(24, 39);
            labelFalseValue.Margin = new Padding(6, 0, 6, 0);
            labelFalseValue.Name = "labelFalseValue";
            labelFalseValue.Size = new Size(246, 40);
            labelFalseValue.TabIndex = 2;
            labelFalseValue.Text = "False Value";
            labelFalseValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxFalseValue
            // 
            comboBoxFalseValue.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            comboBoxFalseValue.Location = new Point(272, 35);
            comboBoxFalseValue.Margin = new Padding(6);
            comboBoxFalseValue.Name = "comboBoxFalseValue";
            comboBoxFalseValue.Size = new Size(202, 48);
            comboBoxFalseValue.TabIndex = 0;
            comboBoxFalseValue.Text = "stiComboBox1";
            comboBoxFalseValue.TextChanged += ComboBox_SelectedIndexChanged;
            // 
            // comboBoxTrueValue
            // 
            comboBoxTrueValue.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            comboBoxTrueValue.Location = new Point(272, 35);
            comboBoxTrueValue.Margin = new Padding(6);
            comboBoxTrueValue.Name = "comboBoxTrueValue";
            comboBoxTrueValue.Size = new Size(202, 48);
            comboBoxTrueValue.TabIndex = 0;
            comboBoxTrueValue.TextChanged += ComboBox_SelectedIndexChanged;
            // 
            // labelTrueValue
            // 
            labelTrueValue.Location = new Point(24, 40);
            labelTrueValue.Margin = new Padding(6, 0, 6, 0);
            labelTrueValue.Name = "labelTrueValue";
            labelTrueValue.Size = new Size(236, 40);
            labelTrueValue.TabIndex = 2;
            labelTrueValue.Text = "True Value";
            labelTrueValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxFalseDisplay
            // 
            comboBoxFalseDisplay.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            comboBoxFalseDisplay.Location = new Point(272, 99);
            comboBoxFalseDisplay.Margin = new Padding(6);
            comboBoxFalseDisplay.Name = "comboBoxFalseDisplay";
            comboBoxFalseDisplay.Size = new Size(202, 48);
            comboBoxFalseDisplay.TabIndex = 1;
            comboBoxFalseDisplay.Text = "stiComboBox3";
            comboBoxFalseDisplay.TextChanged += ComboBox_SelectedIndexChanged;
            // 
            // labelFalseDisplay
            // 
            labelFalseDisplay.Location = new Point(24, 103);
            labelFalseDisplay.Margin = new Padding(6, 0, 6, 0);
            labelFalseDisplay.Name = "labelFalseDisplay";
            labelFalseDisplay.Size = new Size(246, 40);
            labelFalseDisplay.TabIndex = 3;
            labelFalseDisplay.Text = "False Display";
            labelFalseDisplay.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxTrueDisplay
            // 
            comboBoxTrueDisplay.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            comboBoxTrueDisplay.Location = new Point(272, 99);
            comboBoxTrueDisplay.Margin = new Padding(6);
            comboBoxTrueDisplay.Name = "comboBoxTrueDisplay";
            comboBoxTrueDisplay.Size = new Size(202, 48);
            comboBoxTrueDisplay.TabIndex = 1;
            comboBoxTrueDisplay.Text = "stiComboBox4";
            comboBoxTrueDisplay.TextChanged += ComboBox_SelectedIndexChanged;
            // 
            // labelTrueDisplay
            // 
            labelTrueDisplay.Location = new Point(24, 104);
            labelTrueDisplay.Margin = new Padding(6, 0, 6, 0);
            labelTrueDisplay.Name = "labelTrueDisplay";
            labelTrueDisplay.Size = new Size(236, 40);
            labelTrueDisplay.TabIndex = 3;
            labelTrueDisplay.Text = "True Display";
            labelTrueDisplay.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBoxFalse
            // 
            groupBoxFalse.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            groupBoxFalse.Controls.Add(comboBoxFalseDisplay);
            groupBoxFalse.Controls.Add(comboBoxFalseValue);
            groupBoxFalse.Controls.Add(labelFalseValue);
            groupBoxFalse.Controls.Add(labelFalseDisplay);
            groupBoxFalse.Location = new Point(0, 23);
            groupBoxFalse.Name = "groupBoxFalse";
            groupBoxFalse.Size = new Size(496, 169);
            groupBoxFalse.TabIndex = 0;
            groupBoxFalse.TabStop = false;
            groupBoxFalse.Text = "False";
            // 
            // groupBoxTrue
            // 
            groupBoxTrue.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            groupBoxTrue.Controls.Add(labelTrueValue);
            groupBoxTrue.Controls.Add(comboBoxTrueDisplay);
            groupBoxTrue.Controls.Add(labelTrueDisplay);
            groupBoxTrue.Controls.Add(comboBoxTrueValue);
            groupBoxTrue.Location = new Point(0, 209);
            groupBoxTrue.Name = "groupBoxTrue";
            groupBoxTrue.Size = new Size(496, 169);
            groupBoxTrue.TabIndex = 1;
            groupBoxTrue.TabStop = false;
            groupBoxTrue.Text = "True";
            // 
            // StiBooleanEditor
            // 
            AutoScaleDimensions = new SizeF(12F, 25F);
            BackColor = Color.White;
            Controls.Add(groupBoxTrue);
            Controls.Add(groupBoxFalse);
            Margin = new Padding(6);
            Name = "StiBooleanEditor";
            Padding = new Padding(8);
            Size = new Size(496, 395);
            groupBoxFalse.ResumeLayout(false);
            groupBoxTrue.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion

        #region Handlers
        /// <summary>
        /// Shared TextChanged handler for all four combo boxes; it ignores the sender and copies
        /// every box, so the service always holds the current text of each.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.locked) return;

            this.service.FalseDisplay = comboBoxFalseDisplay.Text;
            this.service.TrueDisplay = comboBoxTrueDisplay.Text;
            this.service.FalseValue = comboBoxFalseValue.Text;
            this.service.TrueValue = comboBoxTrueValue.Text;

            // Called only after all four properties are set, so the sample is built from a
            // consistent service.
            this.InvokeUpdateSample();
        }
        #endregion

        #region Methods
        public StiBooleanEditor(StiBooleanFormatService service, StiDesignerControl designer) :
            base(designer)
        {
            this.service = service;
            InitializeComponent();

            // In the forms designer the service is not loaded and the lists stay empty.
            if (this.DesignMode) return;

            this.locked = true;
            Localize();

            // Value choices are fixed English literals, while the display choices come localized
            // from Localize.
            this.comboBoxFalseValue.Items.Add("False");
            this.comboBoxFalseValue.Items.Add("True");
            this.comboBoxFalseValue.Items.Add("No");
            this.comboBoxFalseValue.Items.Add("Yes");
            this.comboBoxFalseValue.Items.Add("Off");
            this.comboBoxFalseValue.Items.Add("On");

            this.comboBoxTrueValue.Items.Add("False");
            this.comboBoxTrueValue.Items.Add("True");
            this.comboBoxTrueValue.Items.Add("No");
            this.comboBoxTrueValue.Items.Add("Yes");
            this.comboBoxTrueValue.Items.Add("Off");
            this.comboBoxTrueValue.Items.Add("On");

            // Each Text assignment fires TextChanged, but `locked` makes the handler return at
            // once.
            this.comboBoxFalseDisplay.Text = service.FalseDisplay;
            this.comboBoxTrueDisplay.Text = service.TrueDisplay;

            this.comboBoxFalseValue.Text = service.FalseValue;
            this.comboBoxTrueValue.Text = service.TrueValue;

            this.locked = false;
        }

        /// <summary>
        /// Must run after InitializeComponent, because it replaces the designer captions and adds
        /// the localized display choices before the constructor assigns the Text values.
        /// </summary>
        private void Localize()
        {
            this.groupBoxFalse.Text = StiLocalization.Get("FormFormatEditor", "nameFalse");
            this.labelFalseDisplay.Text = Loc.GetCleaned("FormFormatEditor", "BooleanDisplay");
            this.labelFalseValue.Text = Loc.GetCleaned("FormFormatEditor", "BooleanValue");
            this.groupBoxTrue.Text = StiLocalization.Get("FormFormatEditor", "nameTrue");
            this.labelTrueDisplay.Text = Loc.GetCleaned("FormFormatEditor", "BooleanDisplay");
            this.labelTrueValue.Text = Loc.GetCleaned("FormFormatEditor", "BooleanValue");

            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameFalse"));
            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameTrue"));
            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameNo"));
            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameYes"));
            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOff"));
            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOn"));

            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameFalse"));
            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameTrue"));
            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameNo"));
            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameYes"));
            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOff"));
            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOn"));
        }
        #endregion

        #region Fields
        private System.ComponentModel.IContainer components = null;
        private StiLabel labelFalseValue;
        private StiComboBox comboBoxFalseValue;
        private StiComboBox comboBoxTrueValue;
        private StiLabel labelTrueValue;
        private StiComboBox comboBoxFalseDisplay;
        private StiLabel labelFalseDisplay;
        private StiComboBox comboBoxTrueDisplay;
        private StiLabel labelTrueDisplay;
        private StiGroupBox groupBoxTrue;
        private StiGroupBox groupBoxFalse;
        #endregion
    }
}

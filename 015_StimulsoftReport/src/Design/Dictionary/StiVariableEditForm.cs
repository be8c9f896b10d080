/*
 * A dialog for editing a report variable's name, alias, type, default value and the read-only and
 * function flags. The calling code fills and reads the public controls directly; the form itself
 * only keeps these controls consistent and checks the input. Four default-value editors are
 * stacked at the same spot. cbType_SelectedIndexChanged shows the one that fits the selected type,
 * or shows the expression editor when Function is checked. OK closes the dialog only when alias,
 * name and type are all filled. Window settings are restored in the constructor and saved again
 * when the form closes.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Design;
using System.Drawing.Design;

#endregion

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// Represents a dialog, which is used to edit a variable.
    /// </summary>
    public partial class StiVariableEditForm : Form
    {
        #region Fields
        private Button btOk;
        private Button btCancel;
        public TextBox tbVariableName;
        public ComboBox cbType;
        public TextBox tbVariableAlias;
        private System.ComponentModel.IContainer components;
        private ImageList ilButton;
        public CheckBox cbReadOnly;
        private Label lbName;
        private Label lbType;
        private Label lbAlias;
        private ErrorProvider errorProvider;
        private Stimulsoft.Controls.StiGroupLine glButtons;
        public TextBox tbDefaultValue;
        private Label lbDefaultValue;
        private StiReport report;
        public DateTimePicker dateTimePickerDefaultValue;
        private Button buttonImageOpen;
        private Button buttonRemoveImage;
        private Panel panelImage;
        public PictureBox pictureBox;
        public CheckBox checkBoxFunction;
        public StiButtonEdit buttonEditExpression;
        public CheckBox checkBoxNotAssigned;
        #endregion

        #region Properties
        /// <summary>
        /// The variable passed to the constructor is only stored here; nothing in this form writes
        /// to it (the binding variables offered leave it out).
        /// </summary>
        private StiVariable variable;
        #endregion

        #region Methods
        /// <summary>
        /// InitializeComponent must run first so the controls exist before Localize sets their
        /// captions. Global settings are loaded before this form's stored settings are applied to
        /// it.
        /// </summary>
        public StiVariableEditForm(StiReport report, StiVariable variable)
        {
            this.InitializeComponent();
            this.report = report;
            this.variable = variable;

            if (!DesignMode)Localize();

            StiSettings.Load();
            StiFormSettings.Load(this);

            if (!DesignMode)this.Icon = StiAppIcons.GetDesignerIcon();
        }

        /// <summary>
        /// Replaces the designer's English placeholder captions for the labels, check boxes and
        /// OK/Cancel with localized text.
        /// </summary>
        private void Localize()
        {
            this.lbName.Text = StiLocalization.Get("Report", "LabelName");
            this.lbAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.lbType.Text = StiLocalization.Get("Report", "LabelType");
            this.lbDefaultValue.Text = StiLocalization.Get("Report", "LabelDefaultValue");
            this.cbReadOnly.Text = StiLocalization.Get("PropertyMain", "ReadOnly");
            this.checkBoxFunction.Text = StiLocalization.Get("PropertyMain", "Function");
            this.checkBoxNotAssigned.Text = StiLocalization.Get("Report", "NotAssigned");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// The components container owns ilButton, because that ImageList was created with it, so
        /// the list is disposed here with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// dateTimePickerDefaultValue, tbDefaultValue, panelImage and buttonEditExpression all sit
        /// at (120, 80) and overlap. Only the one chosen by cbType_SelectedIndexChanged should be
        /// visible at a time. checkBoxNotAssigned sits just below, at (120, 104).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiVariableEditForm));
            this.btOk = new Button();
            this.btCancel = new Button();
            this.tbVariableName = new TextBox();
            this.lbName = new Label();
            this.cbType = new ComboBox();
            this.lbType = new Label();
            this.lbAlias = new Label();
            this.tbVariableAlias = new TextBox();
            this.ilButton = new ImageList(this.components);
            this.cbReadOnly = new CheckBox();
            this.errorProvider = new ErrorProvider();
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.tbDefaultValue = new TextBox();
            this.lbDefaultValue = new Label();
            this.dateTimePickerDefaultValue = new DateTimePicker();
            this.pictureBox = new PictureBox();
            this.buttonImageOpen = new Button();
            this.buttonRemoveImage = new Button();
            this.panelImage = new Panel();
            this.checkBoxFunction = new CheckBox();
            this.buttonEditExpression = new StiButtonEdit();
            this.checkBoxNotAssigned = new CheckBox();
            this.glButtons.SuspendLayout();
            this.panelImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btOk.Location = new Point(176, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.Click += new EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(256, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // tbVariableName
            // 
            this.tbVariableName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbVariableName.Location = new Point(120, 8);
            this.tbVariableName.Name = "tbVariableName";
            this.tbVariableName.Size = new Size(216, 20);
            this.tbVariableName.TabIndex = 0;
            this.tbVariableName.Text = "";
            this.tbVariableName.Leave += new EventHandler(this.tbVariableName_Leave);
            this.tbVariableName.Enter += new EventHandler(this.tbVariableName_Enter);
            // 
            // lbName
            // 
            this.lbName.Location = new Point(8, 8);
            this.lbName.Name = "lbName";
            this.lbName.Size = new Size(112, 20);
            this.lbName.TabIndex = 4;
            this.lbName.Text = "Name";
            this.lbName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbType
            // 
            this.cbType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbType.BackColor = SystemColors.Window;
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.Location = new Point(120, 56);
            this.cbType.MaxDropDownItems = 20;
            this.cbType.Name = "cbType";
            this.cbType.Size = new Size(216, 21);
            this.cbType.TabIndex = 2;
            this.cbType.SelectedIndexChanged += new EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // lbType
            // 
            this.lbType.Location = new Point(8, 56);
            this.lbType.Name = "lbType";
            this.lbType.Size = new Size(112, 20);
            this.lbType.TabIndex = 6;
            this.lbType.Text = "Type";
            this.lbType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbAlias
            // 
            this.lbAlias.Location = new Point(8, 32);
            this.lbAlias.Name = "lbAlias";
            this.lbAlias.Size = new Size(112, 20);
            this.lbAlias.TabIndex = 5;
            this.lbAlias.Text = "Alias";
            this.lbAlias.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbVariableAlias
            // 
            this.tbVariableAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbVariableAlias.Location = new Point(120, 32);
            this.tbVariableAlias.Name = "tbVariableAlias";
            this.tbVariableAlias.Size = new Size(216, 20);
            this.tbVariableAlias.TabIndex = 1;
            this.tbVariableAlias.Text = "";
            // 
            // ilButton
            // 
            this.ilButton.ColorDepth = ColorDepth.Depth24Bit;
            this.ilButton.ImageSize = new Size(16, 16);
            this.ilButton.ImageStream = (ImageListStreamer)resources.GetObject("ilButton.ImageStream");
            this.ilButton.TransparentColor = Color.Magenta;
            // 
            // cbReadOnly
            // 
            this.cbReadOnly.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cbReadOnly.BackColor = Color.Transparent;
            this.cbReadOnly.Location = new Point(120, 200);
            this.cbReadOnly.Name = "cbReadOnly";
            this.cbReadOnly.Size = new Size(216, 24);
            this.cbReadOnly.TabIndex = 7;
            this.cbReadOnly.Text = "ReadOnly";
            // 
            // errorProvider
            // 
            this.errorProvider.DataMember = null;
            this.errorProvider.Icon = (Icon)resources.GetObject("errorProvider.Icon");
            // 
            // glButtons
            // 
            this.glButtons.BackColor = SystemColors.Control;
            this.glButtons.Controls.AddRange(new Control[] {
                this.btOk,
                this.btCancel});
            this.glButtons.Dock = DockStyle.Bottom;
            this.glButtons.Location = new Point(0, 253);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new Size(346, 40);
            this.glButtons.TabIndex = 9;
            // 
            // tbDefaultValue
            // 
            this.tbDefaultValue.AcceptsReturn = true;
            this.tbDefaultValue.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbDefaultValue.Location = new Point(120, 80);
            this.tbDefaultValue.Multiline = true;
            this.tbDefaultValue.Name = "tbDefaultValue";
            this.tbDefaultValue.Size = new Size(216, 120);
            this.tbDefaultValue.TabIndex = 5;
            this.tbDefaultValue.Text = "";
            // 
            // lbDefaultValue
            // 
            this.lbDefaultValue.Location = new Point(8, 80);
            this.lbDefaultValue.Name = "lbDefaultValue";
            this.lbDefaultValue.Size = new Size(112, 20);
            this.lbDefaultValue.TabIndex = 11;
            this.lbDefaultValue.Text = "Default Value";
            this.lbDefaultValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dateTimePickerDefaultValue
            // 
            this.dateTimePickerDefaultValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dateTimePickerDefaultValue.Format = DateTimePickerFormat.Short;
            this.dateTimePickerDefaultValue.Location = new Point(120, 80);
            this.dateTimePickerDefaultValue.Name = "dateTimePickerDefaultValue";
            this.dateTimePickerDefaultValue.Size = new Size(216, 20);
            this.dateTimePickerDefaultValue.TabIndex = 3;
            // 
            // pictureBox
            // 
            this.pictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pictureBox.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(126, 120);
            this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabIndex = 12;
            this.pictureBox.TabStop = false;
            // 
            // buttonImageOpen
            // 
            this.buttonImageOpen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonImageOpen.Location = new Point(136, 0);
            this.buttonImageOpen.Name = "buttonImageOpen";
            this.buttonImageOpen.TabIndex = 0;
            this.buttonImageOpen.Text = "Open";
            this.buttonImageOpen.Click += new EventHandler(this.buttonImageOpen_Click);
            // 
            // buttonRemoveImage
            // 
            this.buttonRemoveImage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonRemoveImage.Location = new Point(136, 32);
            this.buttonRemoveImage.Name = "buttonRemoveImage";
            this.buttonRemoveImage.TabIndex = 1;
            this.buttonRemoveImage.Text = "Remove";
            this.buttonRemoveImage.Click += new EventHandler(this.buttonRemoveImage_Click);
            // 
            // panelImage
            // 
            this.panelImage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelImage.Controls.AddRange(new Control[] {
                this.pictureBox,
                this.buttonImageOpen,
                this.buttonRemoveImage});
            this.panelImage.Location = new Point(120, 80);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new Size(216, 120);
            this.panelImage.TabIndex = 4;
            // 
            // checkBoxFunction
            // 
            this.checkBoxFunction.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.checkBoxFunction.BackColor = Color.Transparent;
            this.checkBoxFunction.Location = new Point(120, 224);
            this.checkBoxFunction.Name = "checkBoxFunction";
            this.checkBoxFunction.Size = new Size(216, 24);
            this.checkBoxFunction.TabIndex = 8;
            this.checkBoxFunction.Text = "Function";
            this.checkBoxFunction.CheckedChanged += new EventHandler(this.checkBoxFunction_CheckedChanged);
            // 
            // buttonEditExpression
            // 
            this.buttonEditExpression.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonEditExpression.BackColor = SystemColors.Window;
            this.buttonEditExpression.ButtonIcon = (Icon)resources.GetObject("buttonEditExpression.ButtonIcon");
            this.buttonEditExpression.ButtonWidth = 20;
            this.buttonEditExpression.Flat = false;
            this.buttonEditExpression.ForeColor = SystemColors.ControlText;
            this.buttonEditExpression.Location = new Point(120, 80);
            this.buttonEditExpression.Name = "buttonEditExpression";
            this.buttonEditExpression.Size = new Size(216, 20);
            this.buttonEditExpression.TabIndex = 3;
            this.buttonEditExpression.Visible = false;
            this.buttonEditExpression.ButtonClick += new EventHandler(this.buttonEditExpression_ButtonClick);
            // 
            // checkBoxNotAssigned
            // 
            this.checkBoxNotAssigned.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.checkBoxNotAssigned.BackColor = Color.Transparent;
            this.checkBoxNotAssigned.Location = new Point(120, 104);
            this.checkBoxNotAssigned.Name = "checkBoxNotAssigned";
            this.checkBoxNotAssigned.Size = new Size(216, 24);
            this.checkBoxNotAssigned.TabIndex = 6;
            this.checkBoxNotAssigned.Text = "Not assigned";
            this.checkBoxNotAssigned.Visible = false;
            this.checkBoxNotAssigned.CheckedChanged += new EventHandler(this.checkBoxNotAssigned_CheckedChanged);
            // 
            // StiVariableEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(346, 293);
            this.Controls.AddRange(new Control[] {
                this.checkBoxNotAssigned,
                this.lbDefaultValue,
                this.glButtons,
                this.cbReadOnly,
                this.lbAlias,
                this.tbVariableAlias,
                this.lbType,
                this.cbType,
                this.lbName,
                this.tbVariableName,
                this.dateTimePickerDefaultValue,
                this.tbDefaultValue,
                this.panelImage,
                this.checkBoxFunction,
                this.buttonEditExpression});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(354, 304);
            this.Name = "StiVariableEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Edit variable";
            this.Load += new EventHandler(this.StiVariableEditForm_Load);
            this.Closed += new EventHandler(this.StiVariableEditForm_Closed);
            this.glButtons.ResumeLayout(false);
            this.panelImage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Name text captured when the name box gets focus; tbVariableName_Leave compares the alias
        /// against it.
        /// </summary>
        private string oldValue;
        private void tbVariableName_Enter(object sender, EventArgs e)
        {
            this.oldValue = this.tbVariableName.Text;
        }

        private void tbVariableName_Leave(object sender, EventArgs e)
        {
            // The alias follows the name only if it still matched the name from before this edit.
            // Example: name "Var1" and alias "Var1", then the user types "Total", so the alias
            // becomes "Total". If the alias were "My alias", it would be left unchanged. When both
            // boxes start empty, they match, so the alias is filled in.
            if (this.oldValue == this.tbVariableAlias.Text) this.tbVariableAlias.Text = this.tbVariableName.Text;
        }


        /// <summary>
        /// Also runs from checkBoxFunction_CheckedChanged, so toggling Function swaps the editor
        /// without any change of type.
        /// </summary>
        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // stiType is null if no item is selected or the selected item is not an StiType; the
            // value editors are then left as they are.
            StiType stiType = this.cbType.SelectedItem as StiType;
            // With Function checked, stiType may be null because that branch never reads it.
            if (stiType == null && !this.checkBoxFunction.Checked) return;
            if (!this.checkBoxFunction.Checked)
            {
                bool dateTime = stiType.Type == typeof(System.DateTime);
                bool dateTimeSpan = stiType.Type == typeof(System.TimeSpan);
                // Nullable DateTime and TimeSpan use the same pickers as the plain types. Only the
                // nullable forms also show checkBoxNotAssigned.
                if (stiType.Type == typeof(System.Nullable<System.DateTime>)) dateTime = true;
                if (stiType.Type == typeof(System.Nullable<System.TimeSpan>)) dateTimeSpan = true;                
                if (dateTime)
                {
                    this.dateTimePickerDefaultValue.Visible = true;
                    this.dateTimePickerDefaultValue.Format = DateTimePickerFormat.Short;
                    this.tbDefaultValue.Visible = false;
                    this.panelImage.Visible = false;
                    this.buttonEditExpression.Visible = false;
                    this.checkBoxNotAssigned.Visible = false;
                    // Example: Nullable<DateTime> gives a short-date picker plus Not assigned,
                    // while plain DateTime gives the picker alone.
                    this.checkBoxNotAssigned.Visible = stiType.Type == typeof(System.Nullable<System.DateTime>);
                }
                else if (dateTimeSpan)
                {
                    this.dateTimePickerDefaultValue.Visible = true;
                    this.dateTimePickerDefaultValue.Format = DateTimePickerFormat.Time;
                    this.tbDefaultValue.Visible = false;
                    this.panelImage.Visible = false;
                    this.buttonEditExpression.Visible = false;
                    this.checkBoxNotAssigned.Visible = false;
                    this.checkBoxNotAssigned.Visible = stiType.Type == typeof(System.Nullable<System.TimeSpan>);
                }
                else if (stiType.Type == typeof(System.Drawing.Image))
                {
                    this.dateTimePickerDefaultValue.Visible = false;
                    this.tbDefaultValue.Visible = false;
                    this.panelImage.Visible = true;
                    this.buttonEditExpression.Visible = false;
                    this.checkBoxNotAssigned.Visible = false;
                }
                else
                {
                    this.dateTimePickerDefaultValue.Visible = false;
                    this.tbDefaultValue.Visible = true;
                    this.panelImage.Visible = false;
                    this.buttonEditExpression.Visible = false;
                    this.checkBoxNotAssigned.Visible = false;
                }
                // Reads the visibility just set above. The picker is disabled only for a nullable
                // type whose Not assigned box is checked, so a checked box left over from a
                // previous type has no effect.
                this.dateTimePickerDefaultValue.Enabled = !(this.checkBoxNotAssigned.Visible && this.checkBoxNotAssigned.Checked);
            }
            else
            {
                // A function variable is edited as an expression text whatever the selected type.
                this.dateTimePickerDefaultValue.Visible = false;
                this.tbDefaultValue.Visible = false;
                this.panelImage.Visible = false;
                this.buttonEditExpression.Visible = true;
                this.checkBoxNotAssigned.Visible = false;
            }
        }

        private void buttonRemoveImage_Click(object sender, EventArgs e)
        {
            this.pictureBox.Image = null;
        }

        private void buttonImageOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The first filter entry lists the image extensions; the second allows any file.
                dialog.Filter = "Image Files(*.TIFF;*.PNG;*.BMP;*.JPG;*.GIF)|*.TIFF;*.PNG;*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The loaded image stays in pictureBox, where the caller can read it. A file
                    // that isn't a supported image makes Image.FromFile throw out of this handler.
                    this.pictureBox.Image = Image.FromFile(dialog.FileName);
                }
            }
        }
        #endregion

        #region Handlers::Event
        /// <summary>
        /// Uses the same order as the constructor: global settings are reloaded, then this form's
        /// state is stored and persisted.
        /// </summary>
        private void StiVariableEditForm_Closed(object sender, System.EventArgs e)
        {
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Save();
        }

        private void checkBoxFunction_CheckedChanged(object sender, EventArgs e)
        {
            cbType_SelectedIndexChanged(sender, e);
        }

        private void buttonEditExpression_ButtonClick(object sender, EventArgs e)
        {
            string text = this.buttonEditExpression.Text;
            // The code editor works on a copy of the text, which is written back only on OK, so
            // Cancel leaves the expression as it was.
            DialogResult result = Stimulsoft.Report.Design.Editors.StiTextEditor.EditText(this.report, ref text, StiCodeEditorMode.EditorCode);
            if (result == DialogResult.OK)
            {
                this.buttonEditExpression.Text = text;
            }
        }

        private void checkBoxNotAssigned_CheckedChanged(object sender, EventArgs e)
        {
            // While the box is hidden, its Checked state does not touch the picker.
            if (this.checkBoxNotAssigned.Visible)
            {
                this.dateTimePickerDefaultValue.Enabled = !this.checkBoxNotAssigned.Checked;
            }
        }

        private void StiVariableEditForm_Load(object sender, EventArgs e)
        {
            // checkBoxNotAssigned is public, so its state can be set before the form is shown.
            // This applies that state to the picker once the form loads.
            if (this.checkBoxNotAssigned.Visible && this.checkBoxNotAssigned.Checked)
            {
                this.dateTimePickerDefaultValue.Enabled = false;
            }
        }

        /// <summary>
        /// The checks run in the order alias, name, type. Each failing field gets an error mark and
        /// takes focus, so focus ends on the last failing field. Example: with alias and name both
        /// empty, both are marked and the name box has focus. Fields that pass have their old marks
        /// cleared.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            bool correct = true;                    

            if (this.tbVariableAlias.Text.Length == 0)
            {
                this.errorProvider.SetError(this.tbVariableAlias,
                    string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias")));
                correct = false;
                this.tbVariableAlias.Focus();
            }
            else
            {
                this.errorProvider.SetError(this.tbVariableAlias, "");
            }

            if (this.tbVariableName.Text.Length == 0)
            {
                this.errorProvider.SetError(this.tbVariableName,
                    string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name")));
                correct = false;
                this.tbVariableName.Focus();
            }
            else
            {
                this.errorProvider.SetError(this.tbVariableName, "");
            }

            // With the DropDownList style, Text is empty only when no item is selected.
            if (this.cbType.Text.Length == 0)
            {
                this.errorProvider.SetError(this.cbType,
                    string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type")));
                correct = false;
                this.cbType.Focus();
            }
            else
            {
                this.errorProvider.SetError(this.cbType, "");
            }

            if (correct)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// This button is also the form's CancelButton with DialogResult set to Cancel, so the
        /// Escape key ends up here too.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion
    }
}

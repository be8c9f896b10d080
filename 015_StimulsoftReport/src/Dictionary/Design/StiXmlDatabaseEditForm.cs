/*
 * A modal WinForms dialog for editing an XML data source's name, alias, schema path and data path.
 * The caller fills the properties, shows the dialog, and reads them back when it returns OK. The
 * OK handler accepts only a non-blank name; each path box's button opens a file picker. The alias
 * follows the name while the two match. DataXmlType and RelationDirection have no controls and
 * only hold the values they are given.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace Stimulsoft.Report.Dictionary.Design
{
    public class StiXmlDatabaseEditForm : Form
    {
        private Button btCancel;
        private Button btOk;
        public TextBox tbName;
        private Button stiButton1;
        private Button stiButton2;
        private ErrorProvider errorProvider;
        private Label lbPathSchema;
        private Label lbPathData;
        public Stimulsoft.Controls.StiButtonEdit bePathSchema;
        public Stimulsoft.Controls.StiButtonEdit bePathData;
        private Stimulsoft.Controls.StiGroupLine glButtons;
        private Label labelName;
        private Label labelAlias;
        public TextBox tbAlias;

        private Container components = null;

        /// <summary>
        /// Name text captured when the name box gains focus, so that tbName_Leave can tell whether
        /// the alias still matched it.
        /// </summary>
        private string oldValue = null;

        #region Methods.Localize
        /// <summary>
        /// Replaces the captions set in InitializeComponent with localized strings; the form's own
        /// title is left unchanged.
        /// </summary>
        public void Localize()
        {
            this.labelName.Text = Base.Localization.StiLocalization.Get("Report", "LabelName");
            this.labelAlias.Text = Base.Localization.StiLocalization.Get("Report", "LabelAlias");
            this.lbPathSchema.Text = Base.Localization.StiLocalization.Get("FormDatabaseEdit", "PathSchema");
            this.lbPathData.Text = Base.Localization.StiLocalization.Get("FormDatabaseEdit", "PathData");
            this.btOk.Text = Base.Localization.StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = Base.Localization.StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region Methods.Ctor
        public StiXmlDatabaseEditForm()
        {
            this.InitializeComponent();
            // Localization is skipped when DesignMode is true; otherwise the captions are replaced
            // right after the controls exist.
            if (!this.DesignMode)
            {
                this.Localize();
            }
        }

        /// <summary>
        /// The form of a connection of the report (the data editors pass the report and, when it edits one, the name
        /// the connection had).
        /// </summary>
        public StiXmlDatabaseEditForm(StiReport report, string originalName) : this()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// The settings that the data editors read and write: name, alias and paths through the form's boxes; the kind
        /// of XML and the direction of relations, which the form has no boxes for, are kept as given.
        /// </summary>
        public string DataName
        {
            get => this.tbName.Text;
            set => this.tbName.Text = value;
        }

        public string DataAlias
        {
            get => this.tbAlias.Text;
            set => this.tbAlias.Text = value;
        }

        public string FilePathSchema
        {
            get => this.bePathSchema.Text;
            set => this.bePathSchema.Text = value;
        }

        public string FilePathData
        {
            get => this.bePathData.Text;
            set => this.bePathData.Text = value;
        }

        public StiXmlType DataXmlType { get; set; }

        public Stimulsoft.Base.StiRelationDirection RelationDirection { get; set; }
        #endregion

        #region Methods.Override
        /// <summary>
        /// components is never assigned in the code shown, so the null check leaves only the base
        /// disposal to run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Methods.InitializeComponent
        /// <summary>
        /// btOk has no DialogResult, so the form closes with OK only through btOk_Click. btCancel's
        /// Cancel result, together with CancelButton, closes the form on Esc, and AcceptButton
        /// sends Enter through the same validation.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiXmlDatabaseEditForm));
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.labelName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.stiButton1 = new System.Windows.Forms.Button();
            this.stiButton2 = new System.Windows.Forms.Button();
            this.lbPathSchema = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.lbPathData = new System.Windows.Forms.Label();
            this.bePathSchema = new Stimulsoft.Controls.StiButtonEdit();
            this.bePathData = new Stimulsoft.Controls.StiButtonEdit();
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.labelAlias = new System.Windows.Forms.Label();
            this.tbAlias = new System.Windows.Forms.TextBox();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(320, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(240, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(8, 8);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(144, 20);
            this.labelName.TabIndex = 5;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(152, 8);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(136, 20);
            this.tbName.TabIndex = 0;
            this.tbName.Text = "";
            this.tbName.Leave += new System.EventHandler(this.tbName_Leave);
            this.tbName.Enter += new System.EventHandler(this.tbName_Enter);
            // 
            // stiButton1
            // 
            this.stiButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.stiButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.stiButton1.Location = new System.Drawing.Point(324, 185);
            this.stiButton1.Name = "stiButton1";
            this.stiButton1.TabIndex = 13;
            this.stiButton1.Text = "Cancel";
            // 
            // stiButton2
            // 
            this.stiButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.stiButton2.Location = new System.Drawing.Point(244, 185);
            this.stiButton2.Name = "stiButton2";
            this.stiButton2.TabIndex = 12;
            this.stiButton2.Text = "Ok";
            // 
            // lbPathSchema
            // 
            this.lbPathSchema.Location = new System.Drawing.Point(8, 56);
            this.lbPathSchema.Name = "lbPathSchema";
            this.lbPathSchema.Size = new System.Drawing.Size(144, 20);
            this.lbPathSchema.TabIndex = 7;
            this.lbPathSchema.Text = "PathSchema";
            this.lbPathSchema.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            this.errorProvider.DataMember = null;
            // 
            // lbPathData
            // 
            this.lbPathData.Location = new System.Drawing.Point(8, 80);
            this.lbPathData.Name = "lbPathData";
            this.lbPathData.Size = new System.Drawing.Size(144, 20);
            this.lbPathData.TabIndex = 8;
            this.lbPathData.Text = "PathData";
            this.lbPathData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bePathSchema
            // 
            this.bePathSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bePathSchema.BackColor = System.Drawing.SystemColors.Window;
            this.bePathSchema.ButtonIcon = Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Dictionary.Design.StiXmlDatabaseEditForm.bePathSchema.ButtonIcon");
            this.bePathSchema.Flat = false;
            this.bePathSchema.Location = new System.Drawing.Point(152, 56);
            this.bePathSchema.Name = "bePathSchema";
            this.bePathSchema.Size = new System.Drawing.Size(240, 20);
            this.bePathSchema.TabIndex = 2;
            this.bePathSchema.ButtonClick += new System.EventHandler(this.bePathSchema_ButtonClick);
            // 
            // bePathData
            // 
            this.bePathData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bePathData.BackColor = System.Drawing.SystemColors.Window;
            this.bePathData.ButtonIcon = Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Dictionary.Design.StiXmlDatabaseEditForm.bePathData.ButtonIcon");
            this.bePathData.Flat = false;
            this.bePathData.Location = new System.Drawing.Point(152, 80);
            this.bePathData.Name = "bePathData";
            this.bePathData.Size = new System.Drawing.Size(240, 20);
            this.bePathData.TabIndex = 3;
            this.bePathData.ButtonClick += new System.EventHandler(this.bePathData_ButtonClick);
            // 
            // glButtons
            // 
            this.glButtons.BackColor = System.Drawing.SystemColors.Control;
            this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.btOk,
                                                                                    this.btCancel});
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 112);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(402, 40);
            this.glButtons.TabIndex = 4;
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new System.Drawing.Point(8, 32);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(144, 20);
            this.labelAlias.TabIndex = 6;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAlias.Location = new System.Drawing.Point(152, 32);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(136, 20);
            this.tbAlias.TabIndex = 1;
            this.tbAlias.Text = "";
            // 
            // StiXmlDatabaseEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(402, 152);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.labelAlias,
                                                                          this.tbAlias,
                                                                          this.glButtons,
                                                                          this.bePathData,
                                                                          this.bePathSchema,
                                                                          this.lbPathData,
                                                                          this.lbPathSchema,
                                                                          this.labelName,
                                                                          this.tbName,
                                                                          this.stiButton1,
                                                                          this.stiButton2});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiXmlDatabaseEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiXmlDatabaseEditForm";
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Handlers.Event
        #region Handlers.Event.Click
        /// <summary>
        /// Only the name is checked: "  " trims to length 0, so the error icon is shown, focus
        /// returns to the box and the form stays open. The alias and both paths are accepted as
        /// typed.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            bool error = false;

            #region Validate name
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, string.Format(Base.Localization.StiLocalization.Get("Errors", "FieldRequire"), 
                    Base.StiHint.CreateHint(Base.Localization.StiLocalization.Get("Report", "LabelName"))));
                this.tbName.Focus();
                error = true;
            }
            else
            {
                // An empty string clears the icon left by an earlier failed attempt.
                this.errorProvider.SetError(this.tbName, "");
            }
            #endregion

            #region Close form
            if (!error)
            {
                // Setting DialogResult before Close makes ShowDialog return OK to the caller.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            #endregion
        }
        #endregion

        #region Handlers.Event.ButtonClick
        /// <summary>
        /// The filter lists XSD first and XML second, so either file type can serve as the schema;
        /// cancelling the picker leaves the box as it was.
        /// </summary>
        private void bePathSchema_ButtonClick(object sender, EventArgs e)
        {
            #region Open file dialog
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.DefaultExt = "xsd";
                ofd.Filter = "XSD Schema|*.xsd|XML files|*.xml";
                if (ofd.ShowDialog() == DialogResult.OK) this.bePathSchema.Text = ofd.FileName;
            }
            #endregion
        }

        /// <summary>
        /// Offers only XML files; a chosen path replaces the box text.
        /// </summary>
        private void bePathData_ButtonClick(object sender, EventArgs e)
        {
            #region Open file dialog
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.DefaultExt = "xml";
                ofd.Filter = "XML files|*.xml";
                if (ofd.ShowDialog() == DialogResult.OK) this.bePathData.Text = ofd.FileName;
            }
            #endregion
        }
        #endregion

        #region Handlers.Event.Enter
        private void tbName_Enter(object sender, EventArgs e)
        {
            this.oldValue = this.tbName.Text;
        }
        #endregion

        #region Handlers.Event.Leave
        /// <summary>
        /// The alias follows the name only while it still equals the name from before the edit.
        /// With name and alias both "Orders", renaming to "Sales" also sets the alias to "Sales";
        /// an alias of "Ord" stays as it is. Two empty boxes also match, so a new name fills an
        /// empty alias.
        /// </summary>
        private void tbName_Leave(object sender, EventArgs e)
        {
            if (this.oldValue == this.tbAlias.Text) this.tbAlias.Text = this.tbName.Text;
        }
        #endregion

        #endregion
    }
}

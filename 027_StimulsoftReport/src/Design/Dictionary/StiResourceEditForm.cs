using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// The form of a resource of the dictionary: its name, alias and content, loaded from a file (whose extension gives
    /// the kind of the resource) or dropped on the form, and whether the viewer offers it. OK needs a name that no other
    /// resource of the report has and a content.
    /// </summary>
    public class StiResourceEditForm : StiForm
    {
        #region Fields
        private readonly StiReport report;
        // With it the file dialog offers only the files of the kind of resource given.
        private readonly bool isFixedType;
        private string baseName;
        private IContainer components;
        public StiTextBox textBoxName;
        public StiTextBox textBoxAlias;
        public Stimulsoft.Controls.StiCheckBox checkBoxAvailableInTheViewer;
        private StiLabel labelName;
        private StiLabel labelAlias;
        private StiLabel labelContent;
        private StiButton buttonOpen;
        private StiButton buttonRemove;
        private StiButton buttonSave;
        private ErrorProvider errorProvider;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiButtonPanel panelButtons;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the kind of the resource.
        /// </summary>
        public StiResourceType ResourceType { get; private set; }

        /// <summary>
        /// Gets the content of the resource (null when none is loaded).
        /// </summary>
        public byte[] Content { get; private set; }
        #endregion

        #region Methods
        private void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.buttonOpen.Text = StiLocalization.Get("Buttons", "Open");
            this.buttonRemove.Text = StiLocalization.Get("Buttons", "Remove");
            this.buttonSave.Text = StiLocalization.Get("Buttons", "Save");
            this.checkBoxAvailableInTheViewer.Text = StiLocalization.Get("PropertyMain", "AvailableInTheViewer");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// Sets the name and the alias that a new resource proposes; they follow the file loaded until the user edits them.
        /// </summary>
        public void SetBaseName(string name)
        {
            this.textBoxName.Text = this.textBoxAlias.Text = this.baseName = name;
        }

        /// <summary>
        /// Loads the content of the file; its extension gives the kind of the resource. A file of no kind of resource
        /// (or of another kind than a fixed one) is refused.
        /// </summary>
        internal bool LoadFile(string path)
        {
            var type = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(path));
            if (type == null || this.isFixedType && !IsSameKind(type.Value, this.ResourceType))
                return false;

            // A file that cannot be read (locked, gone) is told and refused.
            byte[] content;
            try
            {
                content = File.ReadAllBytes(path);
            }
            catch (Exception exception)
            {
                StiExceptionProvider.Show(exception);
                return false;
            }

            SetContent(type.Value, content);

            if (this.baseName == this.textBoxName.Text && this.baseName == this.textBoxAlias.Text)
                SetBaseName(StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(path)));

            return true;
        }

        private static bool IsSameKind(StiResourceType type, StiResourceType fixedType)
        {
            return type == fixedType || IsFont(type) && IsFont(fixedType);
        }

        private static bool IsFont(StiResourceType type)
        {
            return type.ToString().StartsWith("Font");
        }

        private void SetContent(StiResourceType type, byte[] content)
        {
            this.ResourceType = type;
            this.Content = content;
            RefreshInfo();
        }

        private void RefreshInfo()
        {
            var isContent = this.Content != null;
            this.buttonRemove.Enabled = isContent;
            this.buttonSave.Enabled = isContent;
            this.labelContent.Text = isContent ? $"{this.ResourceType}, {StiHumanReadableHelper.GetSize(this.Content.Length)}" : string.Empty;
            this.checkBoxAvailableInTheViewer.Enabled = isContent && (
                this.ResourceType == StiResourceType.Rtf || this.ResourceType == StiResourceType.Pdf ||
                this.ResourceType == StiResourceType.Txt || this.ResourceType == StiResourceType.Image ||
                this.ResourceType == StiResourceType.Report || this.ResourceType == StiResourceType.ReportSnapshot ||
                StiResourceTypeHelper.IsPossibleToConvertToDataSource(this.ResourceType));
        }

        private string GetOpenFilter()
        {
            if (this.isFixedType)
            {
                var exts = StiFileDialogHelper.GetAllResourceExtensions()
                    .Where(e => StiResourceTypeHelper.GetTypeFromExtension(e) is StiResourceType t && IsSameKind(t, this.ResourceType))
                    .Select(e => "*" + e).ToList();
                if (exts.Count > 0)
                    return $"{this.ResourceType} ({string.Join(";", exts)})|{string.Join(";", exts)}";
            }

            var all = string.Join(";", StiFileDialogHelper.GetAllResourceExtensions().Select(e => "*" + e));
            return $"{StiLocalization.Get("FileFilters", "AllFiles", false) ?? "AllFiles"} ({all})|{all}";
        }

        /// <summary>
        /// Saves the content of a resource to the file the user chooses; a kind of resource that has no file is not saved.
        /// </summary>
        public static void SaveResource(StiResourceType resourceType, byte[] buffer, string name)
        {
            if (buffer == null)
                return;

            var filter = StiResourceTypeHelper.GetFilter(resourceType);
            if (filter == null)
                return;

            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.FileName = name;
                saveFileDialog.Filter = filter;
                saveFileDialog.RestoreDirectory = true;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        File.WriteAllBytes(saveFileDialog.FileName, buffer);
                    }
                    catch (Exception e)
                    {
                        StiExceptionProvider.Show(e);
                    }
                }
            }
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = GetOpenFilter();
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    LoadFile(openFileDialog.FileName);
            }
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            this.Content = null;
            RefreshInfo();
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            SaveResource(this.ResourceType, this.Content, this.textBoxName.Text);
        }

        private void Form_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetData(DataFormats.FileDrop) is string[] files && files.Length > 0 ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Form_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(DataFormats.FileDrop) is string[] files && files.Length > 0)
                LoadFile(files[0]);
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            var name = this.textBoxName.Text.Trim();
            if (name.Length == 0)
            {
                this.errorProvider.SetError(this.textBoxName, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name")));
                this.textBoxName.Focus();
                return;
            }

            if (this.report.Dictionary.Resources.Contains(name))
            {
                this.errorProvider.SetError(this.textBoxName, string.Format(StiLocalization.Get("Errors", "NameExists"), name));
                this.textBoxName.Focus();
                return;
            }

            if (this.Content == null)
            {
                this.errorProvider.SetError(this.buttonOpen, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Content")));
                return;
            }
            this.errorProvider.Clear();

            if (this.textBoxAlias.Text.Trim().Length == 0)
                this.textBoxAlias.Text = name;

            this.DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            StiFormSettings.Save(this);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.textBoxName = new StiTextBox();
            this.textBoxAlias = new StiTextBox();
            this.checkBoxAvailableInTheViewer = new Stimulsoft.Controls.StiCheckBox();
            this.labelName = new StiLabel();
            this.labelAlias = new StiLabel();
            this.labelContent = new StiLabel();
            this.buttonOpen = new StiButton();
            this.buttonRemove = new StiButton();
            this.buttonSave = new StiButton();
            this.errorProvider = new ErrorProvider(this.components);
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.panelButtons = new StiButtonPanel();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            // labelName, textBoxName
            this.labelName.Location = new Point(12, 14);
            this.labelName.Size = new Size(110, 20);
            this.labelName.Text = "Name";
            this.textBoxName.Location = new Point(128, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(262, 24);
            this.textBoxName.TabIndex = 0;

            // labelAlias, textBoxAlias
            this.labelAlias.Location = new Point(12, 46);
            this.labelAlias.Size = new Size(110, 20);
            this.labelAlias.Text = "Alias";
            this.textBoxAlias.Location = new Point(128, 44);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new Size(262, 24);
            this.textBoxAlias.TabIndex = 1;

            // buttonOpen, buttonRemove, buttonSave, labelContent
            this.buttonOpen.Location = new Point(128, 78);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new Size(84, 26);
            this.buttonOpen.TabIndex = 2;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.Click += new EventHandler(this.ButtonOpen_Click);
            this.buttonRemove.Location = new Point(217, 78);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(84, 26);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new EventHandler(this.ButtonRemove_Click);
            this.buttonSave.Location = new Point(306, 78);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(84, 26);
            this.buttonSave.TabIndex = 4;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new EventHandler(this.ButtonSave_Click);
            this.labelContent.Location = new Point(128, 110);
            this.labelContent.Size = new Size(262, 20);

            // checkBoxAvailableInTheViewer
            this.checkBoxAvailableInTheViewer.Location = new Point(128, 136);
            this.checkBoxAvailableInTheViewer.Name = "checkBoxAvailableInTheViewer";
            this.checkBoxAvailableInTheViewer.Size = new Size(262, 20);
            this.checkBoxAvailableInTheViewer.TabIndex = 5;
            this.checkBoxAvailableInTheViewer.Text = "Available in the viewer";

            // buttonOk
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += new EventHandler(this.ButtonOk_Click);

            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";

            // panelButtons
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(414, 50);
            this.panelButtons.TabIndex = 6;

            // errorProvider
            this.errorProvider.ContainerControl = this;

            // StiResourceEditForm
            this.AcceptButton = this.buttonOk;
            this.AllowDrop = true;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(414, 216);
            this.Controls.Add(this.checkBoxAvailableInTheViewer);
            this.Controls.Add(this.labelContent);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.textBoxAlias);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.panelButtons);
            this.DragEnter += new DragEventHandler(this.Form_DragEnter);
            this.DragDrop += new DragEventHandler(this.Form_DragDrop);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiResourceEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <param name="isEditMode">True for a resource of the report that is edited (Save writes its content to a file).</param>
        /// <param name="isFixedType">True when only files of the kind of resource given are taken.</param>
        public StiResourceEditForm(StiReport report, bool isEditMode, StiResourceType resourceType, byte[] content = null, bool isFixedType = false)
        {
            this.report = report;
            this.isFixedType = isFixedType;

            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();

            if (this.DesignMode)
                return;

            this.ShowIcon = false;
            this.buttonSave.Visible = isEditMode;
            this.Localize();
            SetContent(resourceType, content);
            StiFormSettings.Load(this, false, false);
        }
    }
}

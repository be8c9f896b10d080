/*
 * Edits the name and alias of a cross-tab data source and binds it to one cross-tab component on
 * the report being designed. The constructor fills the text boxes and builds a tree of every
 * cross-tab among the designer's components. The crossTabs map is filled while the tree is built
 * and read again when the dialog saves, turning the selected node's text back into a component.
 * When OK is pressed, name and alias must be non-blank before SaveParam writes them and the chosen
 * cross-tab back into the data source. Entering and leaving the name box keeps the alias in step
 * with the name.
 */
using System.Linq;
using Stimulsoft.Controls;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiCrossTabDataSourceEditForm : StiForm
    {
        #region Fields
        private global::System.ComponentModel.IContainer components;
        /// <summary>
        /// Name text captured when tbName gains focus; on leave it is compared with the alias to
        /// decide whether the alias follows the name.
        /// </summary>
        private string oldValue;
        
        private StiCrossTabDataSource dataSource;
        private StiDictionary dictionary;
        private StiDataAdapterService adapter;
        private StiReport report;
        
        /// <summary>
        /// Maps each cross-tab's Name to the component; stays unset when the report has no
        /// cross-tabs.
        /// </summary>
        private global::System.Collections.Hashtable crossTabs;

        private global::System.Windows.Forms.ErrorProvider errorProvider;
        private global::Stimulsoft.Controls.StiTextBox tbName;
        private global::Stimulsoft.Controls.StiTextBox tbAlias;
        private global::Stimulsoft.Controls.StiLabel lbName;
        private global::Stimulsoft.Controls.StiLabel lbAlias;
        private global::Stimulsoft.Controls.StiButton btCancel;
        private global::Stimulsoft.Controls.StiButton btOk;
        private global::Stimulsoft.Controls.StiTreeViewUX tvCrossTabSource;
        private global::Stimulsoft.Controls.StiButtonPanel stiGroupLine1;
        private global::Stimulsoft.Controls.StiPanelBox groupDataSource;
        private global::System.Windows.Forms.PictureBox imageCrossTabIsNotFound;
        private Stimulsoft.Controls.StiLabel labelCrossTabIsNotFound;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        #endregion

        #region Methods

        /// <summary>
        /// Delegates with newForm false, so the data source's current NameInSource is preselected
        /// in the tree.
        /// </summary>
        public StiCrossTabDataSourceEditForm(StiCrossTabAdapterService adapter, StiDictionary dictionary, StiCrossTabDataSource dataSource)
            : this(adapter, dictionary, dataSource, false)
        {
        }

        private StiNodesMemory NodesMemory = new StiNodesMemory();

        /// <summary>
        /// InitializeComponent must run first because every control is created there; in design
        /// mode the dictionary is never touched. Form settings are loaded before
        /// CalculateEmptyLocation so the placeholder is centred in the restored size.
        /// </summary>
        public StiCrossTabDataSourceEditForm(StiCrossTabAdapterService adapter, StiDictionary dictionary, StiCrossTabDataSource dataSource, bool newForm)
        {
            this.InitializeNetCoreFont();
            this.DoubleBuffered = true;
            this.InitializeComponent();
            if (this.DesignMode) return;

            this.ShowIcon = false;
            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;
            this.report = dictionary.Report;
            this.dictionary = dictionary;
            this.adapter = adapter;
            this.dataSource = dataSource;

            this.tbName.Text = dataSource.Name;
            this.tbAlias.Text = dataSource.Alias;

            this.Localize();
            this.DoScaling();

            StiSettings.Load();
            StiFormSettings.Load(this, false, false);

            this.BuildDataSources(newForm);

            this.tbName.Focus();
            CalculateEmptyLocation();
        }

        private void Localize()
        {
            this.lbName.Text = Base.Localization.Loc.GetCleaned("Report", "LabelName");
            this.lbAlias.Text = Base.Localization.Loc.GetCleaned("Report", "LabelAlias");
            this.labelCrossTabIsNotFound.Text = string.Format(Base.Localization.Loc.Get("Notices", "IsNotFound"), Base.Localization.Loc.Get("Components", "StiCrossTab"));
            this.btOk.Text = Base.Localization.StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = Base.Localization.StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// Puts the image just above the panel's vertical middle and the label just below it, both
        /// centred horizontally; for the 440x170 panel and 60x60 image, image Top = 85 - 60 = 25
        /// and Left = (440 - 60) / 2 = 190.
        /// </summary>
        private void CalculateEmptyLocation()
        {
            this.imageCrossTabIsNotFound.Top = this.groupDataSource.Height / 2 - this.imageCrossTabIsNotFound.Height;
            this.imageCrossTabIsNotFound.Left = (this.groupDataSource.Width - this.imageCrossTabIsNotFound.Width) / 2;

            this.labelCrossTabIsNotFound.Top = this.groupDataSource.Height / 2 + Base.StiScaleUI.I8;
            this.labelCrossTabIsNotFound.Left = (this.groupDataSource.Width - this.labelCrossTabIsNotFound.Width) / 2;
        }

        private void DoScaling()
        {
            // A greyed large cross-tab icon shown when the report has no cross-tabs.
            this.imageCrossTabIsNotFound.Image = Base.Drawing.StiImageUtils.ConvertToDisabled(Report.Images.StiReportImages.Components.CrossTab(Base.StiImageSize.Large, true) as System.Drawing.Bitmap);

            this.errorProvider.Icon = Stimulsoft.Controls.StiErrorProviderHelper.GetIcon(Stimulsoft.Controls.StiControlImages.SystemParts.Warning());
        }

        private void BuildDataSources(bool newForm)
        {
            // Where is deferred, so the filter runs once for Any and again for the foreach, over
            // the same list snapshot.
            var crossTabList = this.dictionary.Report.Designer.ComponentsOnReport.ToList().Where(c => c is StiCrossTab);

            // With no cross-tabs the tree stays hidden and empty, so its SelectedNode is null and
            // SaveParam never reads the unset map.
            if (!crossTabList.Any())
            {
                this.imageCrossTabIsNotFound.Visible = true;
                this.labelCrossTabIsNotFound.Visible = true;
                this.tvCrossTabSource.Visible = false;
                return;
            }

            this.imageCrossTabIsNotFound.Visible = false;
            this.labelCrossTabIsNotFound.Visible = false;
            this.tvCrossTabSource.Visible = true;

            var imageList = new global::System.Windows.Forms.ImageList();
            imageList.ImageSize = new global::System.Drawing.Size(Base.StiScaleUI.I16, Base.StiScaleUI.I16);
            imageList.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth32Bit;
            imageList.Images.Add("Category", Report.Images.StiReportImages.Dictionary.Category());
            imageList.Images.Add("CrossTab", Report.Images.StiReportImages.Components.CrossTab());
            this.tvCrossTabSource.ImageList = imageList;

            string categoryName = "Category";
            string iconName = "CrossTab";

            this.crossTabs = new System.Collections.Hashtable();

            var nodeFirst = new global::System.Windows.Forms.TreeNode("Cross-Tabs");
            nodeFirst.ImageKey = nodeFirst.SelectedImageKey = categoryName;

            global::System.Windows.Forms.TreeNode nodeSelect = null;

            foreach (StiCrossTab crossTab in crossTabList)
            {
                var node = new global::System.Windows.Forms.TreeNode(crossTab.Name);
                node.ImageKey = node.SelectedImageKey = iconName;
                nodeFirst.Nodes.Add(node);
                // Names are the map keys; Hashtable.Add throws ArgumentException if two cross-tabs
                // share a name.
                this.crossTabs.Add(crossTab.Name, crossTab);

                // A new data source gets no preselection; an edited one reselects the cross-tab it
                // was bound to.
                if (!newForm && (crossTab.Name == this.dataSource.NameInSource))
                {
                    nodeSelect = node;
                }
            }

            this.tvCrossTabSource.Nodes.Add(nodeFirst);
            this.tvCrossTabSource.ExpandAll();
            // Null when nothing matched, leaving the tree with no selection.
            this.tvCrossTabSource.SelectedNode = nodeSelect;
        }

        /// <summary>
        /// When passed null, creates a fresh object of the same runtime type as the edited data
        /// source; OK passes the edited one, so it is changed in place.
        /// </summary>
        private void SaveParam(ref StiCrossTabDataSource dataSourceWithParam)
        {
            if (dataSourceWithParam == null) dataSourceWithParam = Base.StiActivator.CreateObject(this.dataSource.GetType()) as StiCrossTabDataSource;
            dataSourceWithParam.Name = this.tbName.Text;
            dataSourceWithParam.Alias = this.tbAlias.Text;

            // Only nodes whose text is a map key count, so a selected category node clears the
            // binding instead.
            if ((this.tvCrossTabSource.SelectedNode != null) && (this.crossTabs.ContainsKey(this.tvCrossTabSource.SelectedNode.Text)))
            {
                dataSourceWithParam.NameInSource = this.tvCrossTabSource.SelectedNode.Text;

                // Builds the data source's columns from the chosen cross-tab component.
                dataSourceWithParam.BuildColumnsForDictionaryPanel((StiCrossTab)this.crossTabs[this.tvCrossTabSource.SelectedNode.Text]);
            }
            else
                dataSourceWithParam.NameInSource = string.Empty;
        }

        protected override void OnSizeChanged(global::System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // Keeps the placeholder centred as the panel grows or shrinks with the form.
            this.CalculateEmptyLocation();
        }

        private void This_HelpButtonClicked(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
            Help.StiHelpProvider.ShowHelpInBrowser(Help.StiHelpProvider.Designer.DictionaryDataSourceFromCrossTab);
        }

        private void This_KeyDown(object sender, global::System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is on, so Escape is seen here even while a child control has focus.
            if (e.KeyCode == global::System.Windows.Forms.Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Stores the form's settings so the next open can restore them.
            StiFormSettings.Save(this);
        }

        private void This_OkClick(object sender, global::System.EventArgs e)
        {
            // When OK is triggered with Enter inside the name box, Leave has not fired yet, so the
            // alias sync is run by hand first.
            if (this.tbName.Focused)
            {
                this.TextBoxName_Leave(null, null);
            }

            bool readyForOk = true;

            // Alias is checked before name, so when both are blank the name box ends up with
            // focus. The box is narrowed to 48 scaled pixels short of the form's right edge,
            // leaving space for the error icon.
            if (this.tbAlias.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbAlias, string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("Errors", "FieldRequire"), Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Alias")));

                readyForOk = false;
                this.tbAlias.Focus();
                this.tbAlias.Width = this.Width - this.tbAlias.Left - Base.StiScaleUI.I(48);
            }
            else this.errorProvider.SetError(this.tbAlias, string.Empty);

            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("Errors", "FieldRequire"), Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Name")));

                readyForOk = false;
                this.tbName.Focus();
                this.tbName.Width = this.Width - this.tbName.Left - Base.StiScaleUI.I(48);
            }
            else this.errorProvider.SetError(this.tbName, string.Empty);

            if (readyForOk)
            {
                // Data is written only when both fields pass; setting DialogResult then closes the
                // modal dialog.
                SaveParam(ref this.dataSource);
                this.DialogResult = global::System.Windows.Forms.DialogResult.OK;
            }
        }

        private void TextBoxName_Enter(object sender, System.EventArgs e)
        {
            this.oldValue = this.tbName.Text;
        }

        private void TextBoxName_Leave(object sender, System.EventArgs e)
        {
            // The alias follows the name only if it equalled the name on entry: name and alias
            // "Data1" renamed to "Sales" give alias "Sales", while alias "My data" stays as it is.
            if (this.oldValue == this.tbAlias.Text)
                this.tbAlias.Text = this.tbName.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the container that owns the error provider.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);

            this.tbName = new Stimulsoft.Controls.StiTextBox();
            this.lbName = new Stimulsoft.Controls.StiLabel();
            this.lbAlias = new Stimulsoft.Controls.StiLabel();
            this.tbAlias = new Stimulsoft.Controls.StiTextBox();
            this.tvCrossTabSource = new Stimulsoft.Controls.StiTreeViewUX();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.groupDataSource = new Stimulsoft.Controls.StiPanelBox();
            this.labelCrossTabIsNotFound = new Stimulsoft.Controls.StiLabel();
            this.imageCrossTabIsNotFound = new System.Windows.Forms.PictureBox();
            ((global::System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.stiGroupLine1.SuspendLayout();
            this.groupDataSource.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.imageCrossTabIsNotFound)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // tbName
            // 
            this.tbName.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new global::System.Drawing.Point(138, 12);
            this.tbName.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tbName.Name = "tbName";
            this.tbName.Size = new global::System.Drawing.Size(314, 24);
            this.tbName.TabIndex = 0;
            this.tbName.Enter += new System.EventHandler(this.TextBoxName_Enter);
            this.tbName.Leave += new System.EventHandler(this.TextBoxName_Leave);
            // 
            // lbName
            // 
            this.lbName.Location = new global::System.Drawing.Point(12, 15);
            this.lbName.Margin = new global::System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbName.Name = "lbName";
            this.lbName.Size = new global::System.Drawing.Size(120, 20);
            this.lbName.TabIndex = 13;
            this.lbName.Text = "Name";
            this.lbName.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbAlias
            // 
            this.lbAlias.Location = new global::System.Drawing.Point(12, 48);
            this.lbAlias.Margin = new global::System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbAlias.Name = "lbAlias";
            this.lbAlias.Size = new global::System.Drawing.Size(120, 18);
            this.lbAlias.TabIndex = 14;
            this.lbAlias.Text = "Alias";
            this.lbAlias.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.tbAlias.Location = new global::System.Drawing.Point(138, 46);
            this.tbAlias.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new global::System.Drawing.Size(314, 24);
            this.tbAlias.TabIndex = 1;
            // 
            // tvCrossTabSource
            // 
            this.tvCrossTabSource.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.tvCrossTabSource.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tvCrossTabSource.HideSelection = false;
            this.tvCrossTabSource.Location = new global::System.Drawing.Point(6, 6);
            this.tvCrossTabSource.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tvCrossTabSource.Name = "tvCrossTabSource";
            this.tvCrossTabSource.Size = new global::System.Drawing.Size(428, 158);
            this.tvCrossTabSource.TabIndex = 2;
            // 
            // btCancel
            // 
            this.btCancel.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.btCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new global::System.Drawing.Point(377, 12);
            this.btCancel.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new global::System.Drawing.Size(75, 26);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new global::System.Drawing.Point(294, 12);
            this.btOk.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btOk.Name = "btOk";
            this.btOk.Size = new global::System.Drawing.Size(75, 26);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";      
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new global::System.Drawing.Point(0, 260);
            this.stiGroupLine1.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new global::System.Drawing.Size(464, 50);
            this.stiGroupLine1.TabIndex = 3;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new global::System.Drawing.Point(369, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new global::System.Drawing.Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // groupDataSource
            // 
            this.groupDataSource.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.groupDataSource.Controls.Add(this.labelCrossTabIsNotFound);
            this.groupDataSource.Controls.Add(this.imageCrossTabIsNotFound);
            this.groupDataSource.Controls.Add(this.tvCrossTabSource);
            this.groupDataSource.Location = new global::System.Drawing.Point(12, 78);
            this.groupDataSource.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupDataSource.Name = "groupDataSource";
            this.groupDataSource.Size = new global::System.Drawing.Size(440, 170);
            this.groupDataSource.Padding = new global::System.Windows.Forms.Padding(6, 6, 6, 6);
            this.groupDataSource.TabIndex = 2;
            // 
            // labelCrossTabIsNotFound
            // 
            this.labelCrossTabIsNotFound.Anchor = ((global::System.Windows.Forms.AnchorStyles)(global::System.Windows.Forms.AnchorStyles.Top));
            this.labelCrossTabIsNotFound.AutoSize = true;
            this.labelCrossTabIsNotFound.Location = new global::System.Drawing.Point(165, 118);
            this.labelCrossTabIsNotFound.Name = "labelCrossTabIsNotFound";
            this.labelCrossTabIsNotFound.Size = new global::System.Drawing.Size(116, 13);
            this.labelCrossTabIsNotFound.TabIndex = 6;
            this.labelCrossTabIsNotFound.Text = "Cross-Tab is not found!";
            this.labelCrossTabIsNotFound.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imageCrossTabIsNotFound
            // 
            this.imageCrossTabIsNotFound.Anchor = ((global::System.Windows.Forms.AnchorStyles)(global::System.Windows.Forms.AnchorStyles.Top));
            this.imageCrossTabIsNotFound.Location = new global::System.Drawing.Point(192, 46);
            this.imageCrossTabIsNotFound.Name = "imageCrossTabIsNotFound";
            this.imageCrossTabIsNotFound.Size = new global::System.Drawing.Size(60, 60);
            this.imageCrossTabIsNotFound.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imageCrossTabIsNotFound.TabIndex = 5;
            this.imageCrossTabIsNotFound.TabStop = false;
            // 
            // StiCrossTabDataSourceEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new global::System.Drawing.Size(464, 310);
            this.Controls.Add(this.groupDataSource);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.lbAlias);
            this.Controls.Add(this.tbAlias);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.tbName);

            this.KeyPreview = true;
            this.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new global::System.Drawing.Size(480, 335);
            this.Name = "StiCrossTabDataSourceEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Data Source";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            ((global::System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.stiGroupLine1.ResumeLayout(false);
            this.stiGroupLine1.PerformLayout();
            this.groupDataSource.ResumeLayout(false);
            this.groupDataSource.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.imageCrossTabIsNotFound)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}

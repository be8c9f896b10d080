/*
 * A user control hosted by StiVariableEditForm that shows up to three stacked option panels for a
 * variable: a date-time kind, a time format and an input mask. It finds its host through FindForm,
 * so Editor and Report are null until the control sits on that form. The time format list depends
 * on the host's variable type, and selection changes call back into the editor to refresh its
 * state and validation. Tree-view handlers let the user pick a data column path; they fill the
 * tree through a shared StiDataBuilder and reselect the node that matches the box's dotted text.
 */
#region Usings
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
#endregion

namespace Stimulsoft.Report.Design.Dictionary
{
    [ToolboxItem(false)]
    public class StiVariableMoreOptionsControl : UserControl
    {
        #region Fields
        private IContainer components;
        private StiPanel panelDialogInfoMask;
        private StiPanel panelGuid;
        private StiSampleLabel labelMaskCurrency;
        private StiLabel labelMaskSeparator4;
        private StiSampleLabel labelMaskSSN;
        private StiLabel labelMaskSeparator3;
        private StiSampleLabel labelMaskZipCode;
        private StiLabel labelMaskSeparator2;
        private StiSampleLabel labelMaskNumeric;
        private StiTextBox textBoxMask;
        private StiLabel labelMask;
        private StiPanel panelDialogInfoDateTime;
        private StiLabel labelDateTimeFormat;
        private StiComboBox comboBoxDateTimeFormat;
        private StiPanel panelDialogInfoTime;
        private StiLabel labelTimeFormat;
        private StiComboBox comboBoxTimeFormat;

        /// <summary>
        /// Shared by the tree fill and by the lazy expansion handlers, so nodes built during a fill
        /// can be expanded later by the same builder.
        /// </summary>
        private StiDataBuilder dataBuilder = new StiDataBuilder();
        #endregion

        #region Properties
        /// <summary>
        /// Editor is used without a null check here, so this and IsTimeSpan need the control to
        /// already be on a StiVariableEditForm.
        /// </summary>
        private bool IsTimeOnly => Editor.VariableType == typeof(TimeOnly) || Editor.VariableType == typeof(TimeOnly?);
        
        private bool IsTimeSpan => Editor.VariableType == typeof(TimeSpan) || Editor.VariableType == typeof(TimeSpan?);
        
        internal StiReport Report => Editor?.Report;

        /// <summary>
        /// FindForm returns null while the control has no parent form, so callers use
        /// null-conditional access.
        /// </summary>
        internal StiVariableEditForm Editor => this.FindForm() as StiVariableEditForm;

        /// <summary>
        /// Localized placeholder text. It is the first tree node and also a sentinel that is
        /// compared against the box text in both tree handlers.
        /// </summary>
        private string NoColumn => "[" + Loc.Get("Report", "No") + "]";

        internal StiComboBox ComboBoxDateTimeFormat => comboBoxDateTimeFormat;

        internal StiComboBox ComboBoxTimeFormat => comboBoxTimeFormat;

        internal StiTextBox TextBoxMask => textBoxMask;

        internal StiPanel PanelDialogInfoDateTime => panelDialogInfoDateTime;

        internal StiPanel PanelDialogInfoTime => panelDialogInfoTime;

        internal StiPanel PanelDialogInfoMask => panelDialogInfoMask;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TimeFormatString
        {
            get
            {
                // Yields null when nothing is selected or the selected item is not a string.
                return this.comboBoxTimeFormat.SelectedItem as string;
            }
            set
            {
                // The list is refreshed first so that the value is looked up among the formats for
                // the current variable type.
                RefreshTimeFormat();
                this.comboBoxTimeFormat.SelectedItem = value;
            }
        }
        #endregion

        #region Methods.DateTimeInfo
        private void Localize()
        {
            this.labelDateTimeFormat.Text = Loc.GetCleaned("FormFormatEditor", "DateTimeFormat");
            this.labelTimeFormat.Text = Loc.GetCleaned("FormFormatEditor", "TimeFormat");
            this.labelMask.Text = Loc.GetCleaned("FormFormatEditor", "FormatMask");

            this.comboBoxDateTimeFormat.BeginUpdate();
            this.comboBoxDateTimeFormat.Items.Clear();
            this.comboBoxDateTimeFormat.Items.Add(Loc.GetEnum("StiDateTimeTypeDateAndTime"));
            this.comboBoxDateTimeFormat.Items.Add(Loc.GetEnum("StiDateTimeTypeDate"));
            this.comboBoxDateTimeFormat.Items.Add(Loc.GetEnum("StiDateTimeTypeTime"));
            this.comboBoxDateTimeFormat.EndUpdate();

            this.labelMaskSSN.Text = "SSN";
            this.labelMaskZipCode.Text = Loc.Get("Components", "StiZipCode");
            this.labelMaskNumeric.Text = Loc.GetEnum("StiFilterDataTypeNumeric");
            this.labelMaskCurrency.Text = Loc.Get("FormFormatEditor", "Currency");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Picks the format list for the variable type: TimeOnly, TimeSpan, or any other type. It
        /// rebuilds the items only when the list length differs from the current item count. A
        /// previous selection survives a rebuild only if the new list contains it; otherwise a
        /// type-specific default is selected.
        /// </summary>
        internal void RefreshTimeFormat()
        {
            if (IsTimeOnly)
            {
                var formats = StiTimeFormatHelper.GetTimeOnlyFormats();

                if (formats.Length != this.comboBoxTimeFormat.Items.Count)
                {
                    // BeginUpdate and EndUpdate stop redrawing while the items are cleared and
                    // refilled.
                    this.comboBoxTimeFormat.BeginUpdate();
            
                    string selectedItem = this.comboBoxTimeFormat.SelectedItem as string;
                    this.comboBoxTimeFormat.Items.Clear();
                    this.comboBoxTimeFormat.Items.AddRange(formats);
                    if (!formats.Contains(selectedItem))
                        selectedItem = StiTimeFormatHelper.HoursMinutesSeconds;
                    this.comboBoxTimeFormat.SelectedItem = selectedItem;

                    this.comboBoxTimeFormat.EndUpdate();
                }
            }
            
            else if (IsTimeSpan)
            {
                var formats = StiTimeFormatHelper.GetTimeSpanFormats();

                if (formats.Length != this.comboBoxTimeFormat.Items.Count)
                {
                    this.comboBoxTimeFormat.BeginUpdate();
            
                    string selectedItem = this.comboBoxTimeFormat.SelectedItem as string;
                    this.comboBoxTimeFormat.Items.Clear();
                    this.comboBoxTimeFormat.Items.AddRange(formats);
                    if (!formats.Contains(selectedItem))
                        selectedItem = StiTimeFormatHelper.DaysHoursMinutesSecondsMilliseconds;
                    this.comboBoxTimeFormat.SelectedItem = selectedItem;

                    this.comboBoxTimeFormat.EndUpdate();
                }
            }
            
            else 
            {
                var formats = StiTimeFormatHelper.GetTimeFormats();

                if (formats.Length != this.comboBoxTimeFormat.Items.Count)
                {
                    this.comboBoxTimeFormat.BeginUpdate();
            
                    string selectedItem = this.comboBoxTimeFormat.SelectedItem as string;
                    this.comboBoxTimeFormat.Items.Clear();
                    this.comboBoxTimeFormat.Items.AddRange(formats);
                    if (!formats.Contains(selectedItem))
                        selectedItem = StiTimeFormatHelper.HoursMinutesSeconds;
                    this.comboBoxTimeFormat.SelectedItem = selectedItem;

                    this.comboBoxTimeFormat.EndUpdate();
                }
            }
        }

        /// <summary>
        /// For the languages flagged by Loc.IsBeRu, the date-time label font shrinks by half a
        /// point.
        /// </summary>
        private void DoScaling()
        {
            if (Loc.IsBeRu)
            {
                this.labelDateTimeFormat.Font = StiFontUtils.ChangeFontSize(labelDateTimeFormat.Font, labelDateTimeFormat.Font.Size - 0.5f);
            }
        }
        
        /// <summary>
        /// Sets Height to the sum of the visible panels. For example, with date-time (33) and mask
        /// (48) visible it gives 81 and true; with none visible it gives 0 and false.
        /// </summary>
        internal bool CalculateHeight()
        {
            int height = 0;
            if (this.panelDialogInfoDateTime.Visible)
                height += this.panelDialogInfoDateTime.Height;
            if (this.panelDialogInfoTime.Visible)
                height += this.panelDialogInfoTime.Height;
            if (this.panelDialogInfoMask.Visible)
                height += this.panelDialogInfoMask.Height;
            
            this.Height = height;
            
            return height > 0;
        }

        internal bool IsAnyPanelVisible()
        {
            return
                this.panelDialogInfoDateTime.Visible ||
                this.panelDialogInfoTime.Visible ||
                this.panelDialogInfoMask.Visible;
        }

        /// <summary>
        /// Walks the dotted path one segment per level. Relation nodes match by relation name and
        /// other nodes by text, both passed through CorrectName. Only the first node whose name
        /// matches is followed. A leaf counts only if it is the last segment. For "Orders.Id",
        /// "Orders" matches at index 0, then the leaf "Id" matches at index 1 and is selected.
        /// </summary>
        private bool SelectNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            if (strs.Length <= index) return false;
            string item = strs[index];

            foreach (TreeNode node in nodes)
            {
                string text;
                if (node.Tag is StiDataRelation)
                    text = ((StiDataRelation)node.Tag).Name;
                else
                    text = node.Text;
                text = StiNameValidator.CorrectName(text, this.Report, false);

                if (text == item)
                {
                    if (node.Nodes.Count == 0)
                    {
                        if (strs.Length - 1 != index)
                            return false;

                        view.SelectedNode = node;
                        return true;
                    }

                    else if (node.Nodes.Count == 1 && node.Nodes[0].Text == "Loading")
                    {
                        // A single "Loading" child marks an unexpanded node, so its real children
                        // are built before the search descends into it.
                        ExpandTreeNode((TreeNode)node);

                        node.Expand();
                    }

                    return SelectNode(strs, index + 1, node.Nodes, view);
                }
            }

            return false;
        }

        /// <summary>
        /// Same expansion rule as TreeNode_Expand, used while searching instead of on user
        /// expansion.
        /// </summary>
        private void ExpandTreeNode(TreeNode node)
        {
            TreeNodeEx treeNodeEx = node as TreeNodeEx;
            if (treeNodeEx != null && node.Tag != null) dataBuilder.ExpandedNode(treeNodeEx, true);
        }
        #endregion

        #region Handlers
        private void ComboBoxDateTimeFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Order matters: the time format list is refreshed before the editor rechecks its
            // state and validation.
            Editor?.MO?.RefreshTimeFormat();
            Editor?.CheckStates();
            Editor?.RefreshValidationInfo();
        }

        private void ComboBoxTimeFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // After a time format change, the editor updates its time editors before it
            // revalidates.
            Editor?.RefreshTimeEditors();
            Editor?.RefreshValidationInfo();
        }

        private void ColumnKeys_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            // The handler subscribes BeforeExpand on each fill so that lazily built nodes can
            // expand.
            e.TreeView.ImageList = StiDataImages.Images;
            e.TreeView.BeforeExpand += TreeNode_Expand;

            // The placeholder is added before the dictionary nodes, so index 0 always means "no
            // column".
            var item = new TreeNode(NoColumn);
            item.ImageKey = item.SelectedImageKey = "Close";
            e.Nodes.Add(item);

            dataBuilder.Build(e.Nodes, this.Report.Dictionary, true, true, false);

            // With only the placeholder present, no node is selected.
            if (e.Nodes.Count > 1)
            {
                var box = sender as StiTreeViewBox;
                if (box.Text == NoColumn)
                {
                    e.TreeView.SelectedNode = e.Nodes[0];
                    return;
                }

                // The box text is a dotted column path such as "Source.Column". If it fails to
                // match, the selection falls back to the placeholder.
                string[] strs = box.Text.Split('.');
                bool res = SelectNode(strs, 0, e.Nodes, e.TreeView);
                if (!res)
                {
                    e.TreeView.SelectedNode = e.TreeView.Nodes[0];
                }
            }
        }

        private void ColumnKeys_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            // Any selected node that is not a data column, such as a data source or a relation,
            // maps back to the placeholder text.
            if (e.Text != NoColumn)
            {
                var node = e.TreeView.SelectedNode;
                if (node != null)
                {
                    e.Text = (node.Tag is StiDataColumn) ? StiDataBuilder.GetColumnPathFromNode(node) : NoColumn;
                }
                else
                    e.Text = NoColumn;
            }
        }

        private void LabelMask_MouseDown(object sender, MouseEventArgs e)
        {
            // Senders are compared by reference, so each sample label writes its own fixed mask
            // pattern into the mask box.
            if (sender == labelMaskNumeric) this.textBoxMask.Text = "00000";
            if (sender == labelMaskZipCode) this.textBoxMask.Text = "00000-9999";
            if (sender == labelMaskSSN) this.textBoxMask.Text = "000-00-0000";
            if (sender == labelMaskCurrency) this.textBoxMask.Text = "$999,999.00";
        }

        private void TreeNode_Expand(object sender, TreeViewCancelEventArgs e)
        {
            // Only TreeNodeEx nodes that carry a Tag are expanded by the builder; plain nodes
            // expand as they are.
            TreeNodeEx treeNodeEx = e.Node as TreeNodeEx;
            if (treeNodeEx != null && e.Node.Tag != null) dataBuilder.ExpandedNode(treeNodeEx, true);
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            // Releases designer-owned components only on an explicit dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three panels dock to the top at 0, 33 and 66 and stack as date-time, time, then
        /// mask.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelDialogInfoMask = new StiPanel();
            this.panelGuid = new StiPanel();
            this.labelMaskCurrency = new StiSampleLabel();
            this.labelMaskSeparator4 = new StiLabel();
            this.labelMaskSSN = new StiSampleLabel();
            this.labelMaskSeparator3 = new StiLabel();
            this.labelMaskZipCode = new StiSampleLabel();
            this.labelMaskSeparator2 = new StiLabel();
            this.labelMaskNumeric = new StiSampleLabel();
            this.textBoxMask = new StiTextBox();
            this.labelMask = new StiLabel();
            this.panelDialogInfoTime = new StiPanel();
            this.labelTimeFormat = new StiLabel();
            this.comboBoxTimeFormat = new StiComboBox();
            this.panelDialogInfoDateTime = new StiPanel();
            this.labelDateTimeFormat = new StiLabel();
            this.comboBoxDateTimeFormat = new StiComboBox();
            this.panelDialogInfoMask.SuspendLayout();
            this.panelGuid.SuspendLayout();
            this.panelDialogInfoTime.SuspendLayout();
            this.panelDialogInfoDateTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDialogInfoMask
            // 
            this.panelDialogInfoMask.Controls.Add(this.panelGuid);
            this.panelDialogInfoMask.Controls.Add(this.textBoxMask);
            this.panelDialogInfoMask.Controls.Add(this.labelMask);
            this.panelDialogInfoMask.Dock = DockStyle.Top;
            this.panelDialogInfoMask.Location = new Point(0, 66);
            this.panelDialogInfoMask.Name = "panelDialogInfoMask";
            this.panelDialogInfoMask.Size = new Size(555, 48);
            this.panelDialogInfoMask.TabIndex = 4;
            // 
            // panelGuid
            // 
            this.panelGuid.Controls.Add(this.labelMaskCurrency);
            this.panelGuid.Controls.Add(this.labelMaskSeparator4);
            this.panelGuid.Controls.Add(this.labelMaskSSN);
            this.panelGuid.Controls.Add(this.labelMaskSeparator3);
            this.panelGuid.Controls.Add(this.labelMaskZipCode);
            this.panelGuid.Controls.Add(this.labelMaskSeparator2);
            this.panelGuid.Controls.Add(this.labelMaskNumeric);
            this.panelGuid.Location = new Point(139, 28);
            this.panelGuid.Name = "panelGuid";
            this.panelGuid.Size = new Size(316, 19);
            this.panelGuid.TabIndex = 2;
            // 
            // labelMaskCurrency
            // 
            this.labelMaskCurrency.AutoEllipsis = true;
            this.labelMaskCurrency.AutoSize = true;
            this.labelMaskCurrency.Dock = DockStyle.Left;
            this.labelMaskCurrency.Font = new Font("Arial", 6.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            this.labelMaskCurrency.ForeColor = Color.FromArgb(167, 167, 167);
            this.labelMaskCurrency.Location = new Point(160, 0);
            this.labelMaskCurrency.Name = "labelMaskCurrency";
            this.labelMaskCurrency.Size = new Size(41, 15);
            this.labelMaskCurrency.TabIndex = 6;
            this.labelMaskCurrency.Text = "Currency";
            this.labelMaskCurrency.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMaskCurrency.UseCompatibleTextRendering = true;
            this.labelMaskCurrency.MouseDown += new MouseEventHandler(this.LabelMask_MouseDown);
            // 
            // labelMaskSeparator4
            // 
            this.labelMaskSeparator4.AutoEllipsis = true;
            this.labelMaskSeparator4.AutoSize = true;
            this.labelMaskSeparator4.Dock = DockStyle.Left;
            this.labelMaskSeparator4.Font = new Font("Arial", 6.75f);
            this.labelMaskSeparator4.Location = new Point(140, 0);
            this.labelMaskSeparator4.Name = "labelMaskSeparator4";
            this.labelMaskSeparator4.Size = new Size(20, 12);
            this.labelMaskSeparator4.TabIndex = 5;
            this.labelMaskSeparator4.Text = "  |  ";
            this.labelMaskSeparator4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelMaskSSN
            // 
            this.labelMaskSSN.AutoEllipsis = true;
            this.labelMaskSSN.AutoSize = true;
            this.labelMaskSSN.Dock = DockStyle.Left;
            this.labelMaskSSN.Font = new Font("Arial", 6.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            this.labelMaskSSN.ForeColor = Color.FromArgb(167, 167, 167);
            this.labelMaskSSN.Location = new Point(117, 0);
            this.labelMaskSSN.Name = "labelMaskSSN";
            this.labelMaskSSN.Size = new Size(23, 15);
            this.labelMaskSSN.TabIndex = 4;
            this.labelMaskSSN.Text = "SSN";
            this.labelMaskSSN.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMaskSSN.UseCompatibleTextRendering = true;
            this.labelMaskSSN.MouseDown += new MouseEventHandler(this.LabelMask_MouseDown);
            // 
            // labelMaskSeparator3
            // 
            this.labelMaskSeparator3.AutoEllipsis = true;
            this.labelMaskSeparator3.AutoSize = true;
            this.labelMaskSeparator3.Dock = DockStyle.Left;
            this.labelMaskSeparator3.Font = new Font("Arial", 6.75f);
            this.labelMaskSeparator3.Location = new Point(97, 0);
            this.labelMaskSeparator3.Name = "labelMaskSeparator3";
            this.labelMaskSeparator3.Size = new Size(20, 12);
            this.labelMaskSeparator3.TabIndex = 3;
            this.labelMaskSeparator3.Text = "  |  ";
            this.labelMaskSeparator3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelMaskZipCode
            // 
            this.labelMaskZipCode.AutoEllipsis = true;
            this.labelMaskZipCode.AutoSize = true;
            this.labelMaskZipCode.Dock = DockStyle.Left;
            this.labelMaskZipCode.Font = new Font("Arial", 6.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            this.labelMaskZipCode.ForeColor = Color.FromArgb(167, 167, 167);
            this.labelMaskZipCode.Location = new Point(58, 0);
            this.labelMaskZipCode.Name = "labelMaskZipCode";
            this.labelMaskZipCode.Size = new Size(39, 15);
            this.labelMaskZipCode.TabIndex = 2;
            this.labelMaskZipCode.Text = "ZipCode";
            this.labelMaskZipCode.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMaskZipCode.UseCompatibleTextRendering = true;
            this.labelMaskZipCode.MouseDown += new MouseEventHandler(this.LabelMask_MouseDown);
            // 
            // labelMaskSeparator2
            // 
            this.labelMaskSeparator2.AutoEllipsis = true;
            this.labelMaskSeparator2.AutoSize = true;
            this.labelMaskSeparator2.Dock = DockStyle.Left;
            this.labelMaskSeparator2.Font = new Font("Arial", 6.75f);
            this.labelMaskSeparator2.Location = new Point(38, 0);
            this.labelMaskSeparator2.Name = "labelMaskSeparator2";
            this.labelMaskSeparator2.Size = new Size(20, 12);
            this.labelMaskSeparator2.TabIndex = 1;
            this.labelMaskSeparator2.Text = "  |  ";
            this.labelMaskSeparator2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelMaskNumeric
            // 
            this.labelMaskNumeric.AutoEllipsis = true;
            this.labelMaskNumeric.AutoSize = true;
            this.labelMaskNumeric.Dock = DockStyle.Left;
            this.labelMaskNumeric.Font = new Font("Arial", 6.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            this.labelMaskNumeric.ForeColor = Color.FromArgb(167, 167, 167);
            this.labelMaskNumeric.Location = new Point(0, 0);
            this.labelMaskNumeric.Name = "labelMaskNumeric";
            this.labelMaskNumeric.Size = new Size(38, 15);
            this.labelMaskNumeric.TabIndex = 0;
            this.labelMaskNumeric.Text = "Numeric";
            this.labelMaskNumeric.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMaskNumeric.UseCompatibleTextRendering = true;
            this.labelMaskNumeric.MouseDown += new MouseEventHandler(this.LabelMask_MouseDown);
            // 
            // textBoxMask
            // 
            this.textBoxMask.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxMask.Location = new Point(139, 0);
            this.textBoxMask.Name = "textBoxMask";
            this.textBoxMask.Size = new Size(404, 24);
            this.textBoxMask.TabIndex = 1;
            // 
            // labelMask
            // 
            this.labelMask.Location = new Point(12, 3);
            this.labelMask.Name = "labelMask";
            this.labelMask.Size = new Size(122, 20);
            this.labelMask.TabIndex = 0;
            this.labelMask.Text = "Mask";
            this.labelMask.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelDialogInfoTime
            // 
            this.panelDialogInfoTime.Controls.Add(this.labelTimeFormat);
            this.panelDialogInfoTime.Controls.Add(this.comboBoxTimeFormat);
            this.panelDialogInfoTime.Dock = DockStyle.Top;
            this.panelDialogInfoTime.Location = new Point(0, 33);
            this.panelDialogInfoTime.Name = "panelDialogInfoTime";
            this.panelDialogInfoTime.Size = new Size(555, 33);
            this.panelDialogInfoTime.TabIndex = 5;
            // 
            // labelTimeFormat
            // 
            this.labelTimeFormat.AutoEllipsis = true;
            this.labelTimeFormat.Location = new Point(12, 0);
            this.labelTimeFormat.Name = "labelTimeFormat";
            this.labelTimeFormat.Size = new Size(125, 25);
            this.labelTimeFormat.TabIndex = 18;
            this.labelTimeFormat.Text = "Time Format";
            this.labelTimeFormat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxTimeFormat
            // 
            this.comboBoxTimeFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTimeFormat.Location = new Point(139, 0);
            this.comboBoxTimeFormat.MaxDropDownItems = 30;
            this.comboBoxTimeFormat.Name = "comboBoxTimeFormat";
            this.comboBoxTimeFormat.Size = new Size(216, 24);
            this.comboBoxTimeFormat.TabIndex = 0;
            this.comboBoxTimeFormat.SelectedIndexChanged += new EventHandler(this.ComboBoxTimeFormat_SelectedIndexChanged);
            // 
            // panelDialogInfoDateTime
            // 
            this.panelDialogInfoDateTime.Controls.Add(this.labelDateTimeFormat);
            this.panelDialogInfoDateTime.Controls.Add(this.comboBoxDateTimeFormat);
            this.panelDialogInfoDateTime.Dock = DockStyle.Top;
            this.panelDialogInfoDateTime.Location = new Point(0, 0);
            this.panelDialogInfoDateTime.Name = "panelDialogInfoDateTime";
            this.panelDialogInfoDateTime.Size = new Size(555, 33);
            this.panelDialogInfoDateTime.TabIndex = 3;
            // 
            // labelDateTimeFormat
            // 
            this.labelDateTimeFormat.AutoEllipsis = true;
            this.labelDateTimeFormat.Location = new Point(12, 0);
            this.labelDateTimeFormat.Name = "labelDateTimeFormat";
            this.labelDateTimeFormat.Size = new Size(125, 26);
            this.labelDateTimeFormat.TabIndex = 18;
            this.labelDateTimeFormat.Text = "Date Time Format";
            this.labelDateTimeFormat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxDateTimeFormat
            // 
            this.comboBoxDateTimeFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDateTimeFormat.Location = new Point(139, 0);
            this.comboBoxDateTimeFormat.MaxDropDownItems = 30;
            this.comboBoxDateTimeFormat.Name = "comboBoxDateTimeFormat";
            this.comboBoxDateTimeFormat.Size = new Size(216, 24);
            this.comboBoxDateTimeFormat.TabIndex = 0;
            this.comboBoxDateTimeFormat.SelectedIndexChanged += new EventHandler(this.ComboBoxDateTimeFormat_SelectedIndexChanged);
            // 
            // StiVariableMoreOptionsControl
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelDialogInfoMask);
            this.Controls.Add(this.panelDialogInfoTime);
            this.Controls.Add(this.panelDialogInfoDateTime);
            this.Margin = new Padding(2, 2, 2, 2);
            this.Name = "StiVariableMoreOptionsControl";
            this.Size = new Size(555, 148);
            this.panelDialogInfoMask.ResumeLayout(false);
            this.panelGuid.ResumeLayout(false);
            this.panelGuid.PerformLayout();
            this.panelDialogInfoTime.ResumeLayout(false);
            this.panelDialogInfoDateTime.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public StiVariableMoreOptionsControl()
        {
            // The controls must exist before Localize fills the date-time combo, and index 0 can
            // be selected only after the items are added.
            InitializeComponent();
            Localize();
            DoScaling();
            // This raises SelectedIndexChanged while the control has no form yet, so Editor is
            // null and the handler's calls do nothing.
            this.comboBoxDateTimeFormat.SelectedIndex = 0;
        }
    }
}

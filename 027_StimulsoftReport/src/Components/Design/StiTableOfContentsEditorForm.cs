/*
 * Lets the user choose which report, page and component elements feed a table of contents, and
 * edit the pointer expression each one carries. The constructor records the designer's last undo
 * key, locks properties-panel refreshing and builds a checkbox tree of the report, its pages and
 * their allowed components. Checking a node fills an empty pointer with the first candidate from
 * GetIdents. Selecting a node shows its pointer in the expression box, and each edit of the box is
 * written straight back to the model. OK clears the pointers of unchecked nodes, any other close
 * undoes back to the recorded key, and every close unlocks the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Components.Design
{
    public class StiTableOfContentsEditorForm : StiInplaceToolForm
    {
        #region IStiInplaceToolForm

        /// <summary>
        /// Unchecked nodes lose their pointers only here, so unchecking and re-checking a node
        /// before OK restores its old pointer. buttonOk carries DialogResult.OK, which makes
        /// OnFormClosed skip the undo.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            this.CleanUncheckedPointers(this.treeViewElements.Nodes);
            this.Close();
        }

        /// <summary>
        /// buttonCancel carries DialogResult.Cancel, so OnFormClosed rolls back every pointer
        /// change made while the form was open.
        /// </summary>
        private void This_CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion IStiInplaceToolForm

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal virtual StiDesignerControl Designer { get; set; }

        /// <summary>
        /// Looked up from the designer on each access rather than stored.
        /// </summary>
        private StiReportPropertyGrid PropertyGrid => StiPropertiesPanelHelper.GetPropertyGrid(this.Designer);

        internal StiReport Report => this.TableOfContents.Report;

        internal StiTableOfContents TableOfContents { get; }

        public override bool AllowResize => true;

        #endregion Properties

        public override void Localize()
        {
            this.LocalizeInternal();
            this.Invalidate();
        }

        private void LocalizeInternal()
        {
            this.Text = Loc.Get("Components", "StiTableOfContents");
            this.labelInfo.Text = Loc.Get("Report", "LabelTableOfContentsHint");
            this.labelExpression.Text = Loc.Get("PropertyMain", "Expression");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.textBoxExpression.Hint = StiExpressionTipHelper.Get(StiExpressionTip.TableOfContents).FirstOrDefault();

            // Puts "name : localized type" in the properties panel; OnFormClosed resets it to
            // null.
            StiPropertiesPanelService.SetDisplayValue(this.Designer, $"{this.TableOfContents.Name} : " + Loc.Get("Components", "StiTableOfContents"));
        }

        public override void DoScaling()
        {
            // Icon for the box's second button, whose ButtonClick2 opens the full expression
            // editor.
            this.textBoxExpression.ButtonBitmap2 = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.EditSmall(StiImageSize.Size16, true);
        }

        public void RefreshElementView()
        {
            ((Control)this.Designer)?.Refresh();
            this.Designer?.Builder.Redraw();
        }

        #region TreeView

        /// <summary>
        /// Rebuilds the whole tree inside BeginUpdate/EndUpdate with a fresh image list. imagesHash
        /// maps a component type to its image index, so each component type's icon is added once,
        /// while each page adds its own image.
        /// </summary>
        private void BuildReportTree()
        {
            this.treeViewElements.BeginUpdate();
            this.treeViewElements.Nodes.Clear();

            // Icons are 16x16 scaled to the current UI scale.
            var imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = StiScaleUI.I(new Size(16, 16)) };
            this.treeViewElements.ImageList = imageList;
            this.treeViewElements.Nodes.Clear();
            var imagesHash = new Hashtable();

            var reportNode = this.BuildReportNode(imageList);
            foreach (StiPage page in this.Report.Pages)
            {
                this.BuildPageNode(imageList, imagesHash, reportNode, page);
            }

            this.treeViewElements.ExpandAll();
            this.treeViewElements.Enabled = true;
            this.treeViewElements.EndUpdate();
        }

        private TreeNode BuildReportNode(ImageList imageList)
        {
            var node = new TreeNode(this.Report.ToString())
            {
                Checked = this.IsChecked(this.Report)
            };

            var image = Designer.GetToolBoxImageType(typeof(StiReport), typeof(StiReport));
            if (image != null)
            {
                imageList.Images.Add(image);
                // The image just added is the last one in the list.
                node.ImageIndex = node.SelectedImageIndex = imageList.Images.Count - 1;
            }
            // The tag is the designer's report; RefreshUI, AfterCheck and CleanUncheckedPointers
            // only check that it is a StiReport.
            node.Tag = this.Designer.Report;
            this.treeViewElements.Nodes.Add(node);

            return node;
        }

        /// <summary>
        /// An element counts as checked when it already has a pointer: the report when
        /// ReportPointer is non-empty, a component when Pointer.Value is non-empty. Any other
        /// object is unchecked.
        /// </summary>
        private bool IsChecked(object element)
        {
            if (element is StiReport)
                return !String.IsNullOrEmpty(this.TableOfContents.ReportPointer);
            if (element is StiComponent)
                return !string.IsNullOrEmpty((element as StiComponent).Pointer.Value);
            return false;
        }

        private void BuildPageNode(ImageList imageList, Hashtable imagesHash, TreeNode reportNode, StiPage page)
        {
            Image image = Designer.GetToolBoxImageType(page.GetType(), typeof(StiPage));
            if (image != null)
                imageList.Images.Add(image);

            // Shows only the alias when both the dictionary option and the designer's alias mode
            // are on.
            string str = page.ToString(StiOptions.Dictionary.ShowOnlyAliasForPages && this.Designer.UseAliases);
            var pageNode = new TreeNode(str);
            pageNode.Tag = page;
            pageNode.Checked = this.IsChecked(page);
            reportNode.Nodes.Add(pageNode);
            if (image != null)
                pageNode.ImageIndex = pageNode.SelectedImageIndex = imageList.Images.Count - 1;

            this.BuildComponentNode(imageList, imagesHash, pageNode, page);
        }

        private void BuildComponentNode(ImageList imageList, Hashtable imagesHash, TreeNode parentNode, StiContainer container)
        {
            if (container == null)
            {
                return;
            }

            // Children appear left to right by Left. OrderBy is stable, so components with equal
            // Left keep their collection order.
            foreach (StiComponent comp in container.Components.ToList().OrderBy(c => c.Left))
            {
                if (!this.IsAllowedComponent(comp))
                {
                    continue;
                }

                string str = comp.ToString(StiOptions.Dictionary.ShowOnlyAliasForComponents && this.Designer.UseAliases);
                var node = new TreeNode(str) { Tag = comp, Checked = this.IsChecked(comp) };
                Image image;
                // Cache miss. If no image is found, nothing is cached, so the next component of
                // that type looks it up again and its node keeps the default image index.
                if (imagesHash[comp.GetType()] == null)
                {
                    image = Designer.GetToolBoxImageType(comp.GetType(), typeof(StiComponent));
                    if (image != null)
                    {
                        imageList.Images.Add(image);
                        imagesHash[comp.GetType()] = node.SelectedImageIndex = node.ImageIndex = imageList.Images.Count - 1;
                    }
                }
                else
                {
                    node.ImageIndex = node.SelectedImageIndex = (int)imagesHash[comp.GetType()];
                }

                parentNode.Nodes.Add(node);
                // Recurses into containers only; for any other component the cast gives null and
                // the null guard at the top returns at once.
                this.BuildComponentNode(imageList, imagesHash, node, comp as StiContainer);
            }
        }

        /// <summary>
        /// Excludes page header and footer bands and table-of-contents components, and keeps only
        /// bands, containers, texts and images. A container whose parent is a band is also
        /// excluded. Because recursion starts only from allowed nodes, children of excluded
        /// components never appear.
        /// </summary>
        private bool IsAllowedComponent(StiComponent comp)
        {
            if (comp is StiPageHeaderBand || comp is StiPageFooterBand || comp is StiTableOfContents)
            {
                return false;
            }

            if (!(comp is StiBand || comp is StiContainer || comp is StiText || comp is StiImage))
            {
                return false;
            }

            if (comp is StiContainer && comp.Parent is StiBand)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The expression box is enabled only when the node has a tag and is checked. Setting Text
        /// raises TextChanged, which writes the value back to the selected node, so callers must
        /// select the node first.
        /// </summary>
        private void RefreshUI(TreeViewEventArgs e)
        {
            var tag = e.Node?.Tag;
            this.textBoxExpression.Enabled = tag != null && e.Node.Checked;
            if (tag is StiComponent)
            {
                this.textBoxExpression.Text = StiExpressionPacker.PackExpression((tag as StiComponent).Pointer.Value, this.Report.Designer, adjustToReport: true);
                return;
            }
            if (tag is StiReport)
            {
                this.textBoxExpression.Text = StiExpressionPacker.PackExpression(this.TableOfContents.ReportPointer, this.Report.Designer, adjustToReport: true);
                return;
            }
            this.textBoxExpression.Text = "";
        }

        /// <summary>
        /// Walks the whole tree depth-first and judges each node by its own check state, so a
        /// checked child under an unchecked parent keeps its pointer.
        /// </summary>
        private void CleanUncheckedPointers(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (!node.Checked)
                {
                    if (node.Tag is StiComponent component)
                    {
                        component.Pointer.Value = string.Empty;
                    }

                    if (node.Tag is StiReport report)
                    {
                        this.TableOfContents.ReportPointer = string.Empty;
                    }
                }

                this.CleanUncheckedPointers(node.Nodes);
            }
        }

        /// <summary>
        /// Builds the ordered candidate pointers for an element, and the first one becomes the
        /// default. Mostly it keeps values containing "{". A text's own content is the exception:
        /// it is added even without a brace when nothing was collected before it. Example: Bookmark
        /// "{Customers.Name}" and Text "Hello" give ["{Customers.Name}"], while an empty bookmark
        /// gives ["Hello"].
        /// </summary>
        private List<string> GetIdents(object comp)
        {
            var idents = new List<string>();

            if (comp is StiReport report)
            {
                // The report's current pointer comes first, so an existing choice stays the
                // default.
                if (!String.IsNullOrWhiteSpace(this.TableOfContents.ReportPointer)) idents.Add(this.TableOfContents.ReportPointer);
                if (!String.IsNullOrWhiteSpace(report.ReportAlias)) idents.Add(report.ReportAlias);
                if (!String.IsNullOrWhiteSpace(report.ReportName)) idents.Add(report.ReportName);
            }

            if (comp is StiPage page)
            {
                if (!String.IsNullOrWhiteSpace(page.Alias)) idents.Add(page.Alias);
                if (!String.IsNullOrWhiteSpace(page.Name)) idents.Add(page.Name);
            }

            // A group header that is also a band passes this check and the band check below, so
            // its condition comes before its bookmark.
            if (comp is StiGroupHeaderBand ghb && !String.IsNullOrWhiteSpace(ghb.Condition.Value) && ghb.Condition.Value.Contains("{"))
            {
                idents.Add(ghb.Condition.Value);
            }

            if (comp is StiBand band)
            {
                if (!String.IsNullOrWhiteSpace(band.Bookmark.Value) && band.Bookmark.Value.Contains("{")) idents.Add(band.Bookmark.Value);
                if (!String.IsNullOrWhiteSpace(band.Hyperlink.Value) && band.Hyperlink.Value.Contains("{")) idents.Add(band.Hyperlink.Value);

                // Only direct child texts of the band are scanned, not deeper descendants.
                foreach (StiText text in band.Components.ToList().Where(c => c is StiText))
                {
                    if (!String.IsNullOrWhiteSpace(text.Text.Value) && text.Text.Value.Contains("{")) idents.Add(text.Text.Value);
                }
            }

            if (comp is StiText text2)
            {
                if (!String.IsNullOrWhiteSpace(text2.Bookmark.Value) && text2.Bookmark.Value.Contains("{")) idents.Add(text2.Bookmark.Value);
                if (!String.IsNullOrWhiteSpace(text2.Hyperlink.Value) && text2.Hyperlink.Value.Contains("{")) idents.Add(text2.Hyperlink.Value);
                if (!String.IsNullOrWhiteSpace(text2.Text.Value))
                {
                    if (text2.Text.Value.Contains("{") || idents.Count == 0) idents.Add(text2.Text.Value);
                }
            }

            // Distinct keeps the first occurrence, so order is kept. An empty result becomes a
            // single "", which gives the menu one item and FirstOrDefault an empty pointer.
            idents = idents.Distinct().ToList();
            if (idents.Count == 0)
            {
                idents.Add("");
            }

            return idents;
        }

        /// <summary>
        /// Checking fills only an empty pointer and never overwrites one. Unchecking changes
        /// nothing in the model until OK. The node is selected before RefreshUI so the box's
        /// write-back targets this node.
        /// </summary>
        private void TreeViewElements_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked)
            {
                object tag = e.Node.Tag;
                if (tag is StiComponent && string.IsNullOrWhiteSpace((tag as StiComponent).Pointer.Value))
                {
                    (tag as StiComponent).Pointer.Value = this.GetIdents(tag)?.FirstOrDefault();
                }
                else if (tag is StiReport && string.IsNullOrWhiteSpace(this.TableOfContents.ReportPointer))
                {
                    this.TableOfContents.ReportPointer = this.GetIdents(tag)?.FirstOrDefault();
                }
            }
            this.treeViewElements.SelectedNode = e.Node;
            this.RefreshUI(e);
        }

        /// <summary>
        /// Shows the newly selected node's pointer in the box.
        /// </summary>
        private void TreeViewElements_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.RefreshUI(e);
        }

        #endregion TreeView

        #region TextBox

        /// <summary>
        /// Writes each edit into the model at once, unpacked from display form. It also fires when
        /// RefreshUI or a menu item sets the text. These live edits are what the cancel-time undo
        /// rolls back.
        /// </summary>
        private void TextBoxExpression_TextChanged(object sender, EventArgs e)
        {
            if (this.treeViewElements.SelectedNode != null)
            {
                if (this.treeViewElements.SelectedNode.Tag is StiComponent component)
                {
                    component.Pointer.Value = StiExpressionPacker.UnPackExpression(this.textBoxExpression.Text, this.Report.Designer, adjustToReport: true);
                }

                if (this.treeViewElements.SelectedNode.Tag is StiReport report)
                {
                    this.TableOfContents.ReportPointer = StiExpressionPacker.UnPackExpression(this.textBoxExpression.Text, this.Report.Designer, adjustToReport: true);
                }
            }
        }

        #endregion TextBox

        #region ToolBar

        private void TextBoxExpression_ButtonClick(object sender, EventArgs e)
        {
            // Opens the full expression editor bound to the box, using the table-of-contents tips.
            StiTextEditor.EditTextExpression(this.TableOfContents.Report, this.textBoxExpression, StiExpressionTip.TableOfContents);
        }

        /// <summary>
        /// Calls the popup-open handler directly so the menu holds the current node's candidates
        /// before it is shown.
        /// </summary>
        private void ButtonExpressionMenu_Click(object sender, EventArgs e)
        {
            this.MenuExpression_PopupOpen(sender, null);

            // Anchors the menu at the box's bottom-right corner, one scaled pixel below it.
            Point loc = new Point(this.textBoxExpression.Width, this.textBoxExpression.Height + StiScaleUI.I1);
            if (StiLeftRightHandedHelper.IsLeftHanded)
            {
                // In left-handed mode the menu is shifted left by its own width, so it opens
                // toward the left.
                loc.X -= this.menuExpression.PopupSize.Width;
            }

            loc = textBoxExpression.PointToScreen(loc);
            menuExpression.Popup(loc);
        }

        /// <summary>
        /// Rebuilds the menu from GetIdents of the selected node. With no selection the tag is null
        /// and the menu has one empty item.
        /// </summary>
        private void MenuExpression_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            this.menuExpression.SubItems.Clear();
            var comp = this.treeViewElements.SelectedNode?.Tag;

            List<string> idents = this.GetIdents(comp);
            foreach (string ident in idents)
            {
                var item = new StiButtonItemX()
                {
                    Text = ident,
                };
                item.Click += new EventHandler(this.MenuItem_Click);
                this.menuExpression.SubItems.Add(item);
            }
        }

        /// <summary>
        /// Setting the text raises TextChanged, which stores the chosen identifier as the pointer.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            var item = sender as StiButtonItemX;
            this.textBoxExpression.Text = item.Text;
        }

        #endregion ToolBar

        /// <summary>
        /// The shared lock and the IsFormClosed flag make this cleanup run only once per form.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            lock (StiInplaceEditorForm.FormClosingObject)
            {
                if (this.IsFormClosed) return;
                this.IsFormClosed = true;

                if (this.DialogResult != DialogResult.OK)
                {
                    // Rolls the designer back to the undo key taken in the constructor.
                    StiActions.Clipboard.InvokeUndoToSpecificKey(this.Designer, this.cancelUndoRedoKey, false);
                }

                StiPropertiesPanelService.SetDisplayValue(this.Designer, null);
                // Pairs with LockRefreshing in the constructor.
                StiPropertiesPanelService.UnlockRefreshing(this.Designer);

                this.PropertyGrid.SelectedObject = this.TableOfContents;

                this.Designer.Refresh();
            }
        }

        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);

            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.TableOfContents);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The timer waits one second before selecting the root node and focusing the tree. It
            // stops and disposes itself on its first tick, so it fires once.
            var treeViewTimer = new Timer { Interval = 1000 };
            treeViewTimer.Tick += (s, args) =>
            {
                treeViewTimer.Stop();
                treeViewTimer.Dispose();

                this.treeViewElements.SelectedNode = this.treeViewElements.Nodes.Cast<TreeNode>().FirstOrDefault();
                this.treeViewElements.Focus();
            };
            treeViewTimer.Start();
        }

        /// <summary>
        /// Undo key that was current when the form opened; cancelling undoes back to it.
        /// </summary>
        private string cancelUndoRedoKey;

        public StiTableOfContentsEditorForm()
            : this(null)
        {
        }

        public StiTableOfContentsEditorForm(StiTableOfContents tableOfContents)
        {
            this.InitializeComponent();
            this.TableOfContents = tableOfContents;
            this.Designer = this.Report?.Designer?.DesignerControl as StiDesignerControl;
            // Taken before any edit, so undoing to it removes every change this form made.
            this.cancelUndoRedoKey = this.Designer.UndoRedo.GetLastUndoKey();

            if (StiOptions.Appearance.ShowFormsHelp)
            {
                this.HelpButton = true;
            }

            // CheckBoxes is needed for node check states. HideSelection false keeps the selected
            // node visible while the expression box has focus.
            this.treeViewElements.DisableDoubleClick = true;
            this.treeViewElements.CheckBoxes = true;
            this.treeViewElements.HideSelection = false;
            // Blocks properties-panel refreshes while the form is open.
            StiPropertiesPanelService.LockRefreshing(this.Designer);

            // Localizes, builds the tree, then applies scaled icons.
            this.LocalizeInternal();
            this.BuildReportTree();
            this.DoScaling();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        private Stimulsoft.Controls.StiButtonPanel panelFooter;
        private Stimulsoft.Controls.StiButton buttonOk;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private StiTreeView treeViewElements;
        private StiLabel labelExpression;
        private StiMultiEditBox textBoxExpression;
        private StiLabel labelInfo;
        private ContextMenuBar contextMenuBar;
        private ButtonItem menuExpression;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        private Stimulsoft.Controls.StiPanelBox panelContainer;

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The OK and Cancel buttons set DialogResult, which decides whether
        /// closing undoes the changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelFooter = new StiButtonPanel();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.buttonCancel = new StiButton();
            this.contextMenuBar = new ContextMenuBar();
            this.menuExpression = new ButtonItem();
            this.treeViewElements = new StiTreeView();
            this.labelExpression = new StiLabel();
            this.textBoxExpression = new StiMultiEditBox();
            this.labelInfo = new StiLabel();
            this.panelContainer = new StiPanelBox();
            this.panelFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).BeginInit();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            //
            // panelFooter
            //
            this.panelFooter.Controls.Add(this.buttonOk);
            this.panelFooter.Controls.Add(this.separatorButtons);
            this.panelFooter.Controls.Add(this.buttonCancel);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 464);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(344, 50);
            this.panelFooter.TabIndex = 2;
            //
            // buttonOk
            //
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(173, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            //
            // separatorButtons
            //
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(248, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(256, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(76, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            //
            // contextMenuBar
            //
            this.contextMenuBar.AntiAlias = true;
            this.contextMenuBar.DockTabStripHeight = 50;
            this.contextMenuBar.Font = new System.Drawing.Font("Arial", 9F);
            this.contextMenuBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.menuExpression});
            this.contextMenuBar.Location = new System.Drawing.Point(256, 210);
            this.contextMenuBar.Margin = new System.Windows.Forms.Padding(2);
            this.contextMenuBar.Name = "contextMenuBar";
            this.contextMenuBar.Size = new System.Drawing.Size(75, 31);
            this.contextMenuBar.Stretch = true;
            this.contextMenuBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.contextMenuBar.TabIndex = 7;
            this.contextMenuBar.TabStop = false;
            this.contextMenuBar.Text = "contextMenuBar";
            this.contextMenuBar.WrapItemsDock = true;
            //
            // menuExpression
            //
            this.menuExpression.AutoExpandOnClick = true;
            this.menuExpression.ImagePaddingHorizontal = 16;
            this.menuExpression.ImagePaddingVertical = 12;
            this.menuExpression.Name = "menuExpression";
            this.menuExpression.Text = "menuExpression";
            this.menuExpression.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.MenuExpression_PopupOpen);
            //
            // treeViewElements
            //
            this.treeViewElements.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewElements.HideSelection = false;
            this.treeViewElements.Location = new System.Drawing.Point(6, 6);
            this.treeViewElements.Margin = new System.Windows.Forms.Padding(2);
            this.treeViewElements.Name = "treeViewElements";
            this.treeViewElements.Size = new System.Drawing.Size(308, 351);
            this.treeViewElements.TabIndex = 0;
            this.treeViewElements.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewElements_AfterCheck);
            this.treeViewElements.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewElements_AfterSelect);
            //
            // labelExpression
            //
            this.labelExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelExpression.Location = new System.Drawing.Point(12, 427);
            this.labelExpression.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelExpression.Name = "labelExpression";
            this.labelExpression.Size = new System.Drawing.Size(86, 22);
            this.labelExpression.TabIndex = 2;
            this.labelExpression.Text = "Expression";
            this.labelExpression.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // textBoxExpression
            //
            this.textBoxExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExpression.Location = new System.Drawing.Point(101, 426);
            this.textBoxExpression.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExpression.Name = "textBoxExpression";
            this.textBoxExpression.Size = new System.Drawing.Size(231, 24);
            this.textBoxExpression.TabIndex = 1;
            this.textBoxExpression.ButtonClick2 += new System.EventHandler(this.TextBoxExpression_ButtonClick);
            this.textBoxExpression.ButtonClick += new System.EventHandler(this.ButtonExpressionMenu_Click);
            this.textBoxExpression.TextChanged += new System.EventHandler(this.TextBoxExpression_TextChanged);
            //
            // labelInfo
            //
            this.labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInfo.Font = new System.Drawing.Font("Arial", 8F);
            this.labelInfo.Location = new System.Drawing.Point(14, 381);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(317, 36);
            this.labelInfo.TabIndex = 1;
            this.labelInfo.Text = "Please, check the components which should form the table of contents. One compone" +
    "nt is equal to one heading level.";
            //
            // panelContainer
            //
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContainer.Controls.Add(this.treeViewElements);
            this.panelContainer.Location = new System.Drawing.Point(12, 12);
            this.panelContainer.Margin = new System.Windows.Forms.Padding(2);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new System.Windows.Forms.Padding(6);
            this.panelContainer.Size = new System.Drawing.Size(320, 363);
            this.panelContainer.TabIndex = 0;
            //
            // StiTableOfContentsEditorForm
            //
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(344, 514);
            this.Controls.Add(this.contextMenuBar);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.textBoxExpression);
            this.Controls.Add(this.labelExpression);
            this.Controls.Add(this.panelFooter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(310, 489);
            this.Name = "StiTableOfContentsEditorForm";
            this.Text = "TableOfContents";
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).EndInit();
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}

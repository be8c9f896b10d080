/*
 * Edits a list of sort levels, each a column path with an ascending or descending order, and
 * stores them as one flat string array. BuildSort turns that array into one zone control per level
 * plus a trailing empty level, showing relation aliases in place of relation names. SetSorts reads
 * the zones back into the array, with GetSort turning aliases back into relation names. Toolbar
 * clicks, column picks and order changes each call SetSorts and then CheckSortBy. Setting
 * DataSource or BusinessObject clears the sort, so it must be set before Sort.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.Wizards
{
    [ToolboxItem(false)]
    public class StiColumnsSort : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Report.Design.Controls.StiZoneContainerControl zcSorts;
        public Stimulsoft.Controls.StiToolBar tbTool;
        private Stimulsoft.Controls.StiToolButton stiToolButton1;
        private System.Windows.Forms.ImageList ilButtons;
        private Stimulsoft.Controls.StiToolButton tbMoveUp;
        private Stimulsoft.Controls.StiToolButton tbMoveDown;
        private Stimulsoft.Controls.StiToolButton tbAddLevel;
        private Stimulsoft.Controls.StiToolButton tbRemoveLevel;
        private StiDataSource dataSource = null;

        public StiColumnsSort()
        {
            InitializeComponent();
            // Texts are localized only at run time; in the designer the literal texts set in
            // InitializeComponent remain.
            if (!this.DesignMode)
                this.Localize();

            // Sort is still null here, so BuildSort produces a single empty level.
            this.BuildSort();
        }

        private void Localize()
        {
            this.tbAddLevel.Text = StiLocalization.Get("FormBand", "AddSort");
            this.tbRemoveLevel.Text = StiLocalization.Get("FormBand", "RemoveSort");
        }

        protected override void Dispose(bool disposing)
        {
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiColumnsSort));
            this.zcSorts = new Stimulsoft.Report.Design.Controls.StiZoneContainerControl();
            this.tbTool = new Stimulsoft.Controls.StiToolBar();
            this.tbMoveDown = new Stimulsoft.Controls.StiToolButton();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.tbMoveUp = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.tbRemoveLevel = new Stimulsoft.Controls.StiToolButton();
            this.tbAddLevel = new Stimulsoft.Controls.StiToolButton();
            this.tbTool.SuspendLayout();
            this.SuspendLayout();
            // 
            // zcSorts
            // 
            this.zcSorts.AutoScroll = true;
            this.zcSorts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zcSorts.DockPadding.All = 2;
            this.zcSorts.Location = new System.Drawing.Point(0, 28);
            this.zcSorts.Name = "zcSorts";
            this.zcSorts.Size = new System.Drawing.Size(512, 308);
            this.zcSorts.TabIndex = 0;
            // 
            // tbTool
            // 
            this.tbTool.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.tbMoveDown,
                                                                                  this.tbMoveUp,
                                                                                  this.stiToolButton1,
                                                                                  this.tbRemoveLevel,
                                                                                  this.tbAddLevel});
            this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbTool.DockPadding.Bottom = 3;
            this.tbTool.DockPadding.Left = 12;
            this.tbTool.DockPadding.Right = 3;
            this.tbTool.DockPadding.Top = 3;
            this.tbTool.Name = "tbTool";
            this.tbTool.Size = new System.Drawing.Size(512, 28);
            this.tbTool.TabIndex = 57;
            this.tbTool.Text = "stiToolBar1";
            // 
            // tbMoveDown
            // 
            this.tbMoveDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbMoveDown.Draw3DButton = false;
            this.tbMoveDown.DropDownMenu = null;
            this.tbMoveDown.HotDragDrop = false;
            this.tbMoveDown.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbMoveDown.Image")));
            this.tbMoveDown.ImageIndex = 3;
            this.tbMoveDown.ImageList = this.ilButtons;
            this.tbMoveDown.Location = new System.Drawing.Point(210, 3);
            this.tbMoveDown.Name = "tbMoveDown";
            this.tbMoveDown.Size = new System.Drawing.Size(22, 22);
            this.tbMoveDown.TabIndex = 4;
            this.tbMoveDown.Click += new System.EventHandler(this.tbMoveDown_Click);
            // 
            // ilButtons
            // 
            this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // tbMoveUp
            // 
            this.tbMoveUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbMoveUp.Draw3DButton = false;
            this.tbMoveUp.DropDownMenu = null;
            this.tbMoveUp.HotDragDrop = false;
            this.tbMoveUp.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbMoveUp.Image")));
            this.tbMoveUp.ImageIndex = 2;
            this.tbMoveUp.ImageList = this.ilButtons;
            this.tbMoveUp.Location = new System.Drawing.Point(188, 3);
            this.tbMoveUp.Name = "tbMoveUp";
            this.tbMoveUp.Size = new System.Drawing.Size(22, 22);
            this.tbMoveUp.TabIndex = 2;
            this.tbMoveUp.Click += new System.EventHandler(this.tbMoveUp_Click);
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton1.Draw3DButton = false;
            this.stiToolButton1.DropDownMenu = null;
            this.stiToolButton1.HotDragDrop = false;
            this.stiToolButton1.Location = new System.Drawing.Point(180, 3);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton1.Style = StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 3;
            // 
            // tbRemoveLevel
            // 
            this.tbRemoveLevel.AutoSize = true;
            this.tbRemoveLevel.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRemoveLevel.Draw3DButton = false;
            this.tbRemoveLevel.DropDownMenu = null;
            this.tbRemoveLevel.HotDragDrop = false;
            this.tbRemoveLevel.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbRemoveLevel.Image")));
            this.tbRemoveLevel.ImageIndex = 1;
            this.tbRemoveLevel.ImageList = this.ilButtons;
            this.tbRemoveLevel.Location = new System.Drawing.Point(85, 3);
            this.tbRemoveLevel.Name = "tbRemoveLevel";
            this.tbRemoveLevel.Size = new System.Drawing.Size(95, 22);
            this.tbRemoveLevel.TabIndex = 1;
            this.tbRemoveLevel.Text = "Remove Sort";
            this.tbRemoveLevel.Click += new System.EventHandler(this.tbRemoveLevel_Click);
            // 
            // tbAddLevel
            // 
            this.tbAddLevel.AutoSize = true;
            this.tbAddLevel.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbAddLevel.Draw3DButton = false;
            this.tbAddLevel.DropDownMenu = null;
            this.tbAddLevel.HotDragDrop = false;
            this.tbAddLevel.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbAddLevel.Image")));
            this.tbAddLevel.ImageIndex = 0;
            this.tbAddLevel.ImageList = this.ilButtons;
            this.tbAddLevel.Location = new System.Drawing.Point(12, 3);
            this.tbAddLevel.Name = "tbAddLevel";
            this.tbAddLevel.Size = new System.Drawing.Size(73, 22);
            this.tbAddLevel.TabIndex = 0;
            this.tbAddLevel.Text = "Add Sort";
            this.tbAddLevel.Click += new System.EventHandler(this.tbAddLevel_Click);
            // 
            // StiColumnsSort
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.zcSorts,
                                                                          this.tbTool});
            this.Name = "StiColumnsSort";
            this.Size = new System.Drawing.Size(512, 336);
            this.tbTool.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        [Browsable(false)]
        public StiDataSource DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                if (this.dataSource != value)
                {
                    this.dataSource = value;
                    // Paths built against the old source need not resolve against the new one, so
                    // the levels are dropped and the panel is rebuilt.
                    this.sort = new string[0];
                    this.BuildSort();
                }
            }
        }

        private StiBusinessObject businessObject;
        /// <summary>
        /// The business object whose columns the levels sort by (the band editor's business object page), in place of a
        /// data source; its paths are kept as they are (business objects have no relations to translate).
        /// </summary>
        [Browsable(false)]
        public StiBusinessObject BusinessObject
        {
            get
            {
                return businessObject;
            }
            set
            {
                if (this.businessObject != value)
                {
                    this.businessObject = value;
                    this.sort = new string[0];
                    this.BuildSort();
                }
            }
        }

        /// <summary>
        /// Flat token list: each level is "ASC" or "DESC" followed by its path segments, so
        /// {"ASC","Rel1","Name","DESC","Total"} holds two levels. A level ends where the next token
        /// is "ASC" or "DESC".
        /// </summary>
        private string[] sort = null;
        [Browsable(false)]
        public string[] Sort
        {
            get
            {
                return this.sort;
            }
            set
            {
                // Nothing is cleared here, and null is accepted; BuildSort treats null as an empty
                // list.
                this.sort = value;
                this.BuildSort();
            }
        }


        /// <summary>
        /// Marks a level with no column; combo texts are compared against it to skip empty levels
        /// and to reset invalid picks.
        /// </summary>
        private string NoSort
        {
            get
            {
                return "[" + StiLocalization.Get("FormBand", "NoSort") + "]";
            }
        }

        private string Asc
        {
            get
            {
                return StiLocalization.Get("FormBand", "Ascending");
            }
        }

        private string Desc
        {
            get
            {
                return StiLocalization.Get("FormBand", "Descending");
            }
        }

        /// <summary>
        /// Turns one displayed path into sort tokens. For example, "Customer.Name" with ascend true
        /// becomes {"ASC","Rel1","Name"} when a parent relation of DataSource has alias "Customer"
        /// and name in source "Rel1". With a business object only, DataSource is null and the path
        /// is split but not translated.
        /// </summary>
        private string[] GetSort(string str, bool ascend)
        {
            ArrayList list = new ArrayList();
            if (ascend)
                list.Add("ASC");
            else
                list.Add("DESC");

            string[] strs = str.Split(new char[] { '.' });

            if (strs.Length >= 2 && this.DataSource != null)
            {
                StiDataSource source = this.DataSource;
                // Only the segments before the last are relations; the column name stays as it is.
                // If no alias matches, the segment is kept and the search stays on the same
                // source.
                for (int index = 0; index < strs.Length - 1; index++)
                {
                    StiDataRelationsCollection relations = source.GetParentRelations();
                    foreach (StiDataRelation relation in relations)
                    {
                        if (relation.Alias == strs[index])
                        {
                            strs[index] = relation.NameInSource;
                            source = relation.ParentSource;
                            break;
                        }
                    }
                }
            }

            list.AddRange(strs);
            return (string[])list.ToArray(typeof(string));
        }

        private void SetSorts()
        {
            ArrayList sortList = new ArrayList();
            // Walks from the highest index down, so the zone at the last index gives the first
            // level, matching the "SortBy" label from CheckSortBy. Zones still showing NoSort add
            // no tokens.
            for (int index = this.zcSorts.Controls.Count - 1; index >= 0; index--)
            {
                StiSortZoneControl sortZone = this.zcSorts.Controls[index] as StiSortZoneControl;
                if (sortZone.cbColumn.Text != this.NoSort)
                {
                    sortList.AddRange(GetSort(sortZone.cbColumn.Text, sortZone.cbOrder.Text == this.Asc));
                }
            }
            this.sort = (string[])sortList.ToArray(typeof(string));
        }

        /// <summary>
        /// Descends the tree one segment at a time, matching child texts after CorrectName against
        /// strs[index]. It returns the deepest node matched, or the given node when no child
        /// matches.
        /// </summary>
        private TreeNode SelectNode(TreeNode node, string[] strs, int index)
        {
            TreeNode findNode = null;
            foreach (TreeNode nd in node.Nodes)
            {
                if (StiNameValidator.CorrectName(nd.Text) == strs[index])
                {
                    findNode = nd;
                    break;
                }
            }
            if (findNode == null) return node;
            else return SelectNode(findNode, strs, ++index);
        }

        /// <summary>
        /// Rebuilds every zone from the token array; this is the reverse of SetSorts and GetSort.
        /// </summary>
        private void BuildSort()
        {
            this.zcSorts.SuspendLayout();
            this.zcSorts.Controls.Clear();

            string[] sortStr = null;
            // Works on a copy, so translating relation names into aliases leaves the caller's
            // array unchanged.
            if (this.Sort != null) sortStr = this.Sort.Clone() as string[];
            else sortStr = new string[0];

            if (sortStr.Length > 0)
            {
                int index = 0;
                while (index < sortStr.Length)
                {
                    bool asc = false;
                    if (sortStr[index++] == "ASC")
                        asc = true;

                    int first = index;
                    StiDataSource source = this.DataSource;
                    // Stops one token before the level's last segment, so the column name is never
                    // translated. Example: {"DESC","Rel1","Name"} gives first = 1, Rel1 becomes
                    // its alias such as "Customer", and the loop stops at index 2. The join below
                    // then yields "Customer.Name" and moves index to 3.
                    for (; index < sortStr.Length - 1 && (sortStr[index + 1] != "ASC" && sortStr[index + 1] != "DESC"); index++)
                    {
                        if (source == null) continue;

                        StiDataRelationsCollection relations = source.GetParentRelations();
                        foreach (StiDataRelation relation in relations)
                        {
                            if (relation.NameInSource == sortStr[index])
                            {
                                sortStr[index] = relation.Alias;
                                source = relation.ParentSource;
                                break;
                            }
                        }
                    }
                    {
                        string str = string.Empty;
                        for (int e = first; e <= index; e++)
                        {
                            if (str.Length > 0) str += '.';
                            str += sortStr[e];
                        }
                        index++;

                        if (asc) this.AddLevel(str, this.Asc);
                        else this.AddLevel(str, this.Desc);
                    }
                }
            }
            // An empty level is always appended, giving a slot to pick the next column.
            this.AddLevel();
            this.CheckSortBy();

            this.zcSorts.ResumeLayout();
        }



        #region Add Event Handlers
        private void AddLevel()
        {
            this.AddLevel(this.NoSort, this.Asc);
        }

        /// <summary>
        /// Each zone reports its changes back through these handlers, which keep Sort and the
        /// labels in step with the zones.
        /// </summary>
        private void AddLevel(string column, string order)
        {
            StiSortZoneControl sortZone = new StiSortZoneControl();

            sortZone.cbOrder.Items.Add(this.Asc);
            sortZone.cbOrder.Items.Add(this.Desc);
            sortZone.cbColumn.Text = column;
            sortZone.cbOrder.Text = order;

            sortZone.cbColumn.ValueChanged += new StiTreeViewBox.ValueChangedEventHandler(this.cbColumn_ValueChanged);
            sortZone.cbColumn.TreeNodesFill += new StiTreeViewBox.TreeNodesFillEventHandler(this.cbColumn_TreeNodesFill);
            sortZone.cbColumn.DropUp += new EventHandler(this.cbColumn_DropUp);

            sortZone.cbOrder.SelectedIndexChanged += new System.EventHandler(this.cbOrder_SelectedIndexChanged);

            this.zcSorts.Controls.Add(sortZone);
        }

        /// <summary>
        /// Labels the zone at the last index "SortBy" and every other zone "ThenBy"; this must run
        /// after any add, move or remove.
        /// </summary>
        private void CheckSortBy()
        {
            for (int index = this.zcSorts.Controls.Count - 1; index >= 0; index--)
            {
                StiSortZoneControl sortZone = this.zcSorts.Controls[index] as StiSortZoneControl;
                if (index == this.zcSorts.Controls.Count - 1)
                    sortZone.lbSortBy.Text = StiLocalization.Get("FormBand", "SortBy");
                else
                    sortZone.lbSortBy.Text = StiLocalization.Get("FormBand", "ThenBy");
            }
        }

        private void tbAddLevel_Click(object sender, System.EventArgs e)
        {
            // The new level shows NoSort, so SetSorts adds no tokens for it.
            this.AddLevel();
            this.SetSorts();
            this.CheckSortBy();
        }

        private void tbMoveUp_Click(object sender, System.EventArgs e)
        {
            this.zcSorts.MoveUpFocused();
            this.SetSorts();
            this.CheckSortBy();
        }

        private void tbMoveDown_Click(object sender, System.EventArgs e)
        {
            this.zcSorts.MoveDownFocused();
            this.SetSorts();
            this.CheckSortBy();
        }

        private void tbRemoveLevel_Click(object sender, System.EventArgs e)
        {
            this.zcSorts.RemoveFocused();
            this.SetSorts();
            this.CheckSortBy();
        }

        private void cbColumn_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            // Entry 0 is always the NoSort choice, so a level can be cleared from the dropdown.
            TreeNode node = new TreeNode(this.NoSort);
            node.ImageIndex = 0;
            node.SelectedImageIndex = 0;
            e.TreeView.ImageList = StiDataBuilder.Images;

            e.Nodes.Add(node);
            StiDataBuilder builder = new StiDataBuilder();

            TreeNodeEx newNode = new TreeNodeEx();
            // The business object tree is used only when there is no data source; otherwise
            // BuildDataSource is called, even with a null data source.
            if (this.DataSource == null && this.BusinessObject != null)
                builder.BuildBusinessObject(this.BusinessObject, ref newNode, false, true);
            else
                builder.BuildDataSource(this.DataSource, ref newNode, false, true);

            if (newNode != null && newNode.Nodes.Count > 0)
            {
                e.Nodes.Add(newNode);
                StiTreeViewBox box = sender as StiTreeViewBox;
                if (box.Text == this.NoSort)
                    e.TreeView.SelectedNode = e.Nodes[0];
                else
                {
                    string[] strs = box.Text.Split(new char[] { '.' });
                    // Entry 1 is the built source tree. Matching starts at its children, since the
                    // displayed text omits the source name.
                    e.TreeView.SelectedNode = this.SelectNode(e.Nodes[1], strs, 0);
                }
            }
        }

        private void cbColumn_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            if (e.Text != this.NoSort)
            {
                TreeNode node = e.TreeView.SelectedNode;
                if (node != null)
                {
                    // Picks that are not columns, such as relation nodes, fall back to NoSort.
                    if (!(node.Tag is StiDataColumn))
                    {
                        e.Text = this.NoSort;
                        return;
                    }

                    // Drops the leading source name: "Orders.Customer.Name" becomes
                    // "Customer.Name". With no dot, IndexOf returns -1 and Substring(0) keeps the
                    // whole path.
                    string path = StiDataBuilder.GetColumnPathFromNodeWithAlias(node);
                    int index = path.IndexOf(".");
                    e.Text = path.Substring(index + 1);
                }
                else
                    e.Text = this.NoSort;
            }
        }

        /// <summary>
        /// The column choice is written to Sort only when the dropdown closes, not in ValueChanged.
        /// </summary>
        private void cbColumn_DropUp(object sender, System.EventArgs e)
        {
            this.SetSorts();
            this.CheckSortBy();
        }

        private void cbOrder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SetSorts();
            this.CheckSortBy();
        }
        #endregion
    }
}

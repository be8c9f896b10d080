/*
 * Shows a report's data sources and their columns in a tree, and lets the user build a row of
 * column buttons in panelColumns by dragging columns in from the tree and reordering the buttons
 * by dragging them. The constructor parses the given data band: it fills the tree, adds a button
 * for the band's bound data source, and adds one column button per text component, ordered by Top
 * then Left. The shared field source holds whatever is being dragged, either a tree node's tag or
 * a column button. The Is and Source properties read that field, and the drop and mouse-up
 * handlers clear it. Buttons are coloured per data source name from a fixed cyclic palette.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Wizards
{
    /// <summary>
    /// Класс, описывающий форму для создания списка данных
    /// Class which describes the form for create data list
    /// </summary>
    public partial class XDataForm : Form
    {
        #region Variables
        /// <summary>
        /// Current drag payload: a StiDataSource or StiDataColumn taken from a tree node, or a
        /// Button being moved; null when no drag is in progress.
        /// </summary>
        private object source;
        /// <summary>
        /// Screen position of the cursor at the last mouse-down on a column button, used to measure
        /// the drag threshold.
        /// </summary>
        private Point startPosition;
        /// <summary>
        /// Maps a data source name to the Color it was given, so every button from the same source
        /// shares one colour.
        /// </summary>
        private Hashtable dataSourceNameToColor = new Hashtable();
        /// <summary>
        /// Palette handed out in order of first use and reused cyclically once all seven are taken.
        /// </summary>
        private Color[] colors = {
                                     Color.Beige,
                                     Color.PowderBlue,
                                     Color.Lavender,
                                     Color.LightGray,
                                     Color.Blue,
                                     Color.Green,
                                     Color.Yellow
                                 };
        #endregion

        /// <summary>
        /// Создает форму
        /// Creates the form
        /// </summary>
        public XDataForm(StiDataBand dataBand)
        {
            InitializeComponent();

            // When hosted in the designer, the runtime setup below (icon, localized text,
            // settings, band parsing) is skipped.
            if (this.DesignMode) return;

            this.Icon = StiAppIcons.GetIcon();
            
            Localize();

            //获取保存的设计环境设置
            //Get the saved parameters of design environment
            StiSettings.Load();
            StiFormSettings.Load(this);

            //解析databand
            //Parse databand
            ParseDataBand(dataBand);
        }

        #region Methods
        /// <summary>
        /// 本地化
        /// Localization
        /// </summary>
        private void Localize()
        {
            // Caption and button texts come from the localization tables, replacing the literal
            // texts set by InitializeComponent.
            this.Text = StiLocalization.Get("Components", "StiDataBand");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        /// <summary>
        /// Selects the node under the cursor on mouse-down, so a drag that starts right after uses
        /// the pressed node as SelectedNode in treeViewData_ItemDrag rather than the previously
        /// selected one.
        /// </summary>
        private void tvData_MouseDown(object sender, MouseEventArgs e)
        {
            var treeNode = treeViewData.GetNodeAt(treeViewData.PointToClient(Cursor.Position));
            if (treeNode != null)
                treeViewData.SelectedNode = treeNode;
        }

        /// <summary>
        /// Allows a move effect over the tree and keeps the node under the cursor selected while
        /// dragging.
        /// </summary>
        private void treeViewData_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
            var treeNode = treeViewData.GetNodeAt(treeViewData.PointToClient(Cursor.Position));
            if (treeNode != null)
                treeViewData.SelectedNode = treeNode;
        }

        /// <summary>
        /// Only data source and data column nodes start a drag; the tag is stored in source so the
        /// panel and button handlers can tell a tree drag from a button drag.
        /// </summary>
        private void treeViewData_ItemDrag(object sender, ItemDragEventArgs e)
        {
            var tag = treeViewData.SelectedNode != null ? treeViewData.SelectedNode.Tag : null;

            if (tag is StiDataSource || tag is StiDataColumn)
            {
                source = tag;
                this.treeViewData.DoDragDrop(tag, DragDropEffects.Move);
            }            
        }

        /// <summary>
        /// A column dropped on the empty panel area becomes a new button; anything else is ignored.
        /// The drag state and highlight border are reset in both cases.
        /// </summary>
        private void panelColumns_DragDrop(object sender, DragEventArgs e)
        {
            if (this.IsDragDataColumn)
            {
                CreateColumnButton(this.SourceDataColumn);
            }

            this.source = null;
            this.panelColumns.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Highlights the panel with a border while a drag is over it.
        /// </summary>
        private void panelColumns_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
            this.panelColumns.BorderStyle = BorderStyle.FixedSingle;
        }
        private void panelColumns_DragLeave(object sender, EventArgs e)
        {
            this.panelColumns.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// While a column button is dragged over free panel space, it is moved to child index 0.
        /// Clearing source after the first move means the reorder happens once per drag.
        /// </summary>
        private void panelColumns_DragOver(object sender, DragEventArgs e)
        {
            if (this.IsDragButton)
            {
                var index = this.panelColumns.Controls.GetChildIndex(this.SourceButton);
                // The button is already at index 0, so there is nothing to move.
                if (index == 0)
                    return;

                this.panelColumns.Controls.SetChildIndex(SourceButton, 0);
                this.source = null;
            }
        }

        /// <summary>
        /// A column dropped onto an existing button creates a new button. That button is then moved
        /// to the target's child index, so it is laid out next to the button it was dropped on
        /// instead of at the end.
        /// </summary>
        void button_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
            var currButton = sender as Button;

            if (this.IsDragDataColumn)
            {
                var dragButton = CreateColumnButton(SourceDataColumn);
                var currIndex = this.panelColumns.Controls.GetChildIndex(currButton);
                this.panelColumns.Controls.SetChildIndex(dragButton, currIndex);
            }

            this.source = null;
            currButton.FlatStyle = FlatStyle.Standard;
        }

        /// <summary>
        /// Reorders while a column button is dragged over another button: the dragged button takes
        /// the hovered button's child index when the hovered button lies to its left or right on
        /// screen.
        /// </summary>
        void button_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
            var currButton = sender as Button;

            // Hovering over the dragged button itself changes nothing.
            if (currButton == SourceButton)
                return;

            if (this.IsDragButton)
            {                
                if (currButton.Right < this.SourceButton.Right)
                {
                    var currIndex = this.panelColumns.Controls.GetChildIndex(currButton);
                    this.panelColumns.Controls.SetChildIndex(SourceButton, currIndex);
                }
                else if (currButton.Left > this.SourceButton.Left)
                {
                    var currIndex = this.panelColumns.Controls.GetChildIndex(currButton);
                    this.panelColumns.Controls.SetChildIndex(SourceButton, currIndex);
                }                
            }
        }

        /// <summary>
        /// Turns the hovered button flat as a drop hint, but only for columns dragged from the
        /// tree.
        /// </summary>
        void button_DragEnter(object sender, DragEventArgs e)
        {
            Button currButton = sender as Button;
            if (this.IsDragDataColumn)
            {   
                currButton.FlatStyle = FlatStyle.Flat;
            }
        }

        /// <summary>
        /// Restores both the button's style and the panel border when the drag leaves the button.
        /// </summary>
        void button_DragLeave(object sender, EventArgs e)
        {
            Button currButton = sender as Button;
            this.panelColumns.BorderStyle = BorderStyle.None;
            currButton.FlatStyle = FlatStyle.Standard;
        }

        void button_MouseDown(object sender, MouseEventArgs e)
        {
            this.startPosition = Cursor.Position;
        }

        /// <summary>
        /// A click that never became a drag clears any stale payload.
        /// </summary>
        void button_MouseUp(object sender, MouseEventArgs e)
        {
            this.source = null;
        }

        /// <summary>
        /// Starts dragging a column button once the left button is held and the cursor has moved
        /// more than 10 pixels (horizontal plus vertical distance) from the mouse-down point; for
        /// example, 6 right and 5 down gives 11 and starts the drag.
        /// </summary>
        void button_MouseMove(object sender, MouseEventArgs e)
        {
            Button currButton = sender as Button;

            if ((e.Button & MouseButtons.Left) > 0 &
                (Math.Abs(Cursor.Position.X - this.startPosition.X) + (Math.Abs(Cursor.Position.Y - this.startPosition.Y)) > 10))
            {
                this.source = currButton;
                // The payload is the button's tag string, while source keeps the Button itself for
                // the reorder handlers.
                currButton.DoDragDrop(currButton.Tag as string, DragDropEffects.Move);
            }
        }

        private bool IsDragButton
        {
            get { return this.SourceButton != null; }
        }

        private bool IsDragDataColumn
        {
            get { return this.SourceDataColumn != null; }
        }
        /// <summary>
        /// 当前控件的tag，如果这个tag类型是button
        /// The tag of current control, if the tage type is button
        /// </summary>
        private Button SourceButton
        {
            get { return this.source as Button; }
        }
        /// <summary>
        /// 当前控件的tag，如果这个tag类型是StiDataColumn
        /// The tag of current control，if the tage type is StiDataColumn
        /// </summary>
        private StiDataColumn SourceDataColumn
        {
            get { return this.source as StiDataColumn; }
        }
        /// <summary>
        /// Returns the remembered colour, or assigns the next palette entry based on how many names
        /// already have colours. The first name gets Beige, the second PowderBlue, and the eighth
        /// wraps back to Beige (7 % 7 = 0).
        /// </summary>
        private Color GetColor(string dataSourceName)
        {
            var color = this.dataSourceNameToColor[dataSourceName];
            if (color == null)
            {
                color = this.colors[this.dataSourceNameToColor.Count % this.colors.Length];
                this.dataSourceNameToColor[dataSourceName] = color;
            }
            return (Color) color;
        }

        /// <summary>
        /// Builds the tag as "DataSourceName.ColumnName" without braces.
        /// </summary>
        private Button CreateColumnButton(StiDataColumn column)
        {
            return CreateColumnButton(string.Format("{0}.{1}", column.DataSource.Name, column.Name));
        }

        /// <summary>
        /// Creates a column button from a "Source.Column" string, which may be wrapped in braces.
        /// The tag keeps the raw string, the text shows only the column part, and the colour
        /// follows the data source part.
        /// </summary>
        private Button CreateColumnButton(string str)
        {
            var button = new Button();
            button.ContextMenu = this.CreateContextMenu(button);
            // Width 1 together with AutoSize lets the button shrink to fit its text.
            button.Width = 1;
            button.AutoSize = true;
            button.Dock = DockStyle.Left;
            button.Tag = str;
            button.Text = GetColumnName(str);
            button.UseVisualStyleBackColor = true;
            button.BackColor = this.GetColor(GetDataSourceName(str));
            button.AllowDrop = true;
            button.DragDrop += new DragEventHandler(button_DragDrop);
            button.DragOver += new DragEventHandler(button_DragOver);
            button.DragEnter += new DragEventHandler(button_DragEnter);
            button.DragLeave += new EventHandler(button_DragLeave);
            button.MouseDown += new MouseEventHandler(button_MouseDown);
            button.MouseUp += new MouseEventHandler(button_MouseUp);
            button.MouseMove += new MouseEventHandler(button_MouseMove);
            button.Click += new EventHandler(button_Click);

            this.toolTip1.SetToolTip(button, GetToolTip(str));

            this.panelColumns.Controls.Add(button);
            // Controls docked Left are laid out in reverse child order, so putting the new button
            // at index 0 places it to the right of the existing ones; buttons therefore appear
            // left to right in creation order.
            this.panelColumns.Controls.SetChildIndex(button, 0);

            return button;
        }

        /// <summary>
        /// Builds a one-item Delete menu whose item's Tag holds the button, so the click handler
        /// knows which button to remove.
        /// </summary>
        private ContextMenu CreateContextMenu(Button button)
        {
            var contextMenu = new ContextMenu();
            var mi = new MenuItem {Text = "Delete", Tag = button};
            mi.Click += new EventHandler(XDataForm_Click);
            contextMenu.MenuItems.Add(mi);
            return contextMenu;

        }

        void XDataForm_Click(object sender, EventArgs e)
        {
            var mi = sender as MenuItem;
            panelColumns.Controls.Remove(mi.Tag as Button);
        }

        /// <summary>
        /// A left click opens the button's context menu just below the button.
        /// </summary>
        void button_Click(object sender, EventArgs e)
        {
            var button = sender as Button;
            button.ContextMenu.Show(button, new Point(0, button.Height));
        }

        /// <summary>
        /// Adds a display-only button for a data source, coloured like that source's column
        /// buttons. It gets no drag or menu handlers.
        /// </summary>
        private void CreateDataSourceButton(StiDataSource dataSource)
        {
            var button = new Button();
            button.Width = 1;
            button.AutoSize = true;
            button.Dock = DockStyle.Left;
            button.Tag = dataSource;
            button.Text = dataSource.Name;
            button.UseVisualStyleBackColor = true;
            button.BackColor = this.GetColor(dataSource.Name);

            this.panelDataSources.Controls.Add(button);
            this.panelDataSources.Controls.SetChildIndex(button, 0);
        }

        /// <summary>
        /// 解析databand，并将这个databand中的控件放入panelColumns
        /// The method parse databand, put all the controls in thsi databand into panelColumns
        /// </summary>
        /// <param name="dataBand"></param>
        private void ParseDataBand(StiDataBand dataBand)
        {
            // The tree is filled first, so it is populated even when the band has no data source
            // or text components.
            BuildDictionary(dataBand);

            //寻找databand所绑定的数据源
            //Search the binded datasource of the databand
            if (dataBand.DataSource != null)
            {
                CreateDataSourceButton(dataBand.DataSource);
            }

            // Sorting by Top and then Left gives reading order (rows top to bottom, left to right
            // within a row), which becomes the left-to-right order of the buttons.
            var allComponents = dataBand
                .GetComponents()
                .ToList()
                .OrderBy(c => c.Top)
                .ThenBy(c => c.Left)
                .ToList();

            var columnButtons = allComponents
                .Where(c => c is StiText)
                .Cast<StiText>()
                .ToList();

            columnButtons.ForEach(c =>
            {
                // The text expression, for example "{Customers.Name}", becomes the button's tag as
                // is.
                this.CreateColumnButton(c.Text.Value);
            });
        }

        /// <summary>
        /// 将数据库中列的名字放入treeView中
        /// Put all the columns' names of datesource into treeview
        /// </summary>
        /// <param name="databand"></param>
        private void BuildDictionary(StiDataBand databand)
        {
            var report = databand.Report;
            // Data sources and, within each one, their columns are listed alphabetically. Image
            // index 0 marks a data source and 1 marks a column, matching the keys in imageList1.
            foreach (var dataSource in report.Dictionary.DataSources.ToList().OrderBy(d => d.Name).ToList())
            {
                var dataSourceNode = new TreeNode(dataSource.Name, 0, 0) { Tag = dataSource };
                this.treeViewData.Nodes.Add(dataSourceNode);

                dataSource
                    .Columns
                    .ToList()
                    .OrderBy(c => c.Name)
                    .ToList()
                    .ForEach(column =>
                                 {
                                     var columnNode = new TreeNode(column.Name, 1, 1) { Tag = column };
                                     dataSourceNode.Nodes.Add(columnNode);
                                 });
            }

            treeViewData.ExpandAll();
        }

        /// <summary>
        /// Strips all braces and returns the text after the first dot: "{Customers.Name}" gives
        /// "Name", and "A.B.C" gives "B.C". Text with no dot is returned whole.
        /// </summary>
        private string GetColumnName(string str)
        {
            str = str.Replace("{", "").Replace("}", "");
            var p = str.IndexOf(".", StringComparison.Ordinal);
            if (p != -1)
                return str.Substring(p + 1);
            return str;
        }

        /// <summary>
        /// Like GetColumnName but also removes spaces and returns the part before the first dot: "{
        /// Orders.Id }" gives "Orders".
        /// </summary>
        private string GetDataSourceName(string str)
        {
            str = str.Replace("{", "").Replace("}", "").Replace(" ", "");
            var p = str.IndexOf(".", StringComparison.Ordinal);
            if (p != -1)
                return str.Substring(0, p);
            else
                return str;
        }

        private string GetToolTip(string str)
        {
            return str.Replace("{", "").Replace("}", "");
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Escape closes the form. KeyPreview is enabled, so the key reaches this handler even when
        /// a child control has focus.
        /// </summary>
        private void XDataForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }
        #endregion
    }
}

/*
 * Builds the table tab of the designer ribbon as a user control with three bars, laid out left to
 * right: Table (a Select drop-down plus Distribute Rows/Columns), Rows and Columns (a Delete
 * drop-down plus four Insert buttons), and Table Styles (a gallery of style buttons). The
 * constructor first builds every item in InitializeComponent and then tags each style button with
 * a built-in table style, so a handler can read the chosen style from the clicked item's Tag. No
 * click handlers are attached in this class; the items are public fields so code outside it can
 * reach them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.Table;


namespace Stimulsoft.Report.Design.Ribbon
{
    // The table's built-in style (not the report's table style Stimulsoft.Report.StiTableStyle, which this namespace
    // would find first).
    using StiTableStyle = Stimulsoft.Report.Components.Table.StiTableStyle;

	[ToolboxItem(false)]
	[Browsable(false)]
    public class StiTableRibbonUserControl : System.Windows.Forms.UserControl
    {		
        #region Fields
        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Second bar, at x 219: holds biDelete and the four Insert buttons; biInsertAbove begins a
        /// new group, which separates it from Delete.
        /// </summary>
        public Stimulsoft.Controls.Win.DotNetBar.RibbonBar ribbonBarRowsColumns;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDeleteColumns;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDeleteRows;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDeleteTable;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biInsertAbove;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biInsertBelow;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biInsertLeft;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biInsertRight;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biSelectColumn;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biSelectRow;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biSelectTable;
        /// <summary>
        /// First bar, at x 13: holds biSelect, the lSeparator label that starts a new group, and
        /// itemContainer1, which stacks the two Distribute buttons vertically.
        /// </summary>
        public Stimulsoft.Controls.Win.DotNetBar.RibbonBar ribbonBarTable;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDistributeColumns;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDistributeRows;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer1;
        private Stimulsoft.Controls.Win.DotNetBar.LabelItem lSeparator;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer2;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer icPlainTables;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer icPlainTables1;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer icBuiltIn;
        /// <summary>
        /// Third bar, at x 479, 615 pixels wide: its only item is galleryContainer1.
        /// </summary>
        public Stimulsoft.Controls.Win.DotNetBar.RibbonBar ribbonBarTableStyles;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer3;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer4;
        /// <summary>
        /// Style buttons are named biButtonR_N: R picks the gallery row container (1, 3, 4 or 5)
        /// and N its position 1 to 9, and SetTagButtons tags each with StiTableStyle.StyleRN, so
        /// biButton4_7 carries Style47.
        /// </summary>
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton1_1;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton4_1;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton4_2;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton4_3;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton4_4;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton4_6;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton4_7;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton4_5;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton5_1;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton5_2;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton5_3;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton5_4;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton5_5;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton5_6;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton5_7;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton1_2;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton4_8;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton4_9;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton5_8;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton5_9;
        /// <summary>
        /// Holds itemContainer2, which stacks rows vertically in this order: Plain Tables label,
        /// None button, row 1, Built-In label, row 3, row 4, row 5.
        /// </summary>
        public Stimulsoft.Controls.Win.DotNetBar.GalleryContainer galleryContainer1;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton1_3;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton1_4;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton1_5;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton1_6;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton1_7;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton1_8;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton1_9;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer icBuiltIn2;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton3_1;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton3_2;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton3_3;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton3_4;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton3_5;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton3_6;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton3_7;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton3_8;
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton3_9;
        /// <summary>
        /// Drop-down parent with AutoExpandOnClick set; its sub-items are Select Column, Select Row
        /// and Select Table.
        /// </summary>
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biSelect;
        /// <summary>
        /// Drop-down parent with AutoExpandOnClick set; its sub-items are Delete Columns, Delete
        /// Rows and Delete Table.
        /// </summary>
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDelete;
        public Stimulsoft.Controls.Win.DotNetBar.LabelItem liPlainTables;
        public Stimulsoft.Controls.Win.DotNetBar.LabelItem liBuiltIn;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer icPlainTables0;
        /// <summary>
        /// The None button alone in icPlainTables0; SetTagButtons gives it no Tag, so it stays the
        /// only gallery button without a style value.
        /// </summary>
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biButton0;
        #endregion

		#region Methods
        public StiTableRibbonUserControl()
        {
            // Must run before SetTagButtons, which dereferences the button fields created here;
            // reversing the two calls would throw a NullReferenceException.
            this.InitializeComponent();
			this.SetTagButtons();
        }
	    
		
		/// <summary>
		/// Stores one StiTableStyle value in the Tag of each of the 36 row buttons, four rows of
		/// nine; the value's digits match the button's name, so renaming or adding a button needs a
		/// matching line here.
		/// </summary>
		private void SetTagButtons()
		{
            this.biButton1_1.Tag = StiTableStyle.Style11;
			this.biButton1_2.Tag = StiTableStyle.Style12;
			this.biButton1_3.Tag = StiTableStyle.Style13;
			this.biButton1_4.Tag = StiTableStyle.Style14;
			this.biButton1_5.Tag = StiTableStyle.Style15;
			this.biButton1_6.Tag = StiTableStyle.Style16;
			this.biButton1_7.Tag = StiTableStyle.Style17;
			this.biButton1_8.Tag = StiTableStyle.Style18;
			this.biButton1_9.Tag = StiTableStyle.Style19;

			// Row 3 is filled second here, and it is also the first row shown under the Built-In
			// label, ahead of rows 4 and 5.
			this.biButton3_1.Tag = StiTableStyle.Style31;
			this.biButton3_2.Tag = StiTableStyle.Style32;
			this.biButton3_3.Tag = StiTableStyle.Style33;
			this.biButton3_4.Tag = StiTableStyle.Style34;
			this.biButton3_5.Tag = StiTableStyle.Style35;
			this.biButton3_6.Tag = StiTableStyle.Style36;
			this.biButton3_7.Tag = StiTableStyle.Style37;
			this.biButton3_8.Tag = StiTableStyle.Style38;
			this.biButton3_9.Tag = StiTableStyle.Style39;

			this.biButton4_1.Tag = StiTableStyle.Style41;
			this.biButton4_2.Tag = StiTableStyle.Style42;
			this.biButton4_3.Tag = StiTableStyle.Style43;
			this.biButton4_4.Tag = StiTableStyle.Style44;
			this.biButton4_5.Tag = StiTableStyle.Style45;
			this.biButton4_6.Tag = StiTableStyle.Style46;
			this.biButton4_7.Tag = StiTableStyle.Style47;
			this.biButton4_8.Tag = StiTableStyle.Style48;
			this.biButton4_9.Tag = StiTableStyle.Style49;

			this.biButton5_1.Tag = StiTableStyle.Style51;
			this.biButton5_2.Tag = StiTableStyle.Style52;
			this.biButton5_3.Tag = StiTableStyle.Style53;
			this.biButton5_4.Tag = StiTableStyle.Style54;
			this.biButton5_5.Tag = StiTableStyle.Style55;
			this.biButton5_6.Tag = StiTableStyle.Style56;
			this.biButton5_7.Tag = StiTableStyle.Style57;
			this.biButton5_8.Tag = StiTableStyle.Style58;
			this.biButton5_9.Tag = StiTableStyle.Style59;		
		}

        /// <summary>
        /// Standard designer disposal: child components are released only on an explicit Dispose
        /// (disposing true), while base.Dispose runs on every path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates all items, then sets their properties between SuspendLayout and
        /// ResumeLayout(false) so the control is not laid out while half built. Each image comes
        /// from this class's resource file under the key "&lt;item name&gt;.Image", so renaming an
        /// item also means renaming its resource entry. Captions are fixed English literals.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiTableRibbonUserControl));
            this.ribbonBarRowsColumns = new Stimulsoft.Controls.Win.DotNetBar.RibbonBar();
            this.biDelete = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDeleteColumns = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDeleteRows = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDeleteTable = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biInsertAbove = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biInsertBelow = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biInsertLeft = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biInsertRight = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.ribbonBarTable = new Stimulsoft.Controls.Win.DotNetBar.RibbonBar();
            this.biSelect = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biSelectColumn = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biSelectRow = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biSelectTable = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.lSeparator = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.itemContainer1 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biDistributeRows = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDistributeColumns = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.ribbonBarTableStyles = new Stimulsoft.Controls.Win.DotNetBar.RibbonBar();
            this.galleryContainer1 = new Stimulsoft.Controls.Win.DotNetBar.GalleryContainer();
            this.itemContainer2 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.icPlainTables = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.liPlainTables = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.icPlainTables1 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biButton1_1 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton1_2 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton1_3 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton1_4 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton1_5 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton1_6 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton1_7 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton1_8 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton1_9 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.icBuiltIn = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.liBuiltIn = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.itemContainer3 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biButton4_1 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton4_2 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton4_3 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton4_4 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton4_5 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton4_6 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton4_7 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton4_8 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton4_9 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.icBuiltIn2 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biButton3_1 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton3_2 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton3_3 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton3_4 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton3_5 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton3_6 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton3_7 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton3_8 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton3_9 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.itemContainer4 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biButton5_1 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton5_2 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton5_3 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton5_4 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton5_5 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton5_6 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton5_7 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton5_8 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biButton5_9 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.icPlainTables0 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biButton0 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.SuspendLayout();
            // 
            // ribbonBarRowsColumns
            // 
            this.ribbonBarRowsColumns.AutoOverflowEnabled = true;
            this.ribbonBarRowsColumns.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biDelete,
            this.biInsertAbove,
            this.biInsertBelow,
            this.biInsertLeft,
            this.biInsertRight});
            this.ribbonBarRowsColumns.Location = new System.Drawing.Point(219, 12);
            this.ribbonBarRowsColumns.MenuFocus = false;
            this.ribbonBarRowsColumns.Name = "ribbonBarRowsColumns";
            this.ribbonBarRowsColumns.Size = new System.Drawing.Size(254, 102);
            this.ribbonBarRowsColumns.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarRowsColumns.TabIndex = 0;
            this.ribbonBarRowsColumns.Text = "Rows and Columns";
            // 
            // biDelete
            // 
            this.biDelete.AutoExpandOnClick = true;
            this.biDelete.Image = ((System.Drawing.Image)(resources.GetObject("biDelete.Image")));
            this.biDelete.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biDelete.ImagePaddingHorizontal = 8;
            this.biDelete.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biDelete.Name = "biDelete";
            this.biDelete.PopupPositionAdjusted = false;
            this.biDelete.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biDeleteColumns,
            this.biDeleteRows,
            this.biDeleteTable});
            this.biDelete.SubItemsExpandWidth = 14;
            this.biDelete.Text = "Delete";
            // 
            // biDeleteColumns
            // 
            this.biDeleteColumns.Image = ((System.Drawing.Image)(resources.GetObject("biDeleteColumns.Image")));
            this.biDeleteColumns.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biDeleteColumns.ImagePaddingHorizontal = 8;
            this.biDeleteColumns.Name = "biDeleteColumns";
            this.biDeleteColumns.PopupPositionAdjusted = false;
            this.biDeleteColumns.Text = "Delete Columns";
            // 
            // biDeleteRows
            // 
            this.biDeleteRows.Image = ((System.Drawing.Image)(resources.GetObject("biDeleteRows.Image")));
            this.biDeleteRows.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biDeleteRows.ImagePaddingHorizontal = 8;
            this.biDeleteRows.Name = "biDeleteRows";
            this.biDeleteRows.PopupPositionAdjusted = false;
            this.biDeleteRows.Text = "Delete Rows";
            // 
            // biDeleteTable
            // 
            this.biDeleteTable.Image = ((System.Drawing.Image)(resources.GetObject("biDeleteTable.Image")));
            this.biDeleteTable.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biDeleteTable.ImagePaddingHorizontal = 8;
            this.biDeleteTable.Name = "biDeleteTable";
            this.biDeleteTable.PopupPositionAdjusted = false;
            this.biDeleteTable.Text = "Delete Table";
            // 
            // biInsertAbove
            // 
            this.biInsertAbove.BeginGroup = true;
            this.biInsertAbove.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertAbove.Image = ((System.Drawing.Image)(resources.GetObject("biInsertAbove.Image")));
            this.biInsertAbove.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biInsertAbove.ImagePaddingHorizontal = 8;
            this.biInsertAbove.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biInsertAbove.Name = "biInsertAbove";
            this.biInsertAbove.PopupPositionAdjusted = false;
            this.biInsertAbove.SubItemsExpandWidth = 14;
            this.biInsertAbove.Text = "Insert Above";
            // 
            // biInsertBelow
            // 
            this.biInsertBelow.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biInsertBelow.Image = ((System.Drawing.Image)(resources.GetObject("biInsertBelow.Image")));
            this.biInsertBelow.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biInsertBelow.ImagePaddingHorizontal = 8;
            this.biInsertBelow.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biInsertBelow.Name = "biInsertBelow";
            this.biInsertBelow.PopupPositionAdjusted = false;
            this.biInsertBelow.SubItemsExpandWidth = 14;
            this.biInsertBelow.Text = "Insert Below";
            // 
            // biInsertLeft
            // 
            this.biInsertLeft.Image = ((System.Drawing.Image)(resources.GetObject("biInsertLeft.Image")));
            this.biInsertLeft.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biInsertLeft.ImagePaddingHorizontal = 8;
            this.biInsertLeft.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biInsertLeft.Name = "biInsertLeft";
            this.biInsertLeft.PopupPositionAdjusted = false;
            this.biInsertLeft.SubItemsExpandWidth = 14;
            this.biInsertLeft.Text = "Insert Left";
            // 
            // biInsertRight
            // 
            this.biInsertRight.Image = ((System.Drawing.Image)(resources.GetObject("biInsertRight.Image")));
            this.biInsertRight.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biInsertRight.ImagePaddingHorizontal = 8;
            this.biInsertRight.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biInsertRight.Name = "biInsertRight";
            this.biInsertRight.PopupPositionAdjusted = false;
            this.biInsertRight.SubItemsExpandWidth = 14;
            this.biInsertRight.Text = "Insert Right";
            // 
            // ribbonBarTable
            // 
            this.ribbonBarTable.AutoOverflowEnabled = true;
            this.ribbonBarTable.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biSelect,
            this.lSeparator,
            this.itemContainer1});
            this.ribbonBarTable.Location = new System.Drawing.Point(13, 12);
            this.ribbonBarTable.MenuFocus = false;
            this.ribbonBarTable.Name = "ribbonBarTable";
            this.ribbonBarTable.Size = new System.Drawing.Size(200, 102);
            this.ribbonBarTable.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarTable.TabIndex = 1;
            this.ribbonBarTable.Text = "Table";
            // 
            // biSelect
            // 
            this.biSelect.AutoExpandOnClick = true;
            this.biSelect.Image = ((System.Drawing.Image)(resources.GetObject("biSelect.Image")));
            this.biSelect.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biSelect.ImagePaddingHorizontal = 8;
            this.biSelect.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biSelect.Name = "biSelect";
            this.biSelect.PopupPositionAdjusted = false;
            this.biSelect.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biSelectColumn,
            this.biSelectRow,
            this.biSelectTable});
            this.biSelect.SubItemsExpandWidth = 14;
            this.biSelect.Text = "Select";
            // 
            // biSelectColumn
            // 
            this.biSelectColumn.Image = ((System.Drawing.Image)(resources.GetObject("biSelectColumn.Image")));
            this.biSelectColumn.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biSelectColumn.ImagePaddingHorizontal = 8;
            this.biSelectColumn.Name = "biSelectColumn";
            this.biSelectColumn.PopupPositionAdjusted = false;
            this.biSelectColumn.Text = "Select Column";
            // 
            // biSelectRow
            // 
            this.biSelectRow.Image = ((System.Drawing.Image)(resources.GetObject("biSelectRow.Image")));
            this.biSelectRow.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biSelectRow.ImagePaddingHorizontal = 8;
            this.biSelectRow.Name = "biSelectRow";
            this.biSelectRow.PopupPositionAdjusted = false;
            this.biSelectRow.Text = "Select Row";
            // 
            // biSelectTable
            // 
            this.biSelectTable.Image = ((System.Drawing.Image)(resources.GetObject("biSelectTable.Image")));
            this.biSelectTable.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biSelectTable.ImagePaddingHorizontal = 8;
            this.biSelectTable.Name = "biSelectTable";
            this.biSelectTable.PopupPositionAdjusted = false;
            this.biSelectTable.Text = "Select Table";
            // 
            // lSeparator
            // 
            this.lSeparator.BeginGroup = true;
            this.lSeparator.Name = "lSeparator";
            // 
            // itemContainer1
            // 
            this.itemContainer1.HorizontalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eHorizontalItemsAlignment.Center;
            this.itemContainer1.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.MultiLine = true;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biDistributeRows,
            this.biDistributeColumns});
            this.itemContainer1.VerticalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eVerticalItemsAlignment.Middle;
            // 
            // biDistributeRows
            // 
            this.biDistributeRows.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biDistributeRows.Image = ((System.Drawing.Image)(resources.GetObject("biDistributeRows.Image")));
            this.biDistributeRows.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biDistributeRows.ImagePaddingHorizontal = 8;
            this.biDistributeRows.Name = "biDistributeRows";
            this.biDistributeRows.PopupPositionAdjusted = false;
            this.biDistributeRows.SubItemsExpandWidth = 14;
            this.biDistributeRows.Text = "Distribute Rows";
            // 
            // biDistributeColumns
            // 
            this.biDistributeColumns.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biDistributeColumns.Image = ((System.Drawing.Image)(resources.GetObject("biDistributeColumns.Image")));
            this.biDistributeColumns.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biDistributeColumns.ImagePaddingHorizontal = 8;
            this.biDistributeColumns.Name = "biDistributeColumns";
            this.biDistributeColumns.PopupPositionAdjusted = true;
            this.biDistributeColumns.Stretch = true;
            this.biDistributeColumns.SubItemsExpandWidth = 14;
            this.biDistributeColumns.Text = "Distribute Columns";
            // 
            // ribbonBarTableStyles
            // 
            this.ribbonBarTableStyles.AutoOverflowEnabled = true;
            this.ribbonBarTableStyles.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.galleryContainer1});
            this.ribbonBarTableStyles.Location = new System.Drawing.Point(479, 12);
            this.ribbonBarTableStyles.MenuFocus = false;
            this.ribbonBarTableStyles.Name = "ribbonBarTableStyles";
            this.ribbonBarTableStyles.Size = new System.Drawing.Size(615, 102);
            this.ribbonBarTableStyles.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarTableStyles.TabIndex = 2;
            this.ribbonBarTableStyles.Text = "Table Styles";
            // 
            // galleryContainer1
            // 
            this.galleryContainer1.MinimumSize = new System.Drawing.Size(58, 58);
            this.galleryContainer1.Name = "galleryContainer1";
            this.galleryContainer1.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer2});
            // 
            // itemContainer2
            // 
            this.itemContainer2.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.icPlainTables,
            this.icPlainTables0,
            this.icPlainTables1,
            this.icBuiltIn,
            this.icBuiltIn2,
            this.itemContainer3,
            this.itemContainer4});
            // 
            // icPlainTables
            // 
            this.icPlainTables.Name = "icPlainTables";
            this.icPlainTables.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.liPlainTables});
            // 
            // liPlainTables
            // 
            this.liPlainTables.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.liPlainTables.ForeColor = System.Drawing.Color.DimGray;
            this.liPlainTables.Name = "liPlainTables";
            this.liPlainTables.Text = "Plain Tables";
            // 
            // icPlainTables1
            // 
            this.icPlainTables1.Name = "icPlainTables1";
            this.icPlainTables1.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biButton1_1,
            this.biButton1_2,
            this.biButton1_3,
            this.biButton1_4,
            this.biButton1_5,
            this.biButton1_6,
            this.biButton1_7,
            this.biButton1_8,
            this.biButton1_9});
            // 
            // biButton1_1
            // 
            this.biButton1_1.Image = ((System.Drawing.Image)(resources.GetObject("biButton1_1.Image")));
            this.biButton1_1.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton1_1.ImagePaddingHorizontal = 8;
            this.biButton1_1.Name = "biButton1_1";
            this.biButton1_1.PopupPositionAdjusted = false;
            // 
            // biButton1_2
            // 
            this.biButton1_2.Image = ((System.Drawing.Image)(resources.GetObject("biButton1_2.Image")));
            this.biButton1_2.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton1_2.ImagePaddingHorizontal = 8;
            this.biButton1_2.Name = "biButton1_2";
            this.biButton1_2.PopupPositionAdjusted = false;
            // 
            // biButton1_3
            // 
            this.biButton1_3.Image = ((System.Drawing.Image)(resources.GetObject("biButton1_3.Image")));
            this.biButton1_3.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton1_3.ImagePaddingHorizontal = 8;
            this.biButton1_3.Name = "biButton1_3";
            this.biButton1_3.PopupPositionAdjusted = false;
            // 
            // biButton1_4
            // 
            this.biButton1_4.Image = ((System.Drawing.Image)(resources.GetObject("biButton1_4.Image")));
            this.biButton1_4.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton1_4.ImagePaddingHorizontal = 8;
            this.biButton1_4.Name = "biButton1_4";
            this.biButton1_4.PopupPositionAdjusted = false;
            // 
            // biButton1_5
            // 
            this.biButton1_5.Image = ((System.Drawing.Image)(resources.GetObject("biButton1_5.Image")));
            this.biButton1_5.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton1_5.ImagePaddingHorizontal = 8;
            this.biButton1_5.Name = "biButton1_5";
            this.biButton1_5.PopupPositionAdjusted = false;
            // 
            // biButton1_6
            // 
            this.biButton1_6.Image = ((System.Drawing.Image)(resources.GetObject("biButton1_6.Image")));
            this.biButton1_6.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton1_6.ImagePaddingHorizontal = 8;
            this.biButton1_6.Name = "biButton1_6";
            this.biButton1_6.PopupPositionAdjusted = false;
            // 
            // biButton1_7
            // 
            this.biButton1_7.Image = ((System.Drawing.Image)(resources.GetObject("biButton1_7.Image")));
            this.biButton1_7.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton1_7.ImagePaddingHorizontal = 8;
            this.biButton1_7.Name = "biButton1_7";
            this.biButton1_7.PopupPositionAdjusted = false;
            // 
            // biButton1_8
            // 
            this.biButton1_8.Image = ((System.Drawing.Image)(resources.GetObject("biButton1_8.Image")));
            this.biButton1_8.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton1_8.ImagePaddingHorizontal = 8;
            this.biButton1_8.Name = "biButton1_8";
            this.biButton1_8.PopupPositionAdjusted = false;
            this.biButton1_8.Text = "buttonItem6";
            // 
            // biButton1_9
            // 
            this.biButton1_9.Image = ((System.Drawing.Image)(resources.GetObject("biButton1_9.Image")));
            this.biButton1_9.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton1_9.ImagePaddingHorizontal = 8;
            this.biButton1_9.Name = "biButton1_9";
            this.biButton1_9.PopupPositionAdjusted = false;
            // 
            // icBuiltIn
            // 
            this.icBuiltIn.Name = "icBuiltIn";
            this.icBuiltIn.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.liBuiltIn});
            // 
            // liBuiltIn
            // 
            this.liBuiltIn.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.liBuiltIn.ForeColor = System.Drawing.Color.DimGray;
            this.liBuiltIn.Name = "liBuiltIn";
            this.liBuiltIn.Text = "Built-In";
            // 
            // itemContainer3
            // 
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biButton4_1,
            this.biButton4_2,
            this.biButton4_3,
            this.biButton4_4,
            this.biButton4_5,
            this.biButton4_6,
            this.biButton4_7,
            this.biButton4_8,
            this.biButton4_9});
            // 
            // biButton4_1
            // 
            this.biButton4_1.Image = ((System.Drawing.Image)(resources.GetObject("biButton4_1.Image")));
            this.biButton4_1.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton4_1.ImagePaddingHorizontal = 8;
            this.biButton4_1.Name = "biButton4_1";
            this.biButton4_1.PopupPositionAdjusted = false;
            // 
            // biButton4_2
            // 
            this.biButton4_2.Image = ((System.Drawing.Image)(resources.GetObject("biButton4_2.Image")));
            this.biButton4_2.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton4_2.ImagePaddingHorizontal = 8;
            this.biButton4_2.Name = "biButton4_2";
            this.biButton4_2.PopupPositionAdjusted = false;
            // 
            // biButton4_3
            // 
            this.biButton4_3.Image = ((System.Drawing.Image)(resources.GetObject("biButton4_3.Image")));
            this.biButton4_3.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton4_3.ImagePaddingHorizontal = 8;
            this.biButton4_3.Name = "biButton4_3";
            this.biButton4_3.PopupPositionAdjusted = false;
            // 
            // biButton4_4
            // 
            this.biButton4_4.Image = ((System.Drawing.Image)(resources.GetObject("biButton4_4.Image")));
            this.biButton4_4.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton4_4.ImagePaddingHorizontal = 8;
            this.biButton4_4.Name = "biButton4_4";
            this.biButton4_4.PopupPositionAdjusted = false;
            // 
            // biButton4_5
            // 
            this.biButton4_5.Image = ((System.Drawing.Image)(resources.GetObject("biButton4_5.Image")));
            this.biButton4_5.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton4_5.ImagePaddingHorizontal = 8;
            this.biButton4_5.Name = "biButton4_5";
            this.biButton4_5.PopupPositionAdjusted = false;
            // 
            // biButton4_6
            // 
            this.biButton4_6.Image = ((System.Drawing.Image)(resources.GetObject("biButton4_6.Image")));
            this.biButton4_6.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton4_6.ImagePaddingHorizontal = 8;
            this.biButton4_6.Name = "biButton4_6";
            this.biButton4_6.PopupPositionAdjusted = false;
            // 
            // biButton4_7
            // 
            this.biButton4_7.Image = ((System.Drawing.Image)(resources.GetObject("biButton4_7.Image")));
            this.biButton4_7.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton4_7.ImagePaddingHorizontal = 8;
            this.biButton4_7.Name = "biButton4_7";
            this.biButton4_7.PopupPositionAdjusted = false;
            this.biButton4_7.Text = "buttonItem47";
            // 
            // biButton4_8
            // 
            this.biButton4_8.Image = ((System.Drawing.Image)(resources.GetObject("biButton4_8.Image")));
            this.biButton4_8.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton4_8.ImagePaddingHorizontal = 8;
            this.biButton4_8.Name = "biButton4_8";
            this.biButton4_8.PopupPositionAdjusted = false;
            // 
            // biButton4_9
            // 
            this.biButton4_9.Image = ((System.Drawing.Image)(resources.GetObject("biButton4_9.Image")));
            this.biButton4_9.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton4_9.ImagePaddingHorizontal = 8;
            this.biButton4_9.Name = "biButton4_9";
            this.biButton4_9.PopupPositionAdjusted = false;
            // 
            // icBuiltIn2
            // 
            this.icBuiltIn2.Name = "icBuiltIn2";
            this.icBuiltIn2.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biButton3_1,
            this.biButton3_2,
            this.biButton3_3,
            this.biButton3_4,
            this.biButton3_5,
            this.biButton3_6,
            this.biButton3_7,
            this.biButton3_8,
            this.biButton3_9});
            // 
            // biButton3_1
            // 
            this.biButton3_1.Image = ((System.Drawing.Image)(resources.GetObject("biButton3_1.Image")));
            this.biButton3_1.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton3_1.ImagePaddingHorizontal = 8;
            this.biButton3_1.Name = "biButton3_1";
            this.biButton3_1.PopupPositionAdjusted = false;
            // 
            // biButton3_2
            // 
            this.biButton3_2.Image = ((System.Drawing.Image)(resources.GetObject("biButton3_2.Image")));
            this.biButton3_2.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton3_2.ImagePaddingHorizontal = 8;
            this.biButton3_2.Name = "biButton3_2";
            this.biButton3_2.PopupPositionAdjusted = false;
            // 
            // biButton3_3
            // 
            this.biButton3_3.Image = ((System.Drawing.Image)(resources.GetObject("biButton3_3.Image")));
            this.biButton3_3.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton3_3.ImagePaddingHorizontal = 8;
            this.biButton3_3.Name = "biButton3_3";
            this.biButton3_3.PopupPositionAdjusted = false;
            // 
            // biButton3_4
            // 
            this.biButton3_4.Image = ((System.Drawing.Image)(resources.GetObject("biButton3_4.Image")));
            this.biButton3_4.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton3_4.ImagePaddingHorizontal = 8;
            this.biButton3_4.Name = "biButton3_4";
            this.biButton3_4.PopupPositionAdjusted = false;
            // 
            // biButton3_5
            // 
            this.biButton3_5.Image = ((System.Drawing.Image)(resources.GetObject("biButton3_5.Image")));
            this.biButton3_5.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton3_5.ImagePaddingHorizontal = 8;
            this.biButton3_5.Name = "biButton3_5";
            this.biButton3_5.PopupPositionAdjusted = false;
            // 
            // biButton3_6
            // 
            this.biButton3_6.Image = ((System.Drawing.Image)(resources.GetObject("biButton3_6.Image")));
            this.biButton3_6.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton3_6.ImagePaddingHorizontal = 8;
            this.biButton3_6.Name = "biButton3_6";
            this.biButton3_6.PopupPositionAdjusted = false;
            // 
            // biButton3_7
            // 
            this.biButton3_7.Image = ((System.Drawing.Image)(resources.GetObject("biButton3_7.Image")));
            this.biButton3_7.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton3_7.ImagePaddingHorizontal = 8;
            this.biButton3_7.Name = "biButton3_7";
            this.biButton3_7.PopupPositionAdjusted = false;
            // 
            // biButton3_8
            // 
            this.biButton3_8.Image = ((System.Drawing.Image)(resources.GetObject("biButton3_8.Image")));
            this.biButton3_8.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton3_8.ImagePaddingHorizontal = 8;
            this.biButton3_8.Name = "biButton3_8";
            this.biButton3_8.PopupPositionAdjusted = false;
            // 
            // biButton3_9
            // 
            this.biButton3_9.Image = ((System.Drawing.Image)(resources.GetObject("biButton3_9.Image")));
            this.biButton3_9.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton3_9.ImagePaddingHorizontal = 8;
            this.biButton3_9.Name = "biButton3_9";
            this.biButton3_9.PopupPositionAdjusted = false;
            // 
            // itemContainer4
            // 
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biButton5_1,
            this.biButton5_2,
            this.biButton5_3,
            this.biButton5_4,
            this.biButton5_5,
            this.biButton5_6,
            this.biButton5_7,
            this.biButton5_8,
            this.biButton5_9});
            // 
            // biButton5_1
            // 
            this.biButton5_1.Image = ((System.Drawing.Image)(resources.GetObject("biButton5_1.Image")));
            this.biButton5_1.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton5_1.ImagePaddingHorizontal = 8;
            this.biButton5_1.Name = "biButton5_1";
            this.biButton5_1.PopupPositionAdjusted = false;
            // 
            // biButton5_2
            // 
            this.biButton5_2.Image = ((System.Drawing.Image)(resources.GetObject("biButton5_2.Image")));
            this.biButton5_2.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton5_2.ImagePaddingHorizontal = 8;
            this.biButton5_2.Name = "biButton5_2";
            this.biButton5_2.PopupPositionAdjusted = false;
            // 
            // biButton5_3
            // 
            this.biButton5_3.Image = ((System.Drawing.Image)(resources.GetObject("biButton5_3.Image")));
            this.biButton5_3.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton5_3.ImagePaddingHorizontal = 8;
            this.biButton5_3.Name = "biButton5_3";
            this.biButton5_3.PopupPositionAdjusted = false;
            // 
            // biButton5_4
            // 
            this.biButton5_4.Image = ((System.Drawing.Image)(resources.GetObject("biButton5_4.Image")));
            this.biButton5_4.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton5_4.ImagePaddingHorizontal = 8;
            this.biButton5_4.Name = "biButton5_4";
            this.biButton5_4.PopupPositionAdjusted = false;
            // 
            // biButton5_5
            // 
            this.biButton5_5.Image = ((System.Drawing.Image)(resources.GetObject("biButton5_5.Image")));
            this.biButton5_5.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton5_5.ImagePaddingHorizontal = 8;
            this.biButton5_5.Name = "biButton5_5";
            this.biButton5_5.PopupPositionAdjusted = false;
            // 
            // biButton5_6
            // 
            this.biButton5_6.Image = ((System.Drawing.Image)(resources.GetObject("biButton5_6.Image")));
            this.biButton5_6.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton5_6.ImagePaddingHorizontal = 8;
            this.biButton5_6.Name = "biButton5_6";
            this.biButton5_6.PopupPositionAdjusted = false;
            // 
            // biButton5_7
            // 
            this.biButton5_7.Image = ((System.Drawing.Image)(resources.GetObject("biButton5_7.Image")));
            this.biButton5_7.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton5_7.ImagePaddingHorizontal = 8;
            this.biButton5_7.Name = "biButton5_7";
            this.biButton5_7.PopupPositionAdjusted = false;
            // 
            // biButton5_8
            // 
            this.biButton5_8.Image = ((System.Drawing.Image)(resources.GetObject("biButton5_8.Image")));
            this.biButton5_8.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton5_8.ImagePaddingHorizontal = 8;
            this.biButton5_8.Name = "biButton5_8";
            this.biButton5_8.PopupPositionAdjusted = false;
            // 
            // biButton5_9
            // 
            this.biButton5_9.Image = ((System.Drawing.Image)(resources.GetObject("biButton5_9.Image")));
            this.biButton5_9.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton5_9.ImagePaddingHorizontal = 8;
            this.biButton5_9.Name = "biButton5_9";
            this.biButton5_9.PopupPositionAdjusted = false;
            // 
            // icPlainTables0
            // 
            this.icPlainTables0.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.icPlainTables0.Name = "icPlainTables0";
            this.icPlainTables0.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biButton0});
            // 
            // biButton0
            // 
            this.biButton0.Image = ((System.Drawing.Image)(resources.GetObject("biButton0.Image")));
            this.biButton0.ImageListSizeSelection = ((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection)(((Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListUserControl | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListParent)
                        | Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.ImageListDefault)));
            this.biButton0.ImagePaddingHorizontal = 8;
            this.biButton0.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biButton0.Name = "biButton0";
            this.biButton0.PopupPositionAdjusted = false;
            this.biButton0.Text = "None";
            // 
            // StiTableRibbonUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Controls.Add(this.ribbonBarTableStyles);
            this.Controls.Add(this.ribbonBarTable);
            this.Controls.Add(this.ribbonBarRowsColumns);
            this.Name = "StiTableRibbonUserControl";
            this.Size = new System.Drawing.Size(1206, 356);
            this.ResumeLayout(false);

        }
		#endregion
    }
}

/*
 * A dialog that edits the style collection passed to its constructor. The left list draws a
 * preview of each style, and the right property grid edits the selected one. The toolbar adds,
 * duplicates, removes, reorders, loads and saves styles. Each change rebuilds the list from the
 * collection and then brings the grid and button states into line through UpdateState. The first
 * change in a session saves an undo state through the designer. The property grid width and form
 * placement are restored from settings when the form is built and saved when it closes.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Design
{	
	public class StiStyleDesigner : System.Windows.Forms.Form
	{
		#region Controls
        private StiDesigner designer;
        private StiReport report;
        private StiStylesCollection styles;
        /// <summary>
        /// Set by the first edit, so CheckUndoRedo saves at most one undo state for each instance
        /// of the form.
        /// </summary>
        private bool changed;

        private Stimulsoft.Controls.StiToolBar stiToolBar1;
        private Stimulsoft.Controls.StiToolButton tbClose;
        private Stimulsoft.Controls.StiToolButton stiToolButton3;
        private System.ComponentModel.IContainer components;
		private StiReportPropertyGrid Properties;
		private Stimulsoft.Controls.StiToolButton tbStyleAdd;
		private Stimulsoft.Controls.StiToolButton tbStyleOpen;
		private Stimulsoft.Controls.StiToolButton tbStyleSave;
		private Stimulsoft.Controls.StiToolButton tbStyleUp;
		private Stimulsoft.Controls.StiToolButton tbStyleDown;
		private Stimulsoft.Controls.StiToolButton stiToolButton6;
		private Stimulsoft.Controls.StiToolButton stiToolButton7;
		private System.Windows.Forms.ImageList ilButtons;
		private System.Windows.Forms.ImageList ilStyles;
		private System.Windows.Forms.ToolTip toolTip1;
		private Stimulsoft.Controls.StiToolButton tbStyleRemove;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ListBox listBoxStyles;
		private Stimulsoft.Controls.StiToolButton tbStyleCopy;
		
		#endregion

		public StiStyleDesigner(StiDesigner designer, StiReport report, StiStylesCollection styles)
		{
			InitializeComponent();
			this.AutoScaleMode = AutoScaleMode.None;
			if (!DesignMode) this.Localize();
            // The fields must be assigned before Build, which reads styles.
            this.styles = styles;
			this.designer = designer;
			this.report = report;
		    this.Build();
			// Setting SelectedIndex raises SelectedIndexChanged and so UpdateState. The explicit
			// UpdateState below still covers an empty collection, where nothing gets selected.
			if (styles.Count > 0) this.listBoxStyles.SelectedIndex = 0;

            this.Properties.SetStandardPropertyTabs();

            StiSettings.Load();
            StiFormSettings.Load(this);
            // The "Spl" setting holds the width of the property grid. If it is unset, the grid
            // keeps its current width.
            Properties.Width = StiSettings.GetInt("StiStyleDesigner", "Spl", Properties.Width);
            this.UpdateState();

            if (!DesignMode) this.Icon = StiAppIcons.GetDesignerIcon();
        }

        #region Methods.Localize
        private void Localize()
        {
            this.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "title");
            this.tbClose.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Close");
            this.toolTip1.SetToolTip(this.tbStyleDown, StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Down")));
            this.toolTip1.SetToolTip(this.tbStyleUp, StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Up")));
            this.toolTip1.SetToolTip(this.tbClose, StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Close")));
            this.toolTip1.SetToolTip(this.tbStyleAdd, StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Add")));
            this.toolTip1.SetToolTip(this.tbStyleRemove, StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Remove")));
            this.toolTip1.SetToolTip(this.tbStyleSave, StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Save")));
            this.toolTip1.SetToolTip(this.tbStyleOpen, StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Open")));
            this.toolTip1.SetToolTip(this.tbStyleCopy, StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Duplicate")));        
        }
        #endregion

		#region Methods.Build
		/// <summary>
		/// Refills the list in collection order, so list indexes match collection indexes; the
		/// remove and move handlers rely on this. Clearing the items also drops the current
		/// selection.
		/// </summary>
		public void Build()
		{
			listBoxStyles.Items.Clear();
			foreach(StiStyle style in styles)
				listBoxStyles.Items.Add(style);
		}
		#endregion

		#region IDisposable Members

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Methods.InitializeComponent

		/// <summary>
		/// Toolbar buttons docked Left are laid out in reverse of their AddRange order, as their
		/// locations show: tbStyleOpen sits at x 12 and tbClose at x 190. The style list is
		/// owner-drawn, with listBoxStyles_DrawItem painting each item.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiStyleDesigner));
            this.components = new System.ComponentModel.Container();
            this.stiToolBar1 = new Stimulsoft.Controls.StiToolBar();
            this.tbClose = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton7 = new Stimulsoft.Controls.StiToolButton();
            this.tbStyleDown = new Stimulsoft.Controls.StiToolButton();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.tbStyleUp = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.tbStyleCopy = new Stimulsoft.Controls.StiToolButton();
            this.tbStyleRemove = new Stimulsoft.Controls.StiToolButton();
            this.tbStyleAdd = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton6 = new Stimulsoft.Controls.StiToolButton();
            this.tbStyleSave = new Stimulsoft.Controls.StiToolButton();
            this.tbStyleOpen = new Stimulsoft.Controls.StiToolButton();
            this.Properties = new Stimulsoft.Report.Design.StiReportPropertyGrid();
            this.ilStyles = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listBoxStyles = new System.Windows.Forms.ListBox();
            this.stiToolBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiToolBar1
            // 
            this.stiToolBar1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.tbClose,
                                                                                       this.stiToolButton7,
                                                                                       this.tbStyleDown,
                                                                                       this.tbStyleUp,
                                                                                       this.stiToolButton3,
                                                                                       this.tbStyleCopy,
                                                                                       this.tbStyleRemove,
                                                                                       this.tbStyleAdd,
                                                                                       this.stiToolButton6,
                                                                                       this.tbStyleSave,
                                                                                       this.tbStyleOpen});
            this.stiToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiToolBar1.DockPadding.Bottom = 3;
            this.stiToolBar1.DockPadding.Left = 12;
            this.stiToolBar1.DockPadding.Right = 3;
            this.stiToolBar1.DockPadding.Top = 3;
            this.stiToolBar1.Name = "stiToolBar1";
            this.stiToolBar1.Size = new System.Drawing.Size(456, 28);
            this.stiToolBar1.TabIndex = 11;
            this.stiToolBar1.Text = "stiToolBar1";
            // 
            // tbClose
            // 
            this.tbClose.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbClose.Draw3DButton = false;
            this.tbClose.DropDownMenu = null;
            this.tbClose.HotDragDrop = false;
            this.tbClose.Location = new System.Drawing.Point(190, 3);
            this.tbClose.Name = "tbClose";
            this.tbClose.Size = new System.Drawing.Size(72, 22);
            this.tbClose.TabIndex = 3;
            this.tbClose.Text = "Close";
            this.tbClose.Click += new System.EventHandler(this.tbClose_Click);
            // 
            // stiToolButton7
            // 
            this.stiToolButton7.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton7.Draw3DButton = false;
            this.stiToolButton7.DropDownMenu = null;
            this.stiToolButton7.HotDragDrop = false;
            this.stiToolButton7.Location = new System.Drawing.Point(182, 3);
            this.stiToolButton7.Name = "stiToolButton7";
            this.stiToolButton7.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton7.TabIndex = 15;
            // 
            // tbStyleDown
            // 
            this.tbStyleDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbStyleDown.Draw3DButton = false;
            this.tbStyleDown.DropDownMenu = null;
            this.tbStyleDown.HotDragDrop = false;
            this.tbStyleDown.Image = ((System.Drawing.Image)(resources.GetObject("tbStyleDown.Image")));
            this.tbStyleDown.ImageIndex = 5;
            this.tbStyleDown.ImageList = this.ilButtons;
            this.tbStyleDown.Location = new System.Drawing.Point(160, 3);
            this.tbStyleDown.Name = "tbStyleDown";
            this.tbStyleDown.Size = new System.Drawing.Size(22, 22);
            this.tbStyleDown.TabIndex = 13;
            this.tbStyleDown.Click += new System.EventHandler(this.tbStyleDown_Click);
            // 
            // ilButtons
            // 
            this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // tbStyleUp
            // 
            this.tbStyleUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbStyleUp.Draw3DButton = false;
            this.tbStyleUp.DropDownMenu = null;
            this.tbStyleUp.HotDragDrop = false;
            this.tbStyleUp.Image = ((System.Drawing.Image)(resources.GetObject("tbStyleUp.Image")));
            this.tbStyleUp.ImageIndex = 4;
            this.tbStyleUp.ImageList = this.ilButtons;
            this.tbStyleUp.Location = new System.Drawing.Point(138, 3);
            this.tbStyleUp.Name = "tbStyleUp";
            this.tbStyleUp.Size = new System.Drawing.Size(22, 22);
            this.tbStyleUp.TabIndex = 12;
            this.tbStyleUp.Click += new System.EventHandler(this.tbStyleUp_Click);
            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton3.Draw3DButton = false;
            this.stiToolButton3.DropDownMenu = null;
            this.stiToolButton3.HotDragDrop = false;
            this.stiToolButton3.Location = new System.Drawing.Point(130, 3);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton3.TabIndex = 2;
            // 
            // tbStyleCopy
            // 
            this.tbStyleCopy.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbStyleCopy.Draw3DButton = false;
            this.tbStyleCopy.DropDownMenu = null;
            this.tbStyleCopy.HotDragDrop = false;
            this.tbStyleCopy.Image = ((System.Drawing.Image)(resources.GetObject("tbStyleCopy.Image")));
            this.tbStyleCopy.ImageIndex = 6;
            this.tbStyleCopy.ImageList = this.ilButtons;
            this.tbStyleCopy.Location = new System.Drawing.Point(108, 3);
            this.tbStyleCopy.Name = "tbStyleCopy";
            this.tbStyleCopy.Size = new System.Drawing.Size(22, 22);
            this.tbStyleCopy.TabIndex = 16;
            this.tbStyleCopy.Click += new System.EventHandler(this.tbStyleCopy_Click);
            // 
            // tbStyleRemove
            // 
            this.tbStyleRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbStyleRemove.Draw3DButton = false;
            this.tbStyleRemove.DropDownMenu = null;
            this.tbStyleRemove.HotDragDrop = false;
            this.tbStyleRemove.Image = ((System.Drawing.Image)(resources.GetObject("tbStyleRemove.Image")));
            this.tbStyleRemove.ImageIndex = 1;
            this.tbStyleRemove.ImageList = this.ilButtons;
            this.tbStyleRemove.Location = new System.Drawing.Point(86, 3);
            this.tbStyleRemove.Name = "tbStyleRemove";
            this.tbStyleRemove.Size = new System.Drawing.Size(22, 22);
            this.tbStyleRemove.TabIndex = 9;
            this.tbStyleRemove.Click += new System.EventHandler(this.tbStyleRemove_Click);
            // 
            // tbStyleAdd
            // 
            this.tbStyleAdd.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbStyleAdd.Draw3DButton = false;
            this.tbStyleAdd.DropDownMenu = null;
            this.tbStyleAdd.HotDragDrop = false;
            this.tbStyleAdd.Image = ((System.Drawing.Image)(resources.GetObject("tbStyleAdd.Image")));
            this.tbStyleAdd.ImageIndex = 0;
            this.tbStyleAdd.ImageList = this.ilButtons;
            this.tbStyleAdd.Location = new System.Drawing.Point(64, 3);
            this.tbStyleAdd.Name = "tbStyleAdd";
            this.tbStyleAdd.Size = new System.Drawing.Size(22, 22);
            this.tbStyleAdd.TabIndex = 0;
            this.tbStyleAdd.Click += new System.EventHandler(this.tbStyleAdd_Click);
            // 
            // stiToolButton6
            // 
            this.stiToolButton6.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton6.Draw3DButton = false;
            this.stiToolButton6.DropDownMenu = null;
            this.stiToolButton6.HotDragDrop = false;
            this.stiToolButton6.Location = new System.Drawing.Point(56, 3);
            this.stiToolButton6.Name = "stiToolButton6";
            this.stiToolButton6.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton6.TabIndex = 14;
            // 
            // tbStyleSave
            // 
            this.tbStyleSave.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbStyleSave.Draw3DButton = false;
            this.tbStyleSave.DropDownMenu = null;
            this.tbStyleSave.HotDragDrop = false;
            this.tbStyleSave.Image = ((System.Drawing.Image)(resources.GetObject("tbStyleSave.Image")));
            this.tbStyleSave.ImageIndex = 3;
            this.tbStyleSave.ImageList = this.ilButtons;
            this.tbStyleSave.Location = new System.Drawing.Point(34, 3);
            this.tbStyleSave.Name = "tbStyleSave";
            this.tbStyleSave.Size = new System.Drawing.Size(22, 22);
            this.tbStyleSave.TabIndex = 11;
            this.tbStyleSave.Click += new System.EventHandler(this.tbStyleSave_Click);
            // 
            // tbStyleOpen
            // 
            this.tbStyleOpen.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbStyleOpen.Draw3DButton = false;
            this.tbStyleOpen.DropDownMenu = null;
            this.tbStyleOpen.HotDragDrop = false;
            this.tbStyleOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbStyleOpen.Image")));
            this.tbStyleOpen.ImageIndex = 2;
            this.tbStyleOpen.ImageList = this.ilButtons;
            this.tbStyleOpen.Location = new System.Drawing.Point(12, 3);
            this.tbStyleOpen.Name = "tbStyleOpen";
            this.tbStyleOpen.Size = new System.Drawing.Size(22, 22);
            this.tbStyleOpen.TabIndex = 10;
            this.tbStyleOpen.Click += new System.EventHandler(this.tbStyleOpen_Click);
            // 
            // Properties
            // 
            this.Properties.CommandsVisibleIfAvailable = true;
            this.Properties.Dock = System.Windows.Forms.DockStyle.Right;
            this.Properties.HelpBackColor = System.Drawing.SystemColors.Info;
            this.Properties.HelpForeColor = System.Drawing.SystemColors.InfoText;
            this.Properties.LargeButtons = false;
            this.Properties.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.Properties.Location = new System.Drawing.Point(232, 28);
            this.Properties.Name = "Properties";
            this.Properties.ScrollOffset = 0;
            this.Properties.Size = new System.Drawing.Size(224, 417);
            this.Properties.TabIndex = 13;
            this.Properties.Text = "Properties";
            this.Properties.ViewBackColor = System.Drawing.SystemColors.Window;
            this.Properties.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.Properties.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.Properties_PropertyValueChanged);
            // 
            // ilStyles
            // 
            this.ilStyles.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilStyles.ImageSize = new System.Drawing.Size(16, 16);
            this.ilStyles.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilStyles.ImageStream")));
            this.ilStyles.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(228, 28);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 417);
            this.splitter1.TabIndex = 16;
            this.splitter1.TabStop = false;
            // 
            // listBoxStyles
            // 
            this.listBoxStyles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxStyles.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxStyles.IntegralHeight = false;
            this.listBoxStyles.ItemHeight = 30;
            this.listBoxStyles.Location = new System.Drawing.Point(0, 28);
            this.listBoxStyles.Name = "listBoxStyles";
            this.listBoxStyles.Size = new System.Drawing.Size(228, 417);
            this.listBoxStyles.TabIndex = 17;
            this.listBoxStyles.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxStyles_DrawItem);
            this.listBoxStyles.SelectedIndexChanged += new System.EventHandler(this.listBoxStyles_SelectedIndexChanged);
            // 
            // StiStyleDesigner
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(456, 445);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.listBoxStyles,
                                                                          this.splitter1,
                                                                          this.Properties,
                                                                          this.stiToolBar1});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiStyleDesigner";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiStyleDesigner";
            this.Closed += new System.EventHandler(this.StiStyleDesigner_Closed);
            this.stiToolBar1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Methods.Events.Control
        /// <summary>
        /// Callers run this before they change anything, so the saved state is the one before the
        /// edit. Later edits in the same session save nothing more.
        /// </summary>
        private void CheckUndoRedo()
	    {
	        if (!changed)
            {
                changed = true;
                designer.UndoRedoSave(this.Name);
            }
	    }

        /// <summary>
        /// Looks for the first unused name made of the localized "Style" text plus n, with n
        /// counting from 1. For example, if Style1 and Style2 exist, it tries 1 (taken), then 2
        /// (taken), then 3 (free), and names the style Style3. Any name the style already had, such
        /// as a clone's, is replaced. The style is then appended and selected.
        /// </summary>
        private void AddStyle(StiStyle style)
        {  
            bool isDone = true;
            int indexItem = 1;
            while (isDone)
            {
                isDone = false;
                string nameStyle = Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Style") + indexItem.ToString();
                foreach (StiStyle item in this.styles)
                {
                    if (item.Name == nameStyle)
                    {
                        isDone = true;
                        break;
                    }
                }
                indexItem++;
                style.Name = nameStyle;
            }
            this.styles.Add(style); 
            this.Build();
            // Selecting the new last item refreshes the grid and buttons through
            // SelectedIndexChanged.
            this.listBoxStyles.SelectedIndex = this.listBoxStyles.Items.Count - 1;            
        }

        /// <summary>
        /// Remove and Copy need a selection. Up needs an index above 0. Down needs a selection that
        /// is not the last item. For example, with 3 styles and index 2 selected, Up is enabled and
        /// Down is disabled.
        /// </summary>
        private void UpdateState()
		{
			Properties.SelectedObject = listBoxStyles.SelectedItem;
			int index = listBoxStyles.SelectedIndex;
			if (index >= 0)
				tbStyleRemove.Enabled = true;
            else
				tbStyleRemove.Enabled = false;

            if (index <= 0) 
				tbStyleUp.Enabled = false;
            else
 				tbStyleUp.Enabled = true;

			if (index < 0 || index == styles.Count - 1) 
				tbStyleDown.Enabled = false;
            else
				tbStyleDown.Enabled = true;

            tbStyleCopy.Enabled = (this.listBoxStyles.SelectedIndex != -1);
		}

		private void tbStyleAdd_Click(object sender, System.EventArgs e)
		{
            this.CheckUndoRedo();
            this.AddStyle(new StiStyle());			
		}

		private void tbClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Keeps the same index selected, or steps back one if the last item was removed. With 3
		/// styles, removing index 2 leaves index 1 selected. Removing the only style gives -1,
		/// which means no selection.
		/// </summary>
		private void tbStyleRemove_Click(object sender, System.EventArgs e)
		{
            this.CheckUndoRedo();
            int index = listBoxStyles.SelectedIndex;
			styles.RemoveAt(index);
			Build();
			if (index >= styles.Count) index--;
			listBoxStyles.SelectedIndex = index;
			UpdateState();
		}

        /// <summary>
        /// Swaps the entries at index-1 and index. This depends on UpdateState disabling the button
        /// at index 0 and when nothing is selected.
        /// </summary>
        private void tbStyleUp_Click(object sender, System.EventArgs e)
		{
            this.CheckUndoRedo();
            int index = listBoxStyles.SelectedIndex;
			StiStyle cb = styles[index - 1];
			StiStyle cb1 = styles[index];
			styles[index - 1] = cb1;
			styles[index] = cb;
			Build();
			listBoxStyles.SelectedIndex = index - 1;
			UpdateState();
		}

        /// <summary>
        /// Swaps with the next entry. This depends on UpdateState disabling the button on the last
        /// item and when nothing is selected.
        /// </summary>
        private void tbStyleDown_Click(object sender, System.EventArgs e)
		{
            this.CheckUndoRedo();
            int index = listBoxStyles.SelectedIndex;
			StiStyle cb = styles[index + 1];
			StiStyle cb1 = styles[index];
			styles[index + 1] = cb1;
			styles[index] = cb;
			Build();
			listBoxStyles.SelectedIndex = index + 1;
			UpdateState();		
		}

        private void tbStyleOpen_Click(object sender, System.EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Stimulsoft.Base.Localization.StiLocalization.Get("FileFilters", "StylesFiles");
                dialog.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Open");
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog() == DialogResult.OK && dialog.FileName != "")
                {
                    // The undo state is saved only once a file has been chosen, so cancelling the
                    // dialog records nothing.
                    this.CheckUndoRedo();                    
                    // The sheet is built over this.styles, and the list below is rebuilt from that
                    // collection after Load.
                    StiStylesSheet styleSheet = new StiStylesSheet(this.styles);
                    styleSheet.Load(dialog.FileName);
                    // Build clears the selection; the grid and buttons are then refreshed to match.
                    this.Build();
                    this.UpdateState();
                }
            }
        }

        private void tbStyleSave_Click(object sender, System.EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = Stimulsoft.Base.Localization.StiLocalization.Get("FileFilters", "StylesFiles");
                dialog.RestoreDirectory = true;
                dialog.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Save");
                // Offers the localized "Styles" text as the default file name, with the sts
                // extension.
                dialog.FileName = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Styles");
                dialog.DefaultExt = "sts";
                if (dialog.ShowDialog() == DialogResult.OK && dialog.FileName != "")
                {
                    StiStylesSheet styleSheet = new StiStylesSheet(this.styles);
                    // Saving leaves the collection unchanged, so no undo state is recorded.
                    styleSheet.Save(dialog.FileName);
                }
            }
        }

        private void StiStyleDesigner_Closed(object sender, System.EventArgs e)
        {
            // Reloads the settings, writes the form placement and grid width, then saves. This
            // mirrors the loading done in the constructor.
            StiSettings.Load();            
            StiFormSettings.Save(this);

            StiSettings.Set("StiStyleDesigner", "Spl", Properties.Width);          
            StiSettings.Save();
        }

        private void tbStyleCopy_Click(object sender, System.EventArgs e)
        {
            this.CheckUndoRedo();
            // The Copy button is disabled without a selection, so the index is valid here.
            // AddStyle gives the clone a fresh name.
            StiStyle style = ((StiStyle)this.listBoxStyles.Items[this.listBoxStyles.SelectedIndex]).Clone() as StiStyle;
            AddStyle(style);
        }

        private void listBoxStyles_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            Graphics gr = e.Graphics;
            Rectangle r = e.Bounds;
            
            r.Width -= 1;
            // Items are drawn from the collection passed in; the bound check skips indices that
            // collection does not have.
            if ((e.Index != -1) && (e.Index < this.styles.Count))
            {
                StiStyle style = this.styles[e.Index];
                StiStyleEditor.DrawStyle(gr, r, style, e.State, true);
            }            
        }

        private void listBoxStyles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.UpdateState();
        }

        /// <summary>
        /// A grid edit counts as a change for undo. Invalidating the list repaints the previews, so
        /// edited values show at once.
        /// </summary>
        private void Properties_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            this.CheckUndoRedo();
            this.listBoxStyles.Invalidate();
        }
        #endregion
    }
}

/*
 * Tabbed designer control that edits the business object binding, sort and filters of a report
 * component, plus the dialog and property editor that host it. Setting Component builds each page
 * from the interfaces the component implements and hides the rest. SaveData later writes back only
 * the pages still visible, so Component must be set before SaveData. StiBusinessObjectForm calls
 * SaveData on Ok or when the control raises Close after a double-click in the tree.
 * StiBusinessObjectEditor opens that form modally from the property grid and records an undo point
 * first.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using System.Drawing.Imaging;

using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	[ToolboxItem(false)]
	public class StiBusinessObjectSelectionControl : System.Windows.Forms.UserControl
	{
	    #region Fields
	    private StiTabulatorPage pageBusinessObject;
		private System.Windows.Forms.TreeView tvBusinessObjects;
	    private StiTabulatorPage pageSort;
	    private StiTabulatorPage pageFilters;

        private IContainer components;
		/// <summary>
		/// Component under edit. It stays null until the Component property is set, and every build
		/// and save path reads it.
		/// </summary>
		private StiComponent component;
		private StiTabulator TabControl;
	    private System.Windows.Forms.ImageList ilDataImages;
		private Stimulsoft.Report.Design.Wizards.StiColumnsSort columnsSort;
        /// <summary>
        /// Fills the business object tree and adds child nodes when a business object node is
        /// expanded.
        /// </summary>
        private Stimulsoft.Report.Dictionary.StiDataBuilder dataBuilder = new Stimulsoft.Report.Dictionary.StiDataBuilder();
        private Stimulsoft.Report.Design.Wizards.StiColumnsFilters filtersControl;
	    #endregion

        #region Properties
        public StiComponent Component
		{
			get
			{
				return this.component;
			}
			set
			{
				this.component = value;
				// Build runs only for a non-null value. Setting null leaves the pages as they
				// were.
				if (value != null)
				{
					this.Build();
					if (!this.DesignMode)
					{
						this.Localize();
					}
                    // The filter control gets the report reached through the component's page, so
                    // the component must sit on a page.
                    this.filtersControl.Report = this.Report;
				}
			}
		}

        /// <summary>
        /// The StartTab ordinal is used directly as the tab index.
        /// </summary>
        public StartTab TabulatorTabIndex
        {
            get
            {
                return (StartTab)this.TabControl.SelectedIndex;
            }
            set
            {
                this.TabControl.SelectedIndex = (int)value;
            }
        }
        #endregion

        #region Properties.UndoRedo

        private Stimulsoft.Report.StiReport Report
        {
            get
            {
                // This throws NullReferenceException if the component has no page.
                return this.component.Page.Report;
            }
        }

	    private StiPage Page
	    {
            get
            {
                return this.component.Page;
            }
	    }
	    
        #endregion

        /// <summary>
        /// The interface casts below return null when the component lacks the interface. They are
        /// dereferenced only on paths whose page was built or left visible.
        /// </summary>
        private IStiBusinessObject BusinessObject
	    {
            get
            {
                return this.component as IStiBusinessObject;
            }
	    }

        private IStiFilter Filter
        {
            get
            {
                return this.component as IStiFilter;
            }
        }

        private IStiSort Sort
        {
            get
            {
                return this.component as IStiSort;
            }
        }
        public void SaveData()
        {
            if (this.component != null && this.component.Report != null && this.component.Report.Designer != null)
            {
                // The undo point is saved before any property changes, so one undo restores the
                // band as it was.
                this.component.Report.Designer.UndoRedoSave(StiLocalization.Get("Components", "StiDataBand"), true);
            }

            #region BusinessObject
            StiBusinessObject businessObject = this.GetSelectedBusinessObject();
            // The result is null when the page is hidden, and for any node not tagged with a
            // business object, such as "not assigned" or the group node. Null clears the binding
            // only when the page is shown.
            if (businessObject != null)
            {
                this.BusinessObject.BusinessObjectGuid = businessObject.Guid;
            }
            else if (!this.pageBusinessObject.Invisible)
            {
                this.BusinessObject.BusinessObjectGuid = string.Empty;
            }
            #endregion

            #region Sort
            // A hidden page means the sort was never built, so the component's sort stays
            // untouched.
            if (!this.pageSort.Invisible)
            {
                this.Sort.Sort = this.columnsSort.Sort;
            }
            #endregion

            #region Filters
            if (!this.pageFilters.Invisible)
            {
                this.Filter.FilterMode = this.filtersControl.rbAnd.Checked ? StiFilterMode.And : StiFilterMode.Or;
                // Filter rows are written into the component's existing Filters collection.
                this.filtersControl.FillFilters(this.Filter.Filters);
                this.Filter.FilterOn = this.filtersControl.cbFilterOn.Checked;
            }
            #endregion
        }

		#region BusinessObject
        /// <summary>
        /// The tree starts with a "not assigned" node, selected as the default, and a group node
        /// that dataBuilder fills from the report dictionary's business objects. SelectNode then
        /// moves the selection to the currently bound object, if it finds one.
        /// </summary>
        private void BuildBusinessObject()
        {
            this.tvBusinessObjects.ImageList = Stimulsoft.Report.Dictionary.StiDataBuilder.Images;

            TreeNode notAssigned = new TreeNode(string.Format("[{0}]", StiLocalization.Get("Report", "NotAssigned")));
            notAssigned.ImageKey = notAssigned.SelectedImageKey = "Close";
            this.tvBusinessObjects.Nodes.Clear();
            this.tvBusinessObjects.Nodes.Add(notAssigned);
            this.tvBusinessObjects.SelectedNode = this.tvBusinessObjects.Nodes[0];

            TreeNode parentNodeBusinessObject = new TreeNode(StiLocalization.Get("Report", "BusinessObjects"));
            parentNodeBusinessObject.ImageKey = parentNodeBusinessObject.SelectedImageKey = "BusinessObject";
            this.tvBusinessObjects.Nodes.Add(parentNodeBusinessObject);
            this.dataBuilder.BuildBusinessObjects(this.Report.Dictionary.BusinessObjects, parentNodeBusinessObject, false, false);

            this.SelectNode(this.BusinessObject, this.tvBusinessObjects.Nodes);
        }
        #endregion

        #region Sort
        private void BuildSort()
        {
            // The sort and filter controls get the component's current business object, which
            // gives them the columns to offer.
            this.columnsSort.BusinessObject = this.BusinessObject.BusinessObject;
            this.columnsSort.Sort = this.Sort.Sort;
        }
        #endregion

        #region Filters
        private void BuildFilters()
        {
            this.filtersControl.BusinessObject = this.BusinessObject.BusinessObject;
            this.filtersControl.BuildFilters(this.Filter.Filters);
            this.filtersControl.rbAnd.Checked = (this.Filter.FilterMode == StiFilterMode.And);
            this.filtersControl.rbOr.Checked = (this.Filter.FilterMode == StiFilterMode.Or);
            this.filtersControl.cbFilterOn.Checked = this.Filter.FilterOn;
        }
        #endregion

	    /// <summary>
	    /// Recursive depth-first search for the node whose tagged business object has the bound
	    /// Guid. With an empty Guid nothing happens and "not assigned" stays selected.
	    /// </summary>
	    private void SelectNode(IStiBusinessObject businessObject, TreeNodeCollection nodes)
	    {
	        if (!string.IsNullOrEmpty(this.BusinessObject.BusinessObjectGuid))
	        {
	            foreach (TreeNode node in nodes)
                {
	                if (node.Tag is StiBusinessObject && ((StiBusinessObject) node.Tag).Guid == businessObject.BusinessObjectGuid)
                    {
                        this.tvBusinessObjects.SelectedNode = node;
                        break;
                    }
	                else
                    {
	                    // Expanding first fires BeforeExpand, so dataBuilder can add the children
	                    // before the recursion walks them.
	                    if (node.Nodes.Count > 0 && !node.IsExpanded)
	                    {
	                        node.Expand();
	                    }
                        this.SelectNode(businessObject, node.Nodes);
                    }
	            }
	        }
	    }
        #region Methods
        private void Build()
		{
            #region BusinessObject
            // Each page is built only for a component that implements its interface and is not a
            // StiEmptyBand. The designer options can still hide a page after it was built.
            if (this.component is IStiBusinessObject && !(this.component is StiEmptyBand))
			{
                this.BuildBusinessObject();
			}
			else
			{
                pageBusinessObject.Invisible = true;
			}

            if (!StiOptions.Designer.BusinessObjectEditor.BusinessObjectVisible)
            {
                pageBusinessObject.Invisible = true;
            }
            #endregion

            #region Sort
            if (this.component is IStiSort && !(this.component is StiEmptyBand))
			{
				this.BuildSort();
			}
			else
			{
                pageSort.Invisible = true;
			}

			if (!StiOptions.Designer.DataBandEditor.SortVisible)
            {
                pageSort.Invisible = true;
            }
			#endregion

			#region Filters
            if (this.component is IStiFilter && !(this.component is StiEmptyBand))
			{
				this.BuildFilters();
			}
			else
			{
                pageFilters.Invisible = true;
			}

			if (!StiOptions.Designer.DataBandEditor.FiltersVisible)
            {
                pageFilters.Invisible = true;
            }
			#endregion
		}

	    private StiBusinessObject GetSelectedBusinessObject()
	    {
	        // Returns null when the page is hidden, nothing is selected, or the selected node has
	        // no tag. A tag that is not a StiBusinessObject also yields null through the as cast.
	        if (!this.pageBusinessObject.Invisible && this.tvBusinessObjects.SelectedNode != null && this.tvBusinessObjects.SelectedNode.Tag != null)
	        {
	            return this.tvBusinessObjects.SelectedNode.Tag as StiBusinessObject;
	        }
	        return null;
	    }

        private void Localize()
        {
            this.pageBusinessObject.Text = StiLocalization.Get("PropertyMain", "BusinessObject");
            this.pageSort.Text = StiLocalization.Get("PropertyMain", "Sort");
            this.pageFilters.Text = StiLocalization.Get("PropertyMain", "Filters");
        }
		#endregion

		/// <summary>
		/// Localize runs here and again in the Component setter, so titles are set whether or not a
		/// component is assigned.
		/// </summary>
		public StiBusinessObjectSelectionControl()
		{
			InitializeComponent();

			if (this.DesignMode) return;
			
			this.Localize();
		}

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiBusinessObjectSelectionControl));
            this.TabControl = new Stimulsoft.Controls.StiTabulator();
            this.pageBusinessObject = new Stimulsoft.Controls.StiTabulatorPage();
            this.tvBusinessObjects = new System.Windows.Forms.TreeView();
            this.pageSort = new Stimulsoft.Controls.StiTabulatorPage();
            this.pageFilters = new Stimulsoft.Controls.StiTabulatorPage();
            this.columnsSort = new Stimulsoft.Report.Design.Wizards.StiColumnsSort();
            this.filtersControl = new Stimulsoft.Report.Design.Wizards.StiColumnsFilters();
            this.ilDataImages = new System.Windows.Forms.ImageList(this.components);
            this.TabControl.SuspendLayout();
            this.pageBusinessObject.SuspendLayout();
            this.pageSort.SuspendLayout();
            this.pageFilters.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.pageBusinessObject);
            this.TabControl.Controls.Add(this.pageSort);
            this.TabControl.Controls.Add(this.pageFilters);
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Name = "TabControl";
            this.TabControl.Padding = new System.Windows.Forms.Padding(97, 0, 0, 0);
            this.TabControl.Size = new System.Drawing.Size(488, 336);
            this.TabControl.TabIndex = 0;
            this.TabControl.TabTitlePosition = Stimulsoft.Controls.StiTabTitlePosition.Left;
            this.TabControl.TitleBackColor = System.Drawing.SystemColors.Control;
            this.TabControl.TitleHeight = 22;
            // 
            // pageBusinessObject
            // 
            this.pageBusinessObject.Controls.Add(this.tvBusinessObjects);
            this.pageBusinessObject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageBusinessObject.Location = new System.Drawing.Point(97, 0);
            this.pageBusinessObject.Name = "pageBusinessObject";
            this.pageBusinessObject.Padding = new System.Windows.Forms.Padding(4);
            this.pageBusinessObject.Size = new System.Drawing.Size(391, 336);
            this.pageBusinessObject.TabIndex = 0;
            this.pageBusinessObject.Text = "BusinessObject";
            this.pageBusinessObject.TitleContextMenu = null;
            this.pageBusinessObject.Visible = false;
            // 
            // tvBusinessObjects
            // 
            this.tvBusinessObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvBusinessObjects.HideSelection = false;
            this.tvBusinessObjects.Location = new System.Drawing.Point(4, 4);
            this.tvBusinessObjects.Name = "tvBusinessObjects";
            this.tvBusinessObjects.Size = new System.Drawing.Size(383, 328);
            this.tvBusinessObjects.TabIndex = 2;
            this.tvBusinessObjects.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeNode_Expand);
            this.tvBusinessObjects.DoubleClick += new System.EventHandler(this.Close_Click);
            // 
            // pageSort
            // 
            this.pageSort.Controls.Add(this.columnsSort);
            this.pageSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSort.Location = new System.Drawing.Point(111, 0);
            this.pageSort.Name = "pageSort";
            this.pageSort.Padding = new System.Windows.Forms.Padding(4);
            this.pageSort.Size = new System.Drawing.Size(377, 336);
            this.pageSort.TabIndex = 3;
            this.pageSort.Text = "Sort";
            this.pageSort.TitleContextMenu = null;
            this.pageSort.Visible = false;
            // 
            // pageFilters
            // 
            this.pageFilters.Controls.Add(this.filtersControl);
            this.pageFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageFilters.Location = new System.Drawing.Point(111, 0);
            this.pageFilters.Name = "pageFilters";
            this.pageFilters.Padding = new System.Windows.Forms.Padding(4);
            this.pageFilters.Size = new System.Drawing.Size(377, 336);
            this.pageFilters.TabIndex = 4;
            this.pageFilters.Text = "Filters";
            this.pageFilters.TitleContextMenu = null;
            this.pageFilters.Visible = false;
            // 
            // columnsSort
            // 
            this.columnsSort.DataSource = null;
            this.columnsSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsSort.Location = new System.Drawing.Point(4, 4);
            this.columnsSort.Name = "columnsSort";
            this.columnsSort.Size = new System.Drawing.Size(369, 328);
            this.columnsSort.Sort = null;
            this.columnsSort.TabIndex = 0;
            // 
            // filtersControl
            // 
            this.filtersControl.DataSource = null;
            this.filtersControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filtersControl.Location = new System.Drawing.Point(4, 4);
            this.filtersControl.Name = "filtersControl";
            this.filtersControl.Size = new System.Drawing.Size(369, 328);
            this.filtersControl.TabIndex = 2;
            this.filtersControl.TabStop = false;
            // 
            // ilDataImages
            // 
            this.ilDataImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDataImages.ImageStream")));
            this.ilDataImages.TransparentColor = System.Drawing.Color.Magenta;
            this.ilDataImages.Images.SetKeyName(0, "");
            this.ilDataImages.Images.SetKeyName(1, "");
            this.ilDataImages.Images.SetKeyName(2, "");
            this.ilDataImages.Images.SetKeyName(3, "");
            this.ilDataImages.Images.SetKeyName(4, "");
            // 
            // StiBusinessObjectSelectionControl
            // 
            this.Controls.Add(this.TabControl);
            this.Name = "StiBusinessObjectSelectionControl";
            this.Size = new System.Drawing.Size(488, 336);
            this.TabControl.ResumeLayout(false);
            this.pageBusinessObject.ResumeLayout(false);
            this.pageSort.ResumeLayout(false);
            this.pageFilters.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Close handlers are kept in a private delegate so that InvokeClose can raise them.
        /// </summary>
        private System.EventHandler closeHandler;

        public event System.EventHandler Close
        {
            add { closeHandler += value; }
            remove { closeHandler -= value; }
        }

        protected virtual void OnClose(object sender)
        {
        }

        /// <summary>
        /// Subscribers are notified first, then the overridable OnClose hook runs, which is empty
        /// here.
        /// </summary>
        public void InvokeClose()
        {
            if (this.closeHandler != null)
                closeHandler(this, System.EventArgs.Empty);
            this.OnClose(this);
        }

        private void TreeNode_Expand(object sender, TreeViewCancelEventArgs e)
        {
            // Only TreeNodeEx nodes tagged with a business object get their children built on
            // expand.
            TreeNodeEx node = e.Node as TreeNodeEx;
            if (node != null && e.Node.Tag != null)
            {
                object obj = e.Node.Tag;

                #region StiBusinessObject
                if (obj is StiBusinessObject)
                {
                    this.dataBuilder.ExpandedNode(node, false);
                }
                #endregion
            }
        }

        private void Close_Click(object sender, System.EventArgs e)
        {
            // A double-click in the tree raises Close, which the hosting form treats like Ok.
            this.InvokeClose();
        }

        public enum StartTab
        {
            DataSource,
            DataRelation,
            MasterComponent,
            Sort,
            Filters
        }
	}

    /// <summary>
    /// Modal dialog around the selection control with Ok and Cancel buttons. Its size and position
    /// are restored from settings on open and saved on close.
    /// </summary>
    public class StiBusinessObjectForm : System.Windows.Forms.Form
    {
        private Button btCancel;
        private Button btOk;
        private StiBusinessObjectSelectionControl DataSelection;

        private System.ComponentModel.Container components = null;

        public StiBusinessObjectForm(StiComponent component)
        {
            InitializeComponent();

            if (this.DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            components = null;
            Localize();

            // The component is assigned after InitializeComponent, so Build finds all child
            // controls created.
            DataSelection.Component = component;

            // Settings are loaded before this form's stored layout is applied to it.
            StiSettings.Load();
            StiFormSettings.Load(this);
            this.Icon = StiAppIcons.GetDesignerIcon();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.DataSelection = new StiBusinessObjectSelectionControl();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(552, 335);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(472, 335);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 4;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // DataSelection
            // 
            this.DataSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
							| System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
            this.DataSelection.Component = null;
            this.DataSelection.Location = new System.Drawing.Point(4, 4);
            this.DataSelection.Name = "DataSelection";
            this.DataSelection.Size = new System.Drawing.Size(632, 324);
            this.DataSelection.TabIndex = 0;
            this.DataSelection.TabulatorTabIndex = StiBusinessObjectSelectionControl.StartTab.DataSource;
            this.DataSelection.Close += new System.EventHandler(this.btOk_Click);
            // 
            // StiBusinessObjectForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(640, 366);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.DataSelection);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiBusinessObjectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiBusinessObjectForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ThisHelpButtonClicked);
            this.Closed += new System.EventHandler(this.ThisClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ThisKeyDown);
            this.ResumeLayout(false);

        }

        private void Localize()
        {
            this.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "title");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// Only Ok, or the control's Close event, saves. Cancel and Escape close without calling
        /// SaveData.
        /// </summary>
        private void btOk_Click(object sender, System.EventArgs e)
        {
            this.DataSelection.SaveData();
            this.Close();
        }

        private void ThisClosed(object sender, System.EventArgs e)
        {
            // Settings are reloaded, then the form's layout is written into them and they are
            // saved.
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Save();
        }

        private void ThisKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ThisHelpButtonClicked(object sender, CancelEventArgs e)
        {
            Stimulsoft.Report.Help.StiHelpProvider.ShowHelpViewer("user-manual/report_internals_creating_lists_data_source_of_data_band.htm");
        }
    }

    public class StiBusinessObjectEditor : UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
        {
            StiComponent band;

            // When several components are selected, only the first one is edited.
            if (context.Instance is Array)
            {
                Array instances = context.Instance as Array;
                band = instances.GetValue(0) as StiComponent;
            }
            else
            {
                band = context.Instance as StiComponent;
            }

            using (StiBusinessObjectForm form = new StiBusinessObjectForm(band))
            {
                // With a designer present, an undo point is recorded and the form becomes owned by
                // the designer before it is shown.
                if (band != null && band.Report != null && band.Report.Designer != null)
                {
                    band.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "BusinessObject"), true);
                    band.Report.Designer.AddOwnedForm(form);
                }

                form.ShowDialog();
                // The same band is returned, since the form edits it in place.
                return band;
            }
        }
    }
}

/*
 * Hosts a visual SQL SELECT editor as a Windows Forms user control, with a structure tree on the
 * left, a metadata tree on the right and a tab control between them holding one page per subquery.
 * Text set through SQL, SyncSQL or LayoutSQL is parsed by the syntax provider into a select AST
 * and loaded into the root Query. Edits made in the UI come back through SQLUpdated, which
 * rebuilds the result AST, statistics and parameters and notifies registered listeners. Metadata
 * lookups and loading go through a MetadataContainer that shares the syntax and metadata providers
 * set here. BeginUpdate and EndUpdate must be called in pairs, and changing the dialect,
 * identifier quoting, prefix skipping or reordering option clears the current query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
	public class QueryBuilder : UserControl, ISyntaxProviderPropsChanged
	{
		/// <summary>
		/// Runs once per type, before the first QueryBuilder is constructed, so Helpers.Localize
		/// has run before any constructor code.
		/// </summary>
		static QueryBuilder()
		{
			Helpers.Localize();
		}

		#region Private fields
		private BaseSyntaxProvider	fSyntaxProvider;
		private BaseMetadataProvider fMetadataProvider;
		private Query				fQuery;
		/// <summary>
		/// Result AST rebuilt by SQLUpdated from the root query; it is null until the first such
		/// call.
		/// </summary>
		private SQLSelectStatement	fResultQueryAST;
		/// <summary>
		/// Parsed statement waiting to be loaded. SetSQL or SetSyncSQL store it and SetSqlInternal
		/// consumes and clears it. It is reset to null when the parsed text matches the current
		/// SQL.
		/// </summary>
		private SQLSelectStatement  fTmpSQL;
		private ParameterList 		fParameters;
		private QueryStatistics		fStatistics;
		/// <summary>
		/// Set by CreateControls and cleared by DestroyControls, so neither builds nor tears down
		/// the query controls twice.
		/// </summary>
		private bool				fControlsCreated;
		/// <summary>
		/// Subquery whose tab is shown. The constructor points it at the root query before
		/// CreateControls, which reads its QueryPage.
		/// </summary>
		private SubQuery			fActiveSubquery;
		/// <summary>
		/// Exposed directly through SubQueries; GetLayout and SetLayout walk it by index.
		/// </summary>
		private readonly List<SubQuery> fSubQueries;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; IsUpdating reports true while it is above zero.
		/// </summary>
		private int					fUpdating;
		private ContextMenuStrip	fPopupMenu;
		/// <summary>
		/// Created on first use by ShowAddObjectForm and reused on later calls.
		/// </summary>
		internal Form				fAddObjectForm;
		private bool				fSnapDiagramObjects;
		/// <summary>
		/// SetSnapSize clamps each dimension to 0..20. 5x5 is also the value
		/// ShouldSerializeSnapSize treats as the default.
		/// </summary>
		private Size				fSnapSize = new Size(5, 5);

		internal CustomTabControl			fTabs;

		private QueryStructureTreeOptions	fStructureTreeOptions;
		private QueryStructureTree			fStructureTree;
		public PanelControl					fStructurePanel;
		public PanelControl					fStructureSpacePanel;
		private Splitter					fStructureSplitter;

		private MetadataTreeOptions			fMetadataTreeOptions;
		internal MetadataTree				fMetadataTree;
		public PanelControl					fMetadataPanel;
		public PanelControl					fMetadataSpacePanel;
		private Splitter					fMetadataSplitter;

		private AddObjectFormOptions		fAddObjectFormOptions;
		private LinkPainter					fLinkStyle;

		private TabsAlignment				fTabsAlignment;
		private TabAppearance				fTabsAppearance;

		private bool						fCriteriaListVisible = true;

		private MetadataFilter				fMetadataFilter;
		private MetadataContainer			fMetadataContainer;

		private Color						fDiagramObjectColor = SystemColors.Window;
		private Font						fDiagramObjectFont = DefaultFont;
		private Font						fTreeFont = DefaultFont;
		private Font						fCriteriaListFont = DefaultFont;
		/// <summary>
		/// The default of 134 matches the DefaultValue attribute on CriteriaListHeight, so the
		/// designer writes it only when changed.
		/// </summary>
		internal int						fCriteriaListHeight = 134;
		private int							fDefaultDiagramObjectWidth = 80;
		/// <summary>
		/// -1 means automatic height, as the MaxDiagramObjectHeight description states.
		/// </summary>
		private int							fMaxDiagramObjectHeight = -1;

		private bool						fQuoteAllIdentifiers;
		private ObjectPrefixSkippingEnum	fObjectPrefixSkipping;
		/// <summary>
		/// Set at the start of Dispose, before the base class disposes children, so code running
		/// during teardown can check IsDisposing.
		/// </summary>
		private bool						fIsDisposing = false;
		private System.ComponentModel.Container components;

		internal bool IsDisposing
		{
			get
			{
				return fIsDisposing;
			}
		}
		/// <summary>
		/// Each entry is cast to BaseSQLBuilder and receives OnSQLUpdated, in list order, every
		/// time SQLUpdated runs; an entry of another type throws at that cast.
		/// </summary>
		internal ArrayList			fSQLListeners = new ArrayList();

		private bool				fCanReorderDatasources = true;

		internal bool ControlsCreated
		{
			get
			{
				return fControlsCreated;
			}
		}

		internal ContextMenuStrip PopupMenu
		{
			get
			{
				return fPopupMenu;
			}
		}

		public event DiagramObjectAddingEventHandler DiagramObjectAdding;
		public event DiagramObjectAddedEventHandler DiagramObjectAdded;
		/// <summary>
		/// Raised by ParseSQL on a parse error; when no handler is attached, the SQLError is
		/// rethrown instead.
		/// </summary>
		private event SqlErrorEvenHandler SqlError;

		private int						fExpressionColumnWidth = 100;
		#endregion
		#region Properties

		[
		DefaultValue(false),
		Description("In the offline mode the query builder will don't try to retrieve information from a database.")
		]
		public bool OfflineMode
		{
			get
			{
				// The flag lives in the metadata container, so the builder and the container
				// always agree on it.
				return GetOfflineMode();
			}
			set
			{
				SetOfflineMode(value);
			}
		}

		[ 
		Description("SQL dialect to use for query parsing."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public BaseSyntaxProvider SyntaxProvider
		{
			get
			{
				return fSyntaxProvider;
			}
			set
			{
				SetSyntaxProvider(value);
			}
		}

		[ 
		Description("Database connection provider."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public BaseMetadataProvider MetadataProvider
		{
			get
			{
				return fMetadataProvider;
			}
			set
			{
				SetMetadataProvider(value);
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Database object filter to use during the retrieving of database objects.")
		]
		public MetadataFilter MetadataFilter
		{
			get
			{
				return fMetadataFilter;
			}
			set
			{
				SetMetadataFilter(value);
			}
		}

		[Browsable(false)]
		public Query Query
		{
			get
			{
				return fQuery;
			}
		}

		[Browsable(false)]
		public SQLSelectStatement ResultQueryAST
		{
			get
			{
				return fResultQueryAST;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public SubQuery ActiveSubQuery
		{
			get
			{
				return fActiveSubquery;
			}
			set
			{
				SetActiveSubquery(value);
			}
		}

		[
		Browsable(false)
		]
		public int SubQueryCount
		{
			get
			{
				return GetSubQueryCount();
			}
		}

		[
		Browsable(false)
		]
		public System.Collections.Generic.List<SubQuery> SubQueries
		{
			get
			{
				return fSubQueries;
			}
		}

		/// <summary>
		/// Reading returns the root query's ResultSQL. Writing may defer the reload to the message
		/// loop when the control has a parent (see SetSQL).
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public string SQL
		{
			get
			{
				return GetSQL();
			}
			set
			{
				SetSQL(value);
			}
		}

		/// <summary>
		/// Reads the same as SQL, but writing loads the new statement before returning, which
		/// SetLayout relies on.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public string SyncSQL
		{
			get
			{
				return GetSQL();
			}
			set
			{
				SetSyncSQL(value);
			}
		}

		[
		Browsable(false)
		]
		public MetadataContainer MetadataContainer
		{
			get
			{
				return fMetadataContainer;
			}
		}

		[Browsable(false)]
		public ParameterList Parameters
		{
			get
			{
				return fParameters;
			}
		}

		[Browsable(false)]
		public QueryStatistics QueryStatistics
		{
			get
			{
				return fStatistics;
			}
		}

		[Browsable(false)]
		public bool IsUpdating
		{
			get
			{
				return GetIsUpdating();
			}
		}

		[
		Browsable(false),
		DefaultValue(true)
		]
		public bool CanReorderDatasources
		{
			get
			{
				return fCanReorderDatasources;
			}
			set
			{
				SetCanReorderDatasources(value);
			}
		}

		[
		DefaultValue(false),
		Description("Snap objects on the diagram pane to a virtual grid.")
		]
		public bool SnapDiagramObjects
		{
			get
			{
				return fSnapDiagramObjects;
			}
			set
			{
				fSnapDiagramObjects = value;
			}
		}

		[
		Description("Cell size of an virtual grid to snap diagram objects to.")
		]
		public Size SnapSize
		{
			get
			{
				return fSnapSize;
			}
			set
			{
				SetSnapSize(value);
			}
		}

		[
		DefaultValue(true),
		Description("Show the criteria list.")
		]
		public bool CriteriaListVisible
		{
			get
			{
				return fCriteriaListVisible;
			}
			set
			{
				SetColumnsListVisible(value);
			}
		}

		[
		DefaultValue(false),
		Description("Quote all identifiers.")
		]
		public bool QuoteAllIdentifiers
		{
			get
			{
				return fQuoteAllIdentifiers;
			}
			set
			{
				SetQuoteAllIdentifiers(value);
			}
		}

		[DefaultValue(ObjectPrefixSkippingEnum.SkipAll)]
		public ObjectPrefixSkippingEnum ObjectPrefixSkipping
		{
			get
			{
				return fObjectPrefixSkipping;
			}
			set
			{
				SetObjectPrefixSkipping(value);
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public LinkPainter LinkStyle
		{
			get
			{
				return fLinkStyle;
			}
			set
			{
				SetLinkStyle(value);
			}
		}

		[
		Description("The background color of the diagram objects."),
		DefaultValue(typeof(SystemColors), "Window")
		]
		public Color DiagramObjectColor
		{
			get
			{
				return fDiagramObjectColor;
			}
			set
			{
				SetDiagramObjectColor(value);
			}
		}

		[
		Description("The font used to display text in the diagram objects.")
		]
		public Font DiagramObjectFont
		{
			get
			{
				return fDiagramObjectFont;
			}
			set
			{
				SetDiagramObjectFont(value);
			}
		}

		[
		Description("The font used to display text in the structure and metadata trees.")
		]
		public Font TreeFont
		{
			get
			{
				return fTreeFont;
			}
			set
			{
				SetTreeFont(value);
			}
		}

		[
		Description("The font used to display text in the criteria list.")
		]
		public Font CriteriaListFont
		{
			get
			{
				return fCriteriaListFont;
			}
			set
			{
				SetCriteriaListFont(value);
			}
		}

		[
		DefaultValue(134),
		Description("Height of the criteria list.")
		]
		public int CriteriaListHeight
		{
			get
			{
				return fCriteriaListHeight;
			}
			set
			{
				SetCriteriaListHeight(value);
			}
		}

		[
		DefaultValue(100),
		Description("Width of the expression columns of the criteria list.")
		]
		public int ExpressionColumnWidth
		{
			get
			{
				return fExpressionColumnWidth;
			}
			set
			{
				SetColumnWidthExpression(value);
			}
		}

		[
		DefaultValue(TabsAlignment.Left),
		Description("Align tabs to the left or right edge.")
		]
		public TabsAlignment TabsAlignment
		{
			get
			{
				return fTabsAlignment;
			}
			set
			{
				SetTabsAlignment(value);
			}
		}

		[
		DefaultValue(TabAppearance.Normal),
		Description("Indicates whether the tabs are painted as buttons or regular tabs.")
		]
		public TabAppearance TabsAppearance
		{
			get
			{
				return fTabsAppearance;
			}
			set
			{
				SetTabsAppearance(value);
			}
		}

		[
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Options of the Add Object Form.")
		]
		public AddObjectFormOptions AddObjectFormOptions
		{
			get
			{
				return fAddObjectFormOptions;
			}
			set
			{
				SetAddObjectFormOptions(value);
			}
		}

		[
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Options of the Query Structure Tree.")
		]
		public QueryStructureTreeOptions QueryStructureTreeOptions
		{
			get
			{
				return fStructureTreeOptions;
			}
			set
			{
				SetTreeOptions(value);
			}
		}

		[
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Options of the Metadata Tree.")
		]
		public MetadataTreeOptions MetadataTreeOptions
		{
			get
			{
				return fMetadataTreeOptions;
			}
			set
			{
				SetTreeOptionsMetadata(value);
			}
		}

		[
		DefaultValue(80),
		Description("Default width of the data source object placed on the diagram pane.")
		]
		public int DefaultDiagramObjectWidth
		{
			get
			{
				return fDefaultDiagramObjectWidth;
			}
			set
			{
				SetDefaultDiagramObjectWidth(value);
			}
		}

		[
		DefaultValue(-1),
		Description("Maximum height of a data source objects placed on the diagram pane. Default is -1 (auto height).")
		]
		public int MaxDiagramObjectHeight
		{
			get
			{
				return fMaxDiagramObjectHeight;
			}
			set
			{
				SetMaxDiagramObjectHeight(value);
			}
		}
		internal bool IsDesignMode
		{
			get
			{
				return DesignMode;
			}
		}

		/// <summary>
		/// An XML string holding the SQL text plus each subquery's saved layout; see GetLayout and
		/// SetLayout.
		/// </summary>
		[
		Description("Using this property you can save or restore the SQL query and layout of data source objects on the diagram pane."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public string LayoutSQL
		{
			get
			{
				return GetLayout();
			}
			set
			{
				SetLayout(value);
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Builds and docks the child controls, then loads an empty select statement and creates
		/// the query pages. The order matters because CreateControls reads the active subquery's
		/// QueryPage, which exists only after the root query is loaded and made active.
		/// </summary>
		public QueryBuilder()
		{
			this.fSubQueries = new List<SubQuery>();
			this.fPopupMenu = new ContextMenuStrip();
			this.fParameters = new ParameterList();
			this.fStatistics  = new QueryStatistics();
			this.fMetadataContainer  = new MetadataContainer(null);
			this.fMetadataFilter  = new MetadataFilter();
			this.fQuery  = new Query(null, this, null);
			this.fLinkStyle  = new LinkPainterAccess(this);
			this.fAddObjectFormOptions  = new AddObjectFormOptions(this);
			this.fStructureTreeOptions  = new QueryStructureTreeOptions(this);
			this.fMetadataTreeOptions  = new MetadataTreeOptions(this);
			this.fStructureSpacePanel  = new PanelControl();
			this.fStructurePanel  = new PanelControl();
			this.fStructureTree  = new QueryStructureTree(this);
			this.fStructureSplitter  = new Splitter();
			this.fMetadataSpacePanel  = new PanelControl();
			this.fMetadataPanel  = new PanelControl();
			this.fMetadataTree  = new MetadataTree(this);
			this.fMetadataSplitter = new Splitter();
			this.fTabs  = new CustomTabControl();

			// Layout is suspended on every container while children are added and docked, so
			// docking is computed once by the ResumeLayout calls below.
			this.fStructureSpacePanel.SuspendLayout();
			this.fStructurePanel.SuspendLayout();
			this.fMetadataSpacePanel.SuspendLayout();
			this.fMetadataPanel.SuspendLayout();
			this.SuspendLayout();

			this.fStructureSpacePanel.Controls.Add(this.fStructurePanel);
			this.fStructureSpacePanel.Dock = DockStyle.Left; 
			this.fStructureSpacePanel.Location = new System.Drawing.Point(0, 0);
			this.fStructureSpacePanel.Name = "fStructureSpacePanel";
			this.fStructureSpacePanel.Size = new System.Drawing.Size(150, 344);
			this.fStructureSpacePanel.TabIndex = 0;

			this.fStructurePanel.Controls.Add(this.fStructureTree);
			this.fStructurePanel.Dock = DockStyle.Fill; 
			this.fStructurePanel.Location = new System.Drawing.Point(0, 0);
			this.fStructurePanel.Name = "fStructurePanel";
			this.fStructurePanel.Size = new System.Drawing.Size(150, 344);
			this.fStructurePanel.TabIndex = 1;
			
			this.fStructureTree.Dock = DockStyle.Fill; 
			this.fStructureTree.HideSelection = false;
			this.fStructureTree.Location = new System.Drawing.Point(0, 0);
			this.fStructureTree.Name = "fStructureTree";
			this.fStructureTree.QueryBuilder = null;
			this.fStructureTree.Size = new System.Drawing.Size(150, 344);
			this.fStructureTree.TabIndex = 2;

			this.fStructureSplitter.Location = new System.Drawing.Point(150, 0);
			this.fStructureSplitter.Name = "fStructureSplitter";
			this.fStructureSplitter.Size = new System.Drawing.Size(3, 344);
			this.fStructureSplitter.TabIndex = 3;
			this.fStructureSplitter.TabStop = false;
			this.fMetadataSpacePanel.Controls.Add(this.fMetadataPanel);
			this.fMetadataSpacePanel.Dock = DockStyle.Right; 
			this.fMetadataSpacePanel.Location = new System.Drawing.Point(298, 0);
			this.fMetadataSpacePanel.Name = "fMetadataSpacePanel";
			this.fMetadataSpacePanel.Size = new System.Drawing.Size(150, 344);
			this.fMetadataSpacePanel.TabIndex = 0;

			this.fMetadataPanel.Controls.Add(this.fMetadataTree);
			this.fMetadataPanel.Dock = DockStyle.Fill;
			this.fMetadataPanel.Location = new System.Drawing.Point(0, 0);
			this.fMetadataPanel.Name = "fMetadataPanel";
			this.fMetadataPanel.Size = new System.Drawing.Size(150, 344);
			this.fMetadataPanel.TabIndex = 0;

			this.fMetadataTree.Dock = DockStyle.Fill;
			this.fMetadataTree.HideSelection = false;
			this.fMetadataTree.Location = new System.Drawing.Point(0, 0);
			this.fMetadataTree.Name = "fMetadataTree";
			this.fMetadataTree.QueryBuilder = null;
			this.fMetadataTree.Size = new System.Drawing.Size(150, 344);
			this.fMetadataTree.TabIndex = 1;

			this.fMetadataSplitter.Dock = DockStyle.Right; 
			this.fMetadataSplitter.Location = new System.Drawing.Point(295, 0);
			this.fMetadataSplitter.Name = "fMetadataSplitter";
			this.fMetadataSplitter.Size = new System.Drawing.Size(3, 344);
			this.fMetadataSplitter.TabIndex = 1;
			this.fMetadataSplitter.TabStop = false;
			this.fTabs.Dock = DockStyle.Fill; 
			this.fTabs.Location = new System.Drawing.Point(153, 0);
			this.fTabs.Name = "fPages";
			this.fTabs.QueryBuilder = null;
			this.fTabs.SelectedIndex = 0;
			this.fTabs.Size = new System.Drawing.Size(142, 344);
			this.fTabs.TabIndex = 2;
			// Docked children are laid out from the last added to the first. The right panel and
			// splitter and the left panel and splitter claim their edges first, and fTabs, added
			// first, fills what remains. The structure splitter relies on the Splitter default of
			// left docking.
			this.Controls.Add(this.fTabs);
			this.Controls.Add(this.fStructureSplitter);
			this.Controls.Add(this.fStructureSpacePanel);
			this.Controls.Add(this.fMetadataSplitter);
			this.Controls.Add(this.fMetadataSpacePanel);
			this.Name = "QueryBuilder";
			this.Size = new System.Drawing.Size(448, 344);

			this.fStructureSpacePanel.ResumeLayout(false);
			this.fStructurePanel.ResumeLayout(false);
			this.fMetadataSpacePanel.ResumeLayout(false);
			this.fMetadataPanel.ResumeLayout(false);
			this.ResumeLayout(false);

			// Owner links are wired only after layout resumes. The metadata tree also shares this
			// builder's container, so both see the same loaded objects.
			fTabs.QueryBuilder = this;
			fStructureTree.QueryBuilder = this;
			fMetadataTree.QueryBuilder = this;
			fMetadataTree.MetadataContainer = this.MetadataContainer;
			// Loading runs inside an update bracket, and the try/finally keeps the counter
			// balanced if loading throws.
			BeginUpdate();
			try
			{
				SQLSelectStatement selectAST;
				{
					BaseSyntaxProvider Value = null;
					// With no syntax provider yet, the statement starts empty and unbound to a
					// dialect.
					selectAST = new SQLSelectStatement(Value);
				}
				this.fQuery.LoadFromAST(selectAST);
				// The root query becomes the active subquery and gets one union part as its active
				// union subquery; RepaintDiagramPane and SetActiveSubquery walk that chain.
				this.fActiveSubquery = fQuery;
				this.fQuery.ActiveUnionSubquery = fQuery.Add();
			}
			finally
			{
				EndUpdate();
			}
			
			// CreateControls needs fActiveSubquery set above. DoUpdateControlParams then applies
			// fonts, tab alignment and tree visibility to the new controls.
			CreateControls();
			DoUpdateControlParams();

			// Each time the control becomes visible, the metadata tree is filled if empty and the
			// structure tree is refreshed.
			this.VisibleChanged += new EventHandler(QueryBuilder_VisibleChanged);
		}

		protected override void Dispose( bool disposing )
		{
			// Raised before any disposal so child code called during base.Dispose can see it;
			// nothing resets it.
			fIsDisposing = true;
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The ResetX and ShouldSerializeX pairs follow the designer naming convention. The
		/// property grid calls them by reflection to reset a property and to decide whether to
		/// write it into generated code.
		/// </summary>
		private void ResetSnapSize()
		{
			this.SnapSize = new Size(5, 5);
		}

		private bool ShouldSerializeSnapSize()
		{
			return this.SnapSize != new Size(5, 5);
		}

		private void ResetDiagramObjectFont()
		{
			this.DiagramObjectFont = DefaultFont;
		}

		private bool ShouldSerializeDiagramObjectFont()
		{
			return this.DiagramObjectFont != DefaultFont;
		}

		private void ResetTreeFont()
		{
			this.TreeFont = DefaultFont;
		}

		private bool ShouldSerializeTreeFont()
		{
			return this.TreeFont != DefaultFont;
		}

		private void ResetCriteriaListFont()
		{
			this.CriteriaListFont = DefaultFont;
		}

		private bool ShouldSerializeCriteriaListFont()
		{
			return this.CriteriaListFont != DefaultFont;
		}

		/// <summary>
		/// Assigning the same instance does nothing; a different provider is stored and also handed
		/// to the metadata container.
		/// </summary>
		private void SetMetadataProvider(BaseMetadataProvider Value)
		{
			if (Value != this.fMetadataProvider)
			{
				this.fMetadataProvider = Value;
				fMetadataContainer.MetadataProvider = this.fMetadataProvider; 
			}
		}

		/// <summary>
		/// Moves the change-notification subscription from the old provider to the new one, so only
		/// the current dialect calls SyntaxProviderPropsChanged. It then shares the provider with
		/// the container and statistics, and ReadSyntaxProviderCaps clears the query, so a dialect
		/// change discards the current query.
		/// </summary>
		private void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			if (this.fSyntaxProvider != Value)
			{
				if (this.fSyntaxProvider != null)
					this.fSyntaxProvider.UnsubscribeFromNotifications(this);
				this.fSyntaxProvider = Value;
				if (this.fSyntaxProvider != null)
					this.fSyntaxProvider.SubscribeForNotifications(this);
				this.fMetadataContainer.SyntaxProvider = this.SyntaxProvider; 
				this.fStatistics.SyntaxProvider = this.SyntaxProvider;
				ReadSyntaxProviderCaps();
			}
		}

		private bool GetOfflineMode()
		{
			return this.fMetadataContainer.OfflineMode;
		}

		private void SetOfflineMode(bool AValue)
		{
			this.fMetadataContainer.OfflineMode = AValue;
		}

		/// <summary>
		/// Copies the values into the existing options object through Assign instead of replacing
		/// it, so handlers attached to its Update event, such as the add-object form's, stay
		/// attached.
		/// </summary>
		private void SetAddObjectFormOptions(AddObjectFormOptions Value)
		{
			this.fAddObjectFormOptions.Assign(Value);
		}

		private void SetDiagramObjectColor(Color Value)
		{
			if (this.fDiagramObjectColor != Value)
			{
				this.fDiagramObjectColor = Value;
				DoUpdateControlParams();
			}
		}

		/// <summary>
		/// Unlike the color setter, the font setters refresh the controls even when the same font
		/// is assigned again.
		/// </summary>
		private void SetDiagramObjectFont(Font Value)
		{
			this.fDiagramObjectFont = Value;
			DoUpdateControlParams();
		}

		/// <summary>
		/// Pushes the builder's visual settings onto the child controls; every setter for a
		/// layout-affecting property calls it. Right alignment turns on both RightToLeft and
		/// RightToLeftLayout so the tab strip is mirrored, while Left leaves both off.
		/// </summary>
		internal void DoUpdateControlParams()
		{
			this.fTabs.Appearance = this.TabsAppearance;
			this.fTabs.RightToLeft = this.TabsAlignment == TabsAlignment.Right ? RightToLeft.Yes : RightToLeft.No;
			this.fTabs.RightToLeftLayout = this.TabsAlignment == TabsAlignment.Right;

			if (this.fStructureTreeOptions.TreeVisible)
			{
				fStructureTree.Font = TreeFont;
				this.fStructureSplitter.Visible = true;
				this.fStructureSpacePanel.Visible = true;
				// The splitter is moved to the panel's current right edge; for example, a
				// 150-pixel panel puts it at x=150.
				fStructureSplitter.Left = this.fStructureSpacePanel.Width;
				fStructureTree.ImageList = this.QueryStructureTreeOptions.ImageList;
				UpdateQueryStructureTree();
			}
			else
			{
				this.fStructureSpacePanel.Visible = false;
				this.fStructureSplitter.Visible = false;
			}
			if (this.fMetadataTreeOptions.TreeVisible)
			{
				fMetadataTree.Font = TreeFont;
				this.fMetadataSplitter.Visible = true;
				this.fMetadataSpacePanel.Visible = true;
				fMetadataSplitter.Left = this.fMetadataSpacePanel.Width;
				fMetadataTree.ImageList = this.MetadataTreeOptions.ImageList;
				// Reloads with false here; the visibility handler passes true only when the tree
				// is empty.
				fMetadataTree.ReloadNodes(false);
			}
			else
			{
				this.fMetadataSpacePanel.Visible = false;
				this.fMetadataSplitter.Visible = false;
			}
			// Query pages exist only after both the builder and the root query have created their
			// controls; before that, only the builder-level controls are touched.
			if (this.ControlsCreated && fQuery.ControlsCreated)
				fQuery.DoUpdateContolParams();
		}

		public void UpdateQueryStructureTree()
		{
			fStructureTree.UpdateTree();
		}

		/// <summary>
		/// Each link in the chain from active subquery to active union subquery to its controls is
		/// checked. Calling this before CreateControls, or with no active subquery, therefore does
		/// nothing.
		/// </summary>
		public void RepaintDiagramPane()
		{
			if (this.ActiveSubQuery != null)
				if (this.ActiveSubQuery.ActiveUnionSubquery != null)
					if (this.ActiveSubQuery.ActiveUnionSubquery.ControlsCreated)
						this.ActiveSubQuery.ActiveUnionSubquery.UnionPage.DiagramPane.Invalidate();
		}

		/// <summary>
		/// Always read from the root query, so text still pending in fTmpSQL is not visible here
		/// until it has been loaded.
		/// </summary>
		private string GetSQL()
		{
			return fQuery.ResultSQL;
		}

		//SecuritySafeCritical Item
		[System.Security.SecuritySafeCritical]
		private void SetSQL(string Value)
		{

			// A parse error handled by SqlError leaves fTmpSQL null and the query untouched.
			// Otherwise the parsed text is re-rendered with the current quoting and prefix
			// settings and compared with the current SQL, so text that differs only in formatting
			// does not reload the query.
			this.fTmpSQL = this.ParseSQL(Value);
			if (this.fTmpSQL != null)
			{
				string currentSQL = this.fQuery.ResultSQL;
				if (this.fTmpSQL.SimpleSQL(GetQuoteAllIdentifiersInternal(), this.ObjectPrefixSkipping, MetadataContainer.DefaultDatabaseName, MetadataContainer.DefaultSchemaNames) !=
					currentSQL)
				{
					// When parented, loading is deferred by posting a message with the number
					// WndProc checks, and SetSqlInternal then runs from the message loop after
					// this setter has returned. Without a parent, the load happens at once.
					if (this.Parent != null)
						Win32.PostMessage(this.Handle, 1025, 0, 0);
					else
						SetSqlInternal();
				}
				else
					this.fTmpSQL = null;
			}
		}

		/// <summary>
		/// Uses the same comparison as SetSQL but always loads before returning, so callers can
		/// rely on the new subqueries existing immediately.
		/// </summary>
		private void SetSyncSQL(string Value)
		{
			fTmpSQL = ParseSQL(Value);
			if (fTmpSQL != null)
			{
				string currentSQL = this.fQuery.ResultSQL;
				if (fTmpSQL.SimpleSQL(GetQuoteAllIdentifiersInternal(), this.ObjectPrefixSkipping, MetadataContainer.DefaultDatabaseName, MetadataContainer.DefaultSchemaNames) !=
					currentSQL)
					SetSqlInternal();
				else
					fTmpSQL = null;
			}
		}

		/// <summary>
		/// Consumes fTmpSQL. If another set has already consumed or cleared it, a posted message
		/// arriving later does nothing. The old query is cleared and the AST is loaded inside an
		/// update bracket, and the union navigation bar is realigned only when parented.
		/// </summary>
		private void SetSqlInternal()
		{
			if (fTmpSQL != null)
			{
				BeginUpdate();
				try
				{
					ClearInternal();
					fQuery.LoadFromAST(fTmpSQL);
					fTmpSQL = null;
					if (Parent != null)
						fQuery.ActiveUnionSubquery.RequestAlignUnionNavbar();
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		/// <summary>
		/// The tab follows the new subquery only when controls exist. The structure tree selection
		/// is updated in every case, including when Value is null.
		/// </summary>
		private void SetActiveSubquery(SubQuery Value)
		{
			if (this.ActiveSubQuery != Value)
			{
				this.fActiveSubquery = Value;
				if (this.fControlsCreated)
				{
					// The tab is switched only when the new value is not null.
					if (this.fActiveSubquery != null)
						fTabs.SelectedTab = this.fActiveSubquery.QueryPage;
					if (this.ActiveSubQuery != null)
						if (this.ActiveSubQuery.ActiveUnionSubquery != null)
							this.ActiveSubQuery.UpdateActiveUnionSubQueryControls();
				}
				UpdateTreePosition(this.ActiveSubQuery);
			}
		}

		private int GetSubQueryCount()
		{
			return fSubQueries.Count;
		}

		private void SetLinkStyle(LinkPainter Value)
		{
			if (this.fLinkStyle != Value)
			{
				this.fLinkStyle = Value;
			}
		}

		/// <summary>
		/// Returns the painter's full type name, or an empty string when none is set;
		/// SetLinkPainterClassName maps a name back through Helpers.LinkPainterList.
		/// </summary>
		private string GetLinkPainterClassName()
		{
			if (this.fLinkStyle != null)
				return this.fLinkStyle.GetType().ToString();
			else
				return "";
		}

		private void SetLinkPainterClassName(string Value)
		{
			this.fLinkStyle = Helpers.LinkPainterList.CreateByName(Value, this);
		}

		private Type GetLinkPainterClass()
		{
			if (this.fLinkStyle != null)
				return this.fLinkStyle.GetType();
			else
				return null;
		}

		private void SetLinkPainterClass(Type Value)
		{
			if (this.fLinkStyle != null)
				this.fLinkStyle = null;
			this.fLinkStyle = Helpers.LinkPainterList.CreateByType(Value, this);
		}

		private void SetMetadataFilter(MetadataFilter Value)
		{
			this.fMetadataFilter = Value;
		}

		/// <summary>
		/// Only a real change triggers a control refresh, so repeated assignments of the same
		/// height cost nothing.
		/// </summary>
		private void SetCriteriaListHeight(int Value)
		{
			if (this.fCriteriaListHeight != Value)
			{
				this.fCriteriaListHeight = Value;
				DoUpdateControlParams();
			}
		}

		private bool GetIsUpdating()
		{
			return this.fUpdating > 0;
		}

		private void SetTreeOptions(QueryStructureTreeOptions Value)
		{
			this.fStructureTreeOptions = Value;
		}

		private void SetColumnsListVisible(bool Value)
		{
			if (fCriteriaListVisible != Value)
			{
				fCriteriaListVisible = Value;
				DoUpdateControlParams();
			}
		}
		
		/// <summary>
		/// Called by the syntax provider subscribed to in SetSyntaxProvider; any property change on
		/// the dialect clears the query.
		/// </summary>
		public void SyntaxProviderPropsChanged(BaseSyntaxProvider Sender )
		{
			ReadSyntaxProviderCaps();
		}

		private void SetDefaultDiagramObjectWidth(int Value)
		{
			if (this.fDefaultDiagramObjectWidth != Value)
			{
				this.fDefaultDiagramObjectWidth = Value;
				DoUpdateControlParams();
			}
		}

		private void SetMaxDiagramObjectHeight(int Value)
		{
			if (this.fMaxDiagramObjectHeight != Value)
			{
				this.fMaxDiagramObjectHeight = Value;
				DoUpdateControlParams();
			}
		}

		/// <summary>
		/// Switching this option clears the whole query, including any data sources already placed.
		/// </summary>
		private void SetCanReorderDatasources(bool Value)
		{
			if (fCanReorderDatasources != Value) 
			{
				fCanReorderDatasources = Value;
				Clear();
			}
		}

		/// <summary>
		/// Maps the boolean to the quoting mode passed to SimpleSQL: true gives All and false gives
		/// IfNeed.
		/// </summary>
		internal IdentQuotation GetQuoteAllIdentifiersInternal()
		{
			if (fQuoteAllIdentifiers)
			{
				return IdentQuotation.All;
			}
			else
			{
				return IdentQuotation.IfNeed;
			}
		}

		private void SetQuoteAllIdentifiers(bool Value)
		{
			if (Value != fQuoteAllIdentifiers)
			{
				fQuoteAllIdentifiers = Value;
				Clear();
			}
		}

		/// <summary>
		/// Unlike the other clearing setters, this one clears even when the value is unchanged.
		/// </summary>
		private void SetObjectPrefixSkipping(ObjectPrefixSkippingEnum Value)
		{
			fObjectPrefixSkipping = Value;
			Clear();
		}

		private void SetColumnWidthExpression(int Value)
		{
			if (this.fExpressionColumnWidth != Value)
			{
				this.fExpressionColumnWidth = Value;
				DoUpdateControlParams();
			}
		}

		/// <summary>
		/// Each dimension is clamped to 0..20 before it is stored. For example, (-3, 25) becomes
		/// (0, 20) and (7, 7) stays as it is.
		/// </summary>
		private void SetSnapSize(Size Value)
		{
			if (Value.Width < 0)
				Value.Width = 0;
			if (Value.Width > 20)
				Value.Width = 20;
			if (Value.Height < 0)
				Value.Height = 0;
			if (Value.Height > 20)
				Value.Height = 20;

			if (this.fSnapSize != Value)
			{
				this.fSnapSize = Value;
			}
		}

		private void SetCriteriaListFont(Font Value)
		{
			this.fCriteriaListFont = Value;
			DoUpdateControlParams();
		}

		private void SetTabsAlignment(TabsAlignment Value)
		{
			this.fTabsAlignment = Value;
			DoUpdateControlParams();
		}

		private void SetTabsAppearance(TabAppearance Value)
		{
			this.fTabsAppearance = Value;
			DoUpdateControlParams();
		}
	
		private void SetTreeFont(Font Value)
		{
			this.fTreeFont = Value;
			DoUpdateControlParams();
		}

		/// <summary>
		/// Rebuilds everything derived from the root query's current AST. The result AST gets the
		/// current dialect, has its column prefixes restored and its names fixed up against the
		/// metadata, and then has its statistics computed. Parameters and the structure tree are
		/// refreshed next, and listeners are told last.
		/// </summary>
		internal void SQLUpdated()
		{
			ArrayList strings = new ArrayList();
			ArrayList errors = new ArrayList();
			fResultQueryAST = null;
			fTmpSQL = null;
			fResultQueryAST = (SQLSelectStatement)fQuery.ResultAST;
			fResultQueryAST.SyntaxProvider = this.SyntaxProvider;
			fResultQueryAST.RestoreColumnPrefixRecursive();
			fResultQueryAST.PrepareAndFixupRecursive(strings, errors, this.MetadataContainer);
			fResultQueryAST.PrepareCalcStatisticsRecursive();
			while (fResultQueryAST.CalcStatisticsRecursive() != 0);
			// Statistics and parameters are read from the fully prepared AST, so these steps must
			// stay after the loop.
			fStatistics.ReloadStatistics(fResultQueryAST);
			fParameters.ReloadParameterListFromAST(fResultQueryAST);
			if (fStructureTree != null)
				UpdateQueryStructureTree();
			for (int i = 0; i < fSQLListeners.Count; i++)
			{
				((BaseSQLBuilder)fSQLListeners[i]).OnSQLUpdated();
			}
		}

		/// <summary>
		/// Any change in the dialect clears the query and adds a fresh empty union part through
		/// Clear.
		/// </summary>
		protected void ReadSyntaxProviderCaps()
		{
			Clear();
		}

		internal void DoGetTabHeaderText(SubQuery AFor, ref string ACaption)
		{
		}

		/// <summary>
		/// Does nothing when the structure tree is hidden. Redraw is suspended while the matching
		/// node is looked up and selected, and it resumes even if the lookup throws.
		/// </summary>
		internal void UpdateTreePosition(ControlOwner Node)
		{
			if (fStructureTreeOptions.TreeVisible)
			{
				fStructureTree.BeginUpdate();
				try
				{
					this.fStructureTree.SelectedNode = this.fStructureTree.FindTreePosition(Node, fStructureTree.Nodes);
				}
				finally
				{
					fStructureTree.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Subscribes the new form to option changes. ShowAddObjectForm keeps the form, so this
		/// runs once per builder.
		/// </summary>
		protected Form CreateAddObjectForm()
		{
			Form result = new AddObjectForm(this, this.MetadataContainer);
			fAddObjectFormOptions.Update += new EventHandler(((AddObjectForm)result).NotifyOptionsChanged);
			return result;
		}

		/// <summary>
		/// Throws when no syntax provider is set. Blank or whitespace-only text is not parsed, and
		/// it yields a statement holding one subquery with an empty select list and FROM clause.
		/// The result is fixed up against the metadata before it is returned.
		/// </summary>
		protected SQLSelectStatement ParseSQL(string ASQL)
		{
			SQLSelectStatement selectAST = null;
			if (fSyntaxProvider != null)
			{
				ArrayList strings, errors;
				selectAST = null;
				if (ASQL.Trim() != "")
				{
					try
					{
						selectAST = fSyntaxProvider.ParseSelect(ASQL);
					}
					catch (SQLError e)
					{
						selectAST = null;
						if (this.SqlError != null)
						{
							this.SqlError(this, ASQL, e.Message, e.ErrorTokenValue, e.ErrorPos);
							return selectAST;
						}
						else
							throw;
					}
				}
				if (selectAST == null)
				{
					var tmpSQL = this.SyntaxProvider;
					SQLSubQuerySelectExpression subQueryFrom = new SQLSubQuerySelectExpression(tmpSQL);
					subQueryFrom.SelectItems = new SQLSelectItems(tmpSQL);
					subQueryFrom.From = new SQLFromClause(tmpSQL);
					selectAST = new SQLSelectStatement(tmpSQL);
					selectAST.Add(subQueryFrom);
				}
				strings = new ArrayList();
				errors = new ArrayList();
				selectAST.PrepareAndFixupRecursive(strings, errors, this.MetadataContainer);
			}
			else
				throw new System.Exception("No syntax provider.");
			return selectAST;
		}

		protected void ClearInternal()
		{
			fQuery.Clear();
		}

		internal void PopupMenuClear()
		{
			this.fPopupMenu.Items.Clear();
		}
		
		/// <summary>
		/// A null Parent adds the item at the top level of the shared popup menu; otherwise it
		/// becomes a child of Parent. Data is assigned only when it is non-null.
		/// </summary>
		internal ToolStripMenuItem PopupMenuAddItem(ToolStripMenuItem Parent, string ACaption, EventHandler AHandler,
			bool ADefault, bool AChecked, bool AEnabled, object	AData)
		{
			CustomMenuItem mi = new CustomMenuItem(ACaption, AHandler);
			mi.Checked = AChecked;
			mi.Enabled = AEnabled;
			if (AData != null)
				mi.Data = AData;
			if (Parent == null)
				this.fPopupMenu.Items.Add(mi);
			else
				Parent.DropDownItems.Add(mi);
			return mi;
		}

		internal void PopupMenuCompleted()
		{
		}

		internal void PopupMenuPopup(Point AWhere)
		{
			this.fPopupMenu.Show(this, AWhere);
		}
		#endregion
		#region Public methods
		/// <summary>
		/// After clearing, one empty union part is added back so the root query always has a part
		/// to show.
		/// </summary>
		public void Clear()
		{
			ClearInternal();
			fQuery.Add();
		}

		public bool IsSQLLoading()
		{
			return false;
		}

		/// <summary>
		/// A second call returns early. The root query builds its pages before the active
		/// subquery's tab is selected.
		/// </summary>
		public void CreateControls()
		{
			if (this.fControlsCreated)
				return;
			this.fControlsCreated = true;
			this.fQuery.CreateControls();
			fTabs.SelectedTab = this.fActiveSubquery.QueryPage;
		}

		public void DestroyControls()
		{
			if (!this.fControlsCreated)
				return;
			this.fControlsCreated = false;
			this.fQuery.DestroyControls();
		}

		/// <summary>
		/// The form is shown modally, and SQLUpdated runs after it closes whatever the dialog
		/// result, so added objects are reflected in the result AST.
		/// </summary>
		public void ShowAddObjectForm()
		{
			if (fAddObjectForm == null)
				fAddObjectForm = CreateAddObjectForm();
			fAddObjectForm.ShowDialog();
			SQLUpdated();
		}

		/// <summary>
		/// Calls nest, and each BeginUpdate must be matched by an EndUpdate; both also forward to
		/// the root query.
		/// </summary>
		public void BeginUpdate()
		{
			this.fUpdating++;
			this.fQuery.BeginUpdate();
		}

		public void EndUpdate()
		{
			this.fUpdating--;
			this.fQuery.EndUpdate();
		}

		/// <summary>
		/// Both provider checks happen inside the try blocks, so a missing provider still ends the
		/// container update and restores the default cursor before the exception escapes. Loaded
		/// objects replace the old ones and are sorted by name.
		/// </summary>
		public void RefreshMetadata()
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				fMetadataContainer.BeginUpdate();
				try
				{
					if (SyntaxProvider == null)
						throw new System.Exception("No syntax provider.");
					if (MetadataProvider == null)
						throw new System.Exception("No metadata provider");
					fMetadataContainer.Clear();
					fMetadataContainer.LoadMetadataByFilter(MetadataFilter, null);
					fMetadataContainer.SortByNames();
				}
				finally
				{
					fMetadataContainer.EndUpdate();
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// The argument is cast to SQLQualifiedName, so any other SQLDatabaseObject subtype throws
		/// InvalidCastException.
		/// </summary>
		public bool IsNameOfTable(SQLDatabaseObject Name)
		{
			return (fMetadataContainer.FindTableByFullName((SQLQualifiedName)Name) != null);
		}

		public bool IsNameOfView(SQLDatabaseObject Name)
		{
			return (fMetadataContainer.FindViewByFullName((SQLQualifiedName)Name) != null);
		}

		public bool IsNameOfProcedure(SQLDatabaseObject Name)
		{
			return (fMetadataContainer.FindProcedureByFullName((SQLQualifiedName)Name) != null);
		}

		/// <summary>
		/// The list is always cleared. In offline mode it stays empty and no provider is queried.
		/// </summary>
		public void GetDatabaseList(SQLQualifiedNameList ADatabaseList)
		{
			ADatabaseList.Clear();
			if (!OfflineMode)
				SyntaxProvider.GetDatabaseList(MetadataProvider, ADatabaseList);
		}

		public void LoadMetadata(SQLQualifiedName ADatabase)
		{
			fMetadataContainer.LoadMetadataByFilter(MetadataFilter, ADatabase);
		}

		public void LoadMetadataByFilter(MetadataFilter AMetadataFilter, SQLQualifiedName ADatabase)
		{
			fMetadataContainer.LoadMetadataByFilter(MetadataFilter, ADatabase);
		}

		public void LoadMetadataByMask(string AObjectMask, string ASchemaMask, SQLQualifiedName ADatabase)
		{
			fMetadataContainer.LoadMetadataByMask(AObjectMask, ASchemaMask, ADatabase);
		}

		public void ClearMetadataByMask(string AObjectMask, string ASchemaMask, SQLQualifiedName ADatabase)
		{
			fMetadataContainer.ClearMetadataByMask(AObjectMask, ASchemaMask, ADatabase);
		}

		/// <summary>
		/// Names is cleared first, then filled with visible tables whose System flag equals the
		/// argument: false lists user tables only, true lists system tables only. Each entry pairs
		/// the unquoted qualified name with the full name object.
		/// </summary>
		public void GetTableNames(ArrayList Names, bool System)
		{
			Names.Clear();
			for (int i = 0; i < fMetadataContainer.Count; i++)
			{
				MetadataObject curObject = fMetadataContainer[i];
				if (curObject.Visible)
				{
					if ((!System && !curObject.System) || (System && curObject.System))
					{
						if (curObject is MetadataTable)
						{
							Names.Add(new TextAndObject(curObject.FullName.QualifiedNameWithoutQuotes, curObject.FullName));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same filtering as GetTableNames, keeping only MetadataView objects.
		/// </summary>
		public void GetViewNames(ArrayList Names, bool System)
		{
			Names.Clear();
			for (int i = 0; i < fMetadataContainer.Count; i++)
			{
				MetadataObject curObject = fMetadataContainer[i];
				if (curObject.Visible)
				{
					if ((!System && !curObject.System) || (System && curObject.System))
					{
						if (curObject is MetadataView)
						{
							Names.Add(new TextAndObject(curObject.FullName.QualifiedNameWithoutQuotes, curObject.FullName));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same filtering as GetTableNames, keeping only MetadataProcedure objects.
		/// </summary>
		public void GetProcedureNames(ArrayList Names, bool System)
		{
			Names.Clear();
			for (int i = 0; i < fMetadataContainer.Count; i++)
			{
				MetadataObject curObject = fMetadataContainer[i];
				if (curObject.Visible)
				{
					if ((!System && !curObject.System) || (System && curObject.System))
					{
						if (curObject is MetadataProcedure)
						{
							Names.Add(new TextAndObject(curObject.FullName.QualifiedNameWithoutQuotes, curObject.FullName));
						}
					}
				}
			}
		}
		#endregion

		private void SetTreeOptionsMetadata(MetadataTreeOptions Value)
		{
			this.fMetadataTreeOptions.Assign(Value);
		}

		private void QueryBuilder_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Handlers receive abort by reference and can set it to true to cancel adding the object.
		/// </summary>
		public void OnQueryObjectAdding(SQLFromSource fromObject, System.Drawing.Point pos, ref bool abort)
		{
			if (this.DiagramObjectAdding != null)
				this.DiagramObjectAdding(fromObject, pos, ref abort);
		}

		public void OnQueryObjectAdded(UnionSubQuery query, DataSource addedObject)
		{
			if (this.DiagramObjectAdded != null)
				this.DiagramObjectAdded(query, addedObject);
		}

		/// <summary>
		/// Metadata nodes load only when the control is shown with an empty tree; the structure
		/// tree is refreshed on every show.
		/// </summary>
		private void QueryBuilder_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				if (fMetadataTree.Nodes.Count == 0)
					fMetadataTree.ReloadNodes(true);
				UpdateQueryStructureTree();
			}
		}

		protected override void WndProc(ref Message m)
		{
			// Handles the deferred load posted by SetSQL before normal message processing.
			if (m.Msg == 1025)
				SetSqlInternal();
			base.WndProc(ref m);
		}

		/// <summary>
		/// Writes a root element with an SQL child holding the current text and a SubQueries child
		/// to which each subquery appends its layout. Any exception yields an empty string rather
		/// than partial XML.
		/// </summary>
		private string GetLayout()
		{
			string Result = "";
			try
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				System.Xml.XmlElement layoutElement = doc.CreateElement("ActiveQueryBuilderLayout");
				doc.AppendChild(layoutElement);
				System.Xml.XmlElement sqlElement = doc.CreateElement("SQL");
				sqlElement.InnerText = SQL;
				layoutElement.AppendChild(sqlElement);
				System.Xml.XmlElement sqElement = doc.CreateElement("SubQueries");
				layoutElement.AppendChild(sqElement);
				for (int i = 0; i < this.SubQueryCount; i++)
					this.SubQueries[i].SaveLayout(doc, sqElement);
				Result = doc.OuterXml;
			} 
			catch
			{
				Result = ""; 
			}
			return Result;
		}

		/// <summary>
		/// The SQL is applied through SyncSQL so the subqueries exist before their layouts are read
		/// from SubQueries. A missing element skips the matching step, and any exception is
		/// swallowed, leaving whatever had already been applied.
		/// </summary>
		private void SetLayout(string ALayout)
		{
			try
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.LoadXml(ALayout);
				System.Xml.XmlElement layoutElement = doc.DocumentElement;
				if (layoutElement != null)
				{
					System.Xml.XmlElement SQLElement = (System.Xml.XmlElement) Helpers.FindChildByName("SQL", layoutElement);
					if (SQLElement != null)
					{
						SyncSQL = SQLElement.InnerText;
						System.Xml.XmlElement sqElement = (System.Xml.XmlElement) Helpers.FindChildByName("SubQueries", layoutElement);
						if (sqElement != null)
							for (int i = 0; i < this.SubQueryCount; i++)
								this.SubQueries[i].LoadLayout(sqElement);
					}
				}
			}
			catch {}
		}
	}
}

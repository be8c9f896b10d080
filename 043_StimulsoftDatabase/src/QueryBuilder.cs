/*
 * Hosts a visual SQL query builder in a three-pane layout: a query structure tree on the left, a
 * tab control of query pages in the middle and a metadata tree on the right, with splitters
 * between them. The control owns the top-level Query, the syntax and metadata providers, and a
 * MetadataContainer that it shares with the trees and the add-object form. SQL text set through
 * SQL or SyncSQL is parsed into an AST, compared with the current result SQL, and loaded into the
 * Query between BeginUpdate and EndUpdate, either at once or later through a posted window
 * message. After the query changes, SQLUpdated rebuilds the result AST, statistics and parameters,
 * refreshes the structure tree and notifies the registered listeners. Many property setters store
 * their value and call DoUpdateControlParams to push it to the child controls, while quoting,
 * prefix skipping, reordering and syntax-provider changes reset the query with Clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Stimulsoft.Controls;
using Stimulsoft.Base.Drawing;
using System.Security;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Database
{
	/// <summary>
	/// A control that responds to the work of the query builder.
	/// </summary>
	[ToolboxItem(false)]
	public class QueryBuilder : UserControl, ISyntaxProviderPropsChanged
	{
		/// <summary>
		/// Private window message id, one above WM_USER (1024). SetSQL posts it to this control's
		/// own handle and WndProc answers by calling SetSqlInternal, so loading the parsed query
		/// waits until the message loop runs.
		/// </summary>
		private const int WM_SET_SQL = 1025;

        /// <summary>
        /// Objects notified at the end of SQLUpdated. Each entry is cast to BaseSQLBuilder there,
        /// so an entry of any other type throws InvalidCastException at that point.
        /// </summary>
        internal ArrayList fSQLListeners = new ArrayList();

	    private BaseSyntaxProvider fSyntaxProvider;
	    private BaseMetadataProvider fMetadataProvider;
	    private Query fQuery;
	    /// <summary>
	    /// Rebuilt from fQuery.ResultAST on every SQLUpdated call and stays null until the first
	    /// one.
	    /// </summary>
	    private SQLSelectStatement fResultQueryAST;
	    /// <summary>
	    /// Parsed statement waiting to be loaded. SetSQL and SetSyncSQL fill it, SetSqlInternal
	    /// consumes and clears it, and SQLUpdated also clears it, which drops any load that is
	    /// still pending.
	    /// </summary>
	    private SQLSelectStatement fTmpSQL;
	    private ParameterList fParameters;
	    private QueryStatistics fStatistics;
	    private bool fControlsCreated;
	    /// <summary>
	    /// Starts as fQuery in the constructor. CreateControls and SetActiveSubquery read its
	    /// QueryPage to pick the visible tab.
	    /// </summary>
	    private SubQuery fActiveSubquery;
	    /// <summary>
	    /// Matches the 5x5 value used by ResetSnapSize and ShouldSerializeSnapSize. SetSnapSize
	    /// keeps each dimension within 0..20.
	    /// </summary>
	    private Size fSnapSize = new Size(5, 5);
	    private readonly List<SubQuery> fSubQueries;
	    private bool fCriteriaListVisible = true;
	    /// <summary>
	    /// Nesting counter raised by BeginUpdate and lowered by EndUpdate. IsUpdating reports true
	    /// while it is above zero, so every BeginUpdate needs a matching EndUpdate.
	    /// </summary>
	    private int fUpdating;
	    private ContextMenuStrip fPopupMenu;
		/// <summary>
		/// Created on the first ShowAddObjectForm call and reused on later calls.
		/// </summary>
		internal Form fAddObjectForm;
	    private Color fDiagramObjectColor = SystemColors.Window;
	    private Color fDiagramForeColor = SystemColors.ControlText;
	    private bool fSnapDiagramObjects;
	    private Font fDiagramObjectFont = DefaultFont;
	    private Font fTreeFont = DefaultFont;
	    private Font fCriteriaListFont = DefaultFont;
	    /// <summary>
	    /// Same default as the DefaultValue(134) attribute on CriteriaListHeight.
	    /// </summary>
	    internal int fCriteriaListHeight = 134;
	    /// <summary>
	    /// Holds one TabPage per query page. The QueryPage of a subquery is cast to TabPage when it
	    /// is selected.
	    /// </summary>
	    internal CustomTabControl fTabs;
	    private int fDefaultDiagramObjectWidth = 80;
	    /// <summary>
	    /// The property description states that the default of -1 means auto height.
	    /// </summary>
	    private int fMaxDiagramObjectHeight = -1;
		private bool fCanReorderDatasources = true;
	    private int fExpressionColumnWidth = 100;

		/// <summary>
		/// The structure tree sits inside a scroll host, which sits inside fStructurePanel, which
		/// sits inside fStructureSpacePanel docked to the left edge.
		/// </summary>
		private QueryStructureTreeOptions fStructureTreeOptions;
		private QueryStructureTree fStructureTree;
		private StiScrollHost fStructureTreeScrollHost;
		public PanelControl fStructurePanel;
		public PanelControl fStructureSpacePanel;
		private Splitter fStructureSplitter;

		/// <summary>
		/// The metadata tree sits inside a scroll host, which sits inside fMetadataPanel, which
		/// sits inside fMetadataSpacePanel docked to the right edge.
		/// </summary>
		private MetadataTreeOptions fMetadataTreeOptions;
		internal MetadataTree fMetadataTree;
		private StiScrollHost fMetadataTreeScrollHost;
		public PanelControl fMetadataPanel;
		public PanelControl fMetadataSpacePanel;
		private Splitter fMetadataSplitter;

		private AddObjectFormOptions fAddObjectFormOptions;
		private LinkPainter fLinkStyle;
		private TabsAlignment fTabsAlignment;
	    private TabAppearance fTabsAppearance;
		private MetadataFilter fMetadataFilter;
		private MetadataContainer fMetadataContainer;
	    private bool fQuoteAllIdentifiers;
	    private ObjectPrefixSkippingEnum fObjectPrefixSkipping;
	    private bool fIsDisposing;
		/// <summary>
		/// Set at the very start of Dispose, before components and the base class are disposed, so
		/// code that runs during teardown can see it.
		/// </summary>
		internal bool IsDisposing
		{
			get
			{
				return fIsDisposing;
			}
		}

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

		/// <summary>
		/// ParseSQL reports a parse error to this event and returns null when a handler is
		/// attached. With no handler, the SQLError is rethrown.
		/// </summary>
		private event SqlErrorEvenHandler SqlError;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Runs Helpers.Localize once, before the first instance is built or any static member is
		/// used.
		/// </summary>
		static QueryBuilder()
		{
			Helpers.Localize();
		}

		/// <summary>
		/// The tree's own border is turned off because the host draws a one-pixel border through
		/// ApplyTreeScrollHostTheme. The host fills its parent panel.
		/// </summary>
		private static StiScrollHost CreateTreeScrollHost(CustomTreeView tree)
		{
			StiScrollHost host = new StiScrollHost();
			host.Dock = DockStyle.Fill;
			tree.BorderStyle = BorderStyle.None;
			host.Attach(tree);
			ApplyTreeScrollHostTheme(host, tree);
			return host;
		}

		/// <summary>
		/// Copies the tree's back color to the host and its background style, and sets a solid
		/// one-pixel border in StiUX.Separator. DoUpdateControlParams calls this on every update,
		/// so the host follows later changes to the tree color. A null host is ignored.
		/// </summary>
		private static void ApplyTreeScrollHostTheme(StiScrollHost host, CustomTreeView tree)
		{
			if (host == null)
			{
				return;
			}

			host.BackColor = tree.BackColor;
			host.BackgroundStyle.BackColor = tree.BackColor;
			host.BackgroundStyle.Border = eStyleBorderType.Solid;
			host.BackgroundStyle.BorderWidth = 1;
			host.BackgroundStyle.BorderColor = StiUX.Separator;
		}

		/// <summary>
		/// Builds the model objects first, then the child controls. Layout is suspended while the
		/// controls are configured and added, then DoScaling runs. Back references to this control
		/// are wired only after that, and the constructor ends by loading an empty query and
		/// creating the diagram controls.
		/// </summary>
		public QueryBuilder()
		{
			fSubQueries = new List<SubQuery>();
			fPopupMenu = new ContextMenuStrip();
			fParameters = new ParameterList();
			fStatistics = new QueryStatistics();
			fMetadataContainer = new MetadataContainer(null);
			fMetadataFilter = new MetadataFilter();
			fQuery = new Query(null, this, null);
			fLinkStyle = new LinkPainterAccess(this);
			fAddObjectFormOptions = new AddObjectFormOptions(this);
			fStructureTreeOptions = new QueryStructureTreeOptions(this);
			fMetadataTreeOptions = new MetadataTreeOptions(this);

		    fStructureSpacePanel = new PanelControl();
			fStructurePanel = new PanelControl();
			fStructureTree = new QueryStructureTree(this);
			fStructureSplitter = new Splitter();
			fMetadataSpacePanel = new PanelControl();
			fMetadataPanel = new PanelControl();
			fMetadataTree = new MetadataTree(this);
			fMetadataSplitter = new Splitter();
			fTabs = new CustomTabControl();

			fStructureSpacePanel.SuspendLayout();
			fStructurePanel.SuspendLayout();
			fMetadataSpacePanel.SuspendLayout();
			fMetadataPanel.SuspendLayout();
			SuspendLayout();

			// 
			// fStructureSpacePanel
			// 
			fStructureSpacePanel.Controls.Add(fStructurePanel);
			fStructureSpacePanel.Dock = DockStyle.Left;
			fStructureSpacePanel.Location = new Point(0, 0);
			fStructureSpacePanel.Name = "fStructureSpacePanel";
			fStructureSpacePanel.Size = new Size(150, 344);
			fStructureSpacePanel.TabIndex = 0;

			// 
			// fStructurePanel
			// 
			fStructureTreeScrollHost = CreateTreeScrollHost(fStructureTree);
			fStructurePanel.Controls.Add(fStructureTreeScrollHost);
			fStructurePanel.Dock = DockStyle.Fill;
			fStructurePanel.Location = new Point(0, 0);
			fStructurePanel.Name = "fStructurePanel";
			fStructurePanel.Size = new Size(200, 344);
			fStructurePanel.MinimumSize = new Size(200, 100);
			fStructurePanel.TabIndex = 1;

			// 
			// fStructureTree
			// 
			fStructureTree.HideSelection = false;
			fStructureTree.Location = new Point(0, 0);
			fStructureTree.Name = "fStructureTree";
			fStructureTree.QueryBuilder = null;
			fStructureTree.Size = new Size(150, 344);
			fStructureTree.TabIndex = 2;

			// 
			// fStructureSplitter
			// 
			fStructureSplitter.Location = new Point(150, 0);
			fStructureSplitter.Name = "fStructureSplitter";
			fStructureSplitter.Size = new Size(3, 344);
			fStructureSplitter.TabIndex = 3;
			fStructureSplitter.TabStop = false;

			// These fixed minimums are replaced with scaled values by DoScaling later in the
			// constructor and on every layout pass.
			fStructureSplitter.MinSize = 200;
			fStructureSplitter.MinExtra = 200;

			// 
			// fMetadataSpacePanel
			// 
            fMetadataSpacePanel.Controls.Add(fMetadataPanel);
            fMetadataSpacePanel.Dock = DockStyle.Right;
            fMetadataSpacePanel.Location = new Point(298, 0);
            fMetadataSpacePanel.Name = "fMetadataSpacePanel";
            fMetadataSpacePanel.Size = new Size(200, 344);
            fMetadataSpacePanel.MinimumSize = new Size(200, 100);
            fMetadataSpacePanel.TabIndex = 0;

			// 
			// fMetadataPanel
			// 
			fMetadataTreeScrollHost = CreateTreeScrollHost(fMetadataTree);
			fMetadataPanel.Controls.Add(fMetadataTreeScrollHost);
            fMetadataPanel.Dock = DockStyle.Fill;
			fMetadataPanel.Location = new Point(0, 0);
			fMetadataPanel.Name = "fMetadataPanel";
			fMetadataPanel.Size = new Size(150, 344);
			fMetadataPanel.TabIndex = 0;

			// 
			// fMetadataTree
			// 
			fMetadataTree.HideSelection = false;
			fMetadataTree.Location = new Point(0, 0);
			fMetadataTree.Name = "fMetadataTree";
			fMetadataTree.QueryBuilder = null;
			fMetadataTree.Size = new Size(150, 344);
			fMetadataTree.TabIndex = 1;

			// 
			// fMetadataSplitter
			// 
			fMetadataSplitter.Dock = DockStyle.Right;
			fMetadataSplitter.Location = new Point(295, 0);
			fMetadataSplitter.Name = "fMetadataSplitter";
			fMetadataSplitter.Size = new Size(3, 344);
			fMetadataSplitter.TabIndex = 1;
			fMetadataSplitter.TabStop = false;

			// Copies the structure splitter's MinExtra, which is 200 at this point.
			fMetadataSplitter.MinSize = fStructureSplitter.MinExtra;
			fMetadataSplitter.MinExtra = 200;

			// 
			// fTabs
			// 
			fTabs.Dock = DockStyle.Fill;
			fTabs.Location = new Point(153, 0);
			fTabs.Name = "fPages";
			fTabs.QueryBuilder = null;
			fTabs.SelectedIndex = 0;
			fTabs.Size = new Size(200, 344);
			fTabs.MinimumSize = new Size(200, 100);
			fTabs.TabIndex = 2;

			// 
			// QueryBuilder
			// 
			Controls.Add(fTabs);
			Controls.Add(fStructureSplitter);
			Controls.Add(fStructureSpacePanel);
			Controls.Add(fMetadataSplitter);
			Controls.Add(fMetadataSpacePanel);
			Name = "QueryBuilder";
			Size = new Size(448, 344);
			// With the values above this is 200 + 3 + 200 + 3 + 200 = 606 pixels wide and 250
			// high. DoScaling recomputes it right after.
			MinimumSize = new Size(fStructureSplitter.MinSize + fStructureSplitter.Width +
						 fStructureSplitter.MinExtra + fMetadataSplitter.Width + fMetadataSplitter.MinExtra,
						 250);

			fStructureSpacePanel.ResumeLayout(false);
			fStructurePanel.ResumeLayout(false);
            fMetadataSpacePanel.ResumeLayout(false);
			fMetadataPanel.ResumeLayout(false);
			ResumeLayout(false);

			DoScaling();

			// Until here each of these controls had QueryBuilder set to null.
			fTabs.QueryBuilder = this;
			fStructureTree.QueryBuilder = this;
			fMetadataTree.QueryBuilder = this;
			fMetadataTree.MetadataContainer = MetadataContainer;

			BeginUpdate();
			try
			{
				// No syntax provider exists yet, so the initial empty statement is built with
				// null. fQuery then becomes the active subquery and gets one union subquery, which
				// becomes its active union subquery.
				BaseSyntaxProvider syntaxProvider = null;
				SQLSelectStatement statement = new SQLSelectStatement(syntaxProvider);
				fQuery.LoadFromAST(statement);
				fActiveSubquery = fQuery;
				fQuery.ActiveUnionSubquery = fQuery.Add();
			}
			finally
			{
				EndUpdate();
			}

			// CreateControls selects the tab of fActiveSubquery, so it must run after the active
			// subquery has been assigned above.
			CreateControls();
			DoUpdateControlParams();
			VisibleChanged += QueryBuilder_VisibleChanged;
		}

        /// <summary>
        /// Destructor.
        /// </summary>
        /// <param name="disposing">True for full destructor, False for garbage collector.</param>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose call (disposing
			// true) and only when it exists.
			fIsDisposing = true;
			if ( disposing )
				if (components != null)
				{
					components.Dispose();
				}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Triggered when new diagram object is being added.
		/// </summary>
		public event DiagramObjectAddingEventHandler DiagramObjectAdding;		

		/// <summary>
		/// Triggered when new diagram object was added.
		/// </summary>
		public event DiagramObjectAddedEventHandler DiagramObjectAdded;		

		/// <summary>
		/// In the offline mode the query builder will don't try to retrieve information from a database.
		/// </summary>
		[DefaultValue(false)]
		[Description("In the offline mode the query builder will don't try to retrieve information from a database.")]
		public bool OfflineMode
		{
			get
			{
				// Stored in the MetadataContainer. When it is on, GetDatabaseList returns an empty
				// list without asking the provider.
				return GetOfflineMode();
			}
			set
			{
				SetOfflineMode(value);
			}
		}

		/// <summary>
		/// SQL dialect to use for query parsing.
		/// </summary>
		[Description("SQL dialect to use for query parsing."),
 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BaseSyntaxProvider SyntaxProvider
		{
			get
			{
				return fSyntaxProvider;
			}
			set
			{
				// A different provider is resubscribed for change notifications and causes the
				// query to be cleared.
				SetSyntaxProvider(value);
			}
		}

		/// <summary>
		/// Database connection provider.
		/// </summary>
		[Description("Database connection provider."),
 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BaseMetadataProvider MetadataProvider
		{
			get
			{
				return fMetadataProvider;
			}
			set
			{
				// A new provider is also handed to the MetadataContainer. Assigning the same
				// instance again does nothing.
				SetMetadataProvider(value);
			}
		}

		/// <summary>
		/// Database object filter to use during the retrieving of database objects.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
 Description("Database object filter to use during the retrieving of database objects.")]
		public MetadataFilter MetadataFilter
		{
			get
			{
				return fMetadataFilter;
			}
			set
			{
				// Replaces the reference that RefreshMetadata and LoadMetadata read. The value is
				// not copied into the old filter.
				SetMetadataFilter(value);
			}
		}

		/// <summary>
		/// The top level query object.
		/// </summary>
		[Browsable(false)]
		public Query Query
		{
			get
			{
				return fQuery;
			}
		}

		/// <summary>
		/// Result SQL query in AST (Abstract Syntax Tree) form.
		/// </summary>
		[Browsable(false)]
		public SQLSelectStatement ResultQueryAST
		{
			get
			{
				return fResultQueryAST;
			}
		}

		/// <summary>
		/// The subquery object which is currently active.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SubQuery ActiveSubQuery
		{
			get
			{
				return fActiveSubquery;
			}
			set
			{
				SetActiveSubquery( value );
			}
		}

		/// <summary>
		/// Number of subquery objects.
		/// </summary>
		[Browsable(false)]
		public int SubQueryCount
		{
			get
			{
				return GetSubQueryCount();
			}
		}

		/// <summary>
		/// Collection of subquery objects.
		/// </summary>
		[Browsable(false)]
		public List<SubQuery> SubQueries
		{
			get
			{
				return fSubQueries;
			}
		}

		/// <summary>
		/// Access to the SQL text of the query.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SQL
		{
			get
			{
				// Getting returns fQuery.ResultSQL. Setting may defer the load through a posted
				// message when the control has a parent.
				return GetSQL();
			}
			set
			{
				SetSQL(value);
			}
		}

		/// <summary>
		/// Access to the SQL text of the query.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SyncSQL
		{
			get
			{
				// Same getter as SQL, but setting always loads immediately. SetLayout uses it so
				// subqueries exist before their layouts are applied.
				return GetSQL();
			}
			set
			{
				SetSyncSQL(value);
			}
		}

		/// <summary>
		/// Result metadata tree with loaded database objects.
		/// </summary>
		[Browsable(false)]
		public MetadataContainer MetadataContainer
		{
			get
			{
				return fMetadataContainer;
			}
		}

		/// <summary>
		/// Query parameters.
		/// </summary>
		[Browsable(false)]
		public ParameterList Parameters
		{
			get
			{
				return fParameters;
			}
		}

		/// <summary>
		/// Query statistics.
		/// </summary>
		[Browsable(false)]
		public QueryStatistics QueryStatistics
		{
			get
			{
				return fStatistics;
			}
		}

		/// <summary>
		/// Indicates that queryBuilder in the updating state.
		/// </summary>
		[Browsable(false)]
		public bool IsUpdating
		{
			get
			{
				return GetIsUpdating();
			}
		}

		/// <summary>
		/// Allow projects reordering on the diagram.
		/// </summary>
		[Browsable(false), DefaultValue(true)]
		public bool CanReorderDatasources
		{
			get
			{
				return fCanReorderDatasources;
			}
			set
			{
				// A change of value clears the current query.
				SetCanReorderDatasources(value);
			}
		}

		/// <summary>
		/// Snap objects on the diagram pane to a virtual grid.
		/// </summary>
		[DefaultValue(false),
 Description("Snap objects on the diagram pane to a virtual grid.")]
		public bool SnapDiagramObjects
		{
			get
			{
				return fSnapDiagramObjects;
			}
			set
			{
				// Stored only. No refresh of the controls is triggered.
				fSnapDiagramObjects = value;
			}
		}
		
		/// <summary>
		/// Designer reset and serialization hooks: SnapSize is serialized only when it differs from
		/// 5x5.
		/// </summary>
		private void ResetSnapSize()
		{
			SnapSize = new Size(5, 5);
		}
		
		private bool ShouldSerializeSnapSize()
		{
			return SnapSize != new Size(5,5);
		}
		
		/// <summary>
		/// Cell size of an virtual grid to snap diagram objects to.
		/// </summary>
		[Description("Cell size of an virtual grid to snap diagram objects to.")]
		public Size SnapSize
		{
			get
			{
				return fSnapSize;
			}
			set
			{
				SetSnapSize( value );
			}
		}

		/// <summary>
		/// Show the criteria list.
		/// </summary>
		[DefaultValue(true),
 Description("Show the criteria list.")]
		public bool CriteriaListVisible
		{
			get
			{
				return fCriteriaListVisible;
			}
			set
			{
				// Handled by SetColumnsListVisible, which refreshes the controls only when the
				// value changes.
				SetColumnsListVisible( value );
			}
		}

		/// <summary>
		/// Quote all identifiers.
		/// </summary>
		[DefaultValue(false),
 Description("Quote all identifiers.")]
		public bool QuoteAllIdentifiers
		{
			get
			{
				return fQuoteAllIdentifiers;
			}
			set
			{
				// A change of value clears the current query, because the SQL text is generated
				// with this quoting.
				SetQuoteAllIdentifiers( value );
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
				// Every assignment clears the query, even if the value is the same as before.
				SetObjectPrefixSkipping( value );
			}
		}

		/// <summary>
		/// Link style properties.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
 Browsable(false)]
		public LinkPainter LinkStyle
		{
			get
			{
				return fLinkStyle;
			}
			set
			{
				// Replaces the painter reference with the given instance.
				SetLinkStyle( value );
			}
		}

		/// <summary>
		/// The background color of the diagram objects.
		/// </summary>
		[Description("The background color of the diagram objects."),
		DefaultValue(typeof(SystemColors), "Window")]
		public Color DiagramObjectColor
		{
			get
			{
				return fDiagramObjectColor;
			}
			set
			{
				SetDiagramObjectColor( value );
			}
		}

		/// <summary>
		/// The foreground color of the diagram objects.
		/// </summary>
		[Description("The foreground color of the diagram objects."),
 DefaultValue(typeof(SystemColors), "Window")]
		public Color DiagramForeColor
		{
			get
			{
				return fDiagramForeColor;
			}
			set
			{
				SetDiagramForeColor( value );
			}
		}

		/// <summary>
		/// The != test below compares references against Control.DefaultFont, so an equal but
		/// separate Font instance still counts as non-default and is serialized.
		/// </summary>
		private void ResetDiagramObjectFont()
		{
			DiagramObjectFont = DefaultFont;
		}
		
		private bool ShouldSerializeDiagramObjectFont()
		{
			return DiagramObjectFont != DefaultFont;
		}
		
		/// <summary>
		/// The font used to display text in the diagram objects.
		/// </summary>
		[Description("The font used to display text in the diagram objects.")]
		public Font DiagramObjectFont
		{
			get
			{
				return fDiagramObjectFont;
			}
			set
			{
				SetDiagramObjectFont( value );
			}
		}

		private void ResetTreeFont()
		{
			TreeFont = DefaultFont;
		}
		
		private bool ShouldSerializeTreeFont()
		{
			return TreeFont != DefaultFont;
		}
		
		/// <summary>
		/// The font used to display text in the structure and metadata trees.
		/// </summary>
        [Description("The font used to display text in the structure and metadata trees.")]
		public Font TreeFont
		{
			get
			{
				return fTreeFont;
			}
			set
			{
				SetTreeFont( value );
			}
		}

		private void ResetCriteriaListFont()
		{
			CriteriaListFont = DefaultFont;
		}
		
		private bool ShouldSerializeCriteriaListFont()
		{
			return CriteriaListFont != DefaultFont;
		}
		
		/// <summary>
		/// The font used to display text in the criteria list.
		/// </summary>
		[Description("The font used to display text in the criteria list.")]
		public Font CriteriaListFont
		{
			get
			{
				return fCriteriaListFont;
			}
			set
			{
				SetCriteriaListFont( value );
			}
		}

		/// <summary>
		/// Height of the criteria list.
		/// </summary>
		[DefaultValue(134),
 Description("Height of the criteria list.")]
		public int CriteriaListHeight
		{
			get
			{
				return fCriteriaListHeight;
			}
			set
			{
				SetCriteriaListHeight( value );
			}
		}

		/// <summary>
		/// Width of the expression columns of the criteria list.
		/// </summary>
		[DefaultValue(100),
 Description("Width of the expression columns of the criteria list.")]
		public int ExpressionColumnWidth
		{
			get
			{
				return fExpressionColumnWidth;
			}
			set
			{
				SetColumnWidthExpression( value );
			}
		}

		/// <summary>
		/// Align tabs to the left or right edge.
		/// </summary>
		[DefaultValue(TabsAlignment.Left)]
		[Description("Align tabs to the left or right edge.")]
		public TabsAlignment TabsAlignment
		{
			get
			{
				return fTabsAlignment;
			}
			set
			{
				SetTabsAlignment( value );
			}
		}

		/// <summary>
		/// Indicates whether the tabs are painted as buttons or regular tabs.
		/// </summary>
		[DefaultValue(TabAppearance.Normal),
 Description("Indicates whether the tabs are painted as buttons or regular tabs.")]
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

		/// <summary>
		/// Options of the Add Object Form.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter)),
 Description("Options of the Add Object Form.")]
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

		/// <summary>
		/// Options of the Query Structure Tree.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter)),
 Description("Options of the Query Structure Tree.")]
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

		/// <summary>
		/// Options of the Metadata Tree.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter)),
 Description("Options of the Metadata Tree.")]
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

		/// <summary>
		/// Default width of the data source object placed on the diagram pane.
		/// </summary>
		[DefaultValue(80),
 Description("Default width of the data source object placed on the diagram pane.")]
		public int DefaultDiagramObjectWidth
		{
			get
			{
				return fDefaultDiagramObjectWidth;
			}
			set
			{
				SetDefaultDiagramObjectWidth( value );
			}
		}

		/// <summary>
		/// Maximum height of a data source objects placed on the diagram pane. Default is -1 (auto height).
		/// </summary>
		[DefaultValue(-1),
 Description("Maximum height of a data source objects placed on the diagram pane. Default is -1 (auto height).")]
		public int MaxDiagramObjectHeight
		{
			get
			{
				return fMaxDiagramObjectHeight;
			}
			set
			{
				SetMaxDiagramObjectHeight( value );
			}
		}

		/// <summary>
		/// Gives internal classes access to the protected DesignMode flag.
		/// </summary>
		internal bool IsDesignMode
		{
			get
			{
				return DesignMode;
			}
		}

		/// <summary>
		/// Using this property you can save or restore the SQL query and layout of data source objects on the diagram pane.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
 Description("Using this property you can save or restore the SQL query and layout of data source objects on the diagram pane.")]
		public string LayoutSQL
		{
			get
			{
				return GetLayout();
			}
			set
			{
				// Expects the XML produced by GetLayout. Malformed input is ignored and the query
				// stays unchanged.
				SetLayout( value );
			}
		}

		/// <summary>
		/// Clears the query on the query builder. Also clears the query structure tree.
		/// </summary>
		public void Clear()
		{
			// ClearInternal empties fQuery, then Add creates a fresh union subquery so the query
			// is never left without one.
			ClearInternal();
			fQuery.Add();
		}

		/// <summary>
		/// Determines whether the query builder is still loading SQL.
		/// </summary>
		/// <returns>True if query builder is still loading SQL and False otherwise.</returns>
		public bool IsSQLLoading()
		{
			// Always returns false in this control.
			return false;
		}

		/// <summary>
		/// Creates the user interface controls for the query builder (the diagram pane).
		/// </summary>
		public void CreateControls()
		{
			// Repeated calls do nothing. The flag is set before fQuery.CreateControls runs, and
			// the tab of the active subquery is selected afterwards.
			if (fControlsCreated)
			{
				return;
			}

			fControlsCreated = true;
			fQuery.CreateControls();
            fTabs.SelectedTab = (TabPage)fActiveSubquery.QueryPage;
		}

		/// <summary>
		/// Destroys the user interface controls of the query builder.
		/// </summary>
		public void DestroyControls()
		{
			// Counterpart of CreateControls: it does nothing unless controls exist and lowers the
			// flag before destroying them.
			if (!fControlsCreated)
			{
				return;
			}

			fControlsCreated = false;
			fQuery.DestroyControls();
		}

		private void SetMetadataProvider(BaseMetadataProvider Value)
		{
			if (Value != fMetadataProvider)
			{
				fMetadataProvider = Value;
				fMetadataContainer.MetadataProvider = fMetadataProvider;
			}
		}

		/// <summary>
		/// The old provider is unsubscribed before the new one subscribes, so only the current
		/// provider calls SyntaxProviderPropsChanged. The new provider, or null, is passed to the
		/// container and the statistics, and ReadSyntaxProviderCaps then clears the query.
		/// </summary>
		private void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			if (fSyntaxProvider != Value)
			{
				if (fSyntaxProvider != null)
				{
					fSyntaxProvider.UnsubscribeFromNotifications(this);
				}

				fSyntaxProvider = Value;
				if (fSyntaxProvider != null)
				{
					fSyntaxProvider.SubscribeForNotifications(this);
				}

				fMetadataContainer.SyntaxProvider = SyntaxProvider;
				fStatistics.SyntaxProvider = SyntaxProvider;
				ReadSyntaxProviderCaps();
			}
		}


		private bool GetOfflineMode()
		{
			return fMetadataContainer.OfflineMode;
		}

		private void SetOfflineMode(bool AValue)
		{
			fMetadataContainer.OfflineMode = AValue;
		}

		/// <summary>
		/// Copies the values into the existing options object. Keeping that instance keeps the
		/// Update subscription made in CreateAddObjectForm working.
		/// </summary>
		private void SetAddObjectFormOptions(AddObjectFormOptions Value)
		{
			fAddObjectFormOptions.Assign(Value);
		}


		private void SetDiagramObjectColor(Color Value)
		{
			if (fDiagramObjectColor != Value)
			{
				fDiagramObjectColor = Value;
				DoUpdateControlParams();
			}
		}

		private void SetDiagramForeColor(Color Value)
		{
			if (fDiagramForeColor != Value)
			{
				fDiagramForeColor = Value;
				DoUpdateControlParams();
			}
		}

		/// <summary>
		/// Font setters refresh the controls on every assignment, with no equality check.
		/// </summary>
		private void SetDiagramObjectFont(Font Value)
		{
			fDiagramObjectFont = Value;
			DoUpdateControlParams();
		}

		/// <summary>
		/// Updates all user interface controls to match current settings.
		/// </summary>
		internal void DoUpdateControlParams()
		{
			// Right alignment of the tabs is done by switching the tab control to right-to-left.
			// Each tree is then shown or hidden together with its panel and splitter. A hidden
			// pair leaves its space to fTabs, which is docked Fill. Query-level parameters are
			// pushed only when both this control and fQuery have created their controls.
			fTabs.RightToLeft = (TabsAlignment == TabsAlignment.Right) ? RightToLeft.Yes : RightToLeft.No;
			ApplyTreeScrollHostTheme(fStructureTreeScrollHost, fStructureTree);
			ApplyTreeScrollHostTheme(fMetadataTreeScrollHost, fMetadataTree);

			if (fStructureTreeOptions.TreeVisible)
			{
				fStructureTree.Font = TreeFont;
				fStructureSplitter.Visible = true;
				fStructureSpacePanel.Visible = true;
				// Places the splitter right after the panel's current width so the two stay
				// adjacent.
				fStructureSplitter.Left = fStructureSpacePanel.Width;
				fStructureTree.ImageList = QueryStructureTreeOptions.ImageList;
				UpdateQueryStructureTree();
			}
			else
			{
				fStructureSpacePanel.Visible = false;
				fStructureSplitter.Visible = false;
			}

			if (fMetadataTreeOptions.TreeVisible)
			{
				fMetadataTree.Font = TreeFont;
				fMetadataSplitter.Visible = true;
				fMetadataSpacePanel.Visible = true;
				fMetadataSplitter.Left = fMetadataSpacePanel.Width;
				fMetadataTree.ImageList = MetadataTreeOptions.ImageList;
				// The argument is false here, while QueryBuilder_VisibleChanged passes true when
				// the tree is still empty.
				fMetadataTree.ReloadNodes(false);
			}
			else
			{
				fMetadataSpacePanel.Visible = false;
				fMetadataSplitter.Visible = false;
			}

			if (ControlsCreated && fQuery.ControlsCreated)
			{
				fQuery.DoUpdateContolParams();
			}
		}

		/// <summary>
		/// Updates the query structure tree.
		/// </summary>
		public void UpdateQueryStructureTree()
		{
			fStructureTree.UpdateTree();
		}

		/// <summary>
		/// Redraws the diagram pane.
		/// </summary>
		public void RepaintDiagramPane()
		{
	        // Invalidates only when an active union subquery with created controls exists.
	        // Otherwise nothing is repainted.
	        if (ActiveSubQuery != null && ActiveSubQuery.ActiveUnionSubquery != null && ActiveSubQuery.ActiveUnionSubquery.ControlsCreated)
		        ActiveSubQuery.ActiveUnionSubquery.UnionPage.DiagramPane.Invalidate();
        }
		
		private string GetSQL()
		{
			return fQuery.ResultSQL;
		}

		/// <summary>
		/// SecuritySafeCritical covers the Win32.PostMessage call below.
		/// </summary>
		[SecuritySafeCritical]
		private void SetSQL( string Value )
		{
			// A null result means ParseSQL reported an error through SqlError. Blank text instead
			// parses to an empty statement, which clears the query unless the current SQL already
			// matches.
			fTmpSQL = ParseSQL( Value );
			if( fTmpSQL != null )
			{
				string OldSQL = fQuery.ResultSQL;
				// The parsed statement is turned back into text with the same quoting, prefix
				// skipping and default database and schema names used for the result SQL. For
				// example, assigning the text already shown produces the same string and is
				// dropped.
				if (fTmpSQL.SimpleSQL(GetQuoteAllIdentifiersInternal(), 
					ObjectPrefixSkipping, 
					MetadataContainer.DefaultDatabaseName, 
					MetadataContainer.DefaultSchemaNames) != 
					OldSQL)
				{
					// With a parent, the load is posted to the control's own handle and runs later
					// in WndProc. A parentless control loads at once.
					if( Parent != null )
					{
						Win32.PostMessage( Handle, WM_SET_SQL, IntPtr.Zero, IntPtr.Zero );
					}
					else
					{
						SetSqlInternal();					
					}
				}
				else
				{
					fTmpSQL = null;
				}
			}
		}

		/// <summary>
		/// Same comparison as SetSQL, but a differing statement is always loaded synchronously.
		/// </summary>
		private void SetSyncSQL(string Value)
		{
			fTmpSQL = ParseSQL(Value);
			if (fTmpSQL != null)
			{
				string OldSQL = fQuery.ResultSQL;
				if (fTmpSQL.SimpleSQL(GetQuoteAllIdentifiersInternal(),
					ObjectPrefixSkipping,
					MetadataContainer.DefaultDatabaseName,
					MetadataContainer.DefaultSchemaNames) !=
					OldSQL)
				{
					SetSqlInternal();
				}
				else
				{
					fTmpSQL = null;
				}
			}
		}

		private void SetSqlInternal()
		{
			// Does nothing when fTmpSQL is null, for example when a posted message arrives after
			// SQLUpdated or a synchronous load has already cleared it.
			if( fTmpSQL != null )
			{
				BeginUpdate();
				try
				{
					ClearInternal();
					fQuery.LoadFromAST( fTmpSQL );
					fTmpSQL = null;
					if( Parent != null )
					{
						// Only a control with a parent asks the active union subquery to align its
						// navigation bar.
						fQuery.ActiveUnionSubquery.RequestAlignUnionNavbar();
					}
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		/// <summary>
		/// The tab is switched only when controls exist and the new value is non-null. The
		/// structure tree position is updated in every case where the value changes.
		/// </summary>
		private void SetActiveSubquery( SubQuery Value )
		{
			if( ActiveSubQuery != Value )
			{
				fActiveSubquery = Value;
				if( fControlsCreated )
				{
					if( fActiveSubquery != null )
						fTabs.SelectedTab = (TabPage)fActiveSubquery.QueryPage;
					if (ActiveSubQuery != null && ActiveSubQuery.ActiveUnionSubquery != null)
					    ActiveSubQuery.UpdateActiveUnionSubQueryControls();
				}
				UpdateTreePosition( ActiveSubQuery );
			}
		}

		private int GetSubQueryCount()
		{
			return fSubQueries.Count;
		}

		private void SetLinkStyle( LinkPainter Value )
		{
			if( fLinkStyle != Value )
			{
				fLinkStyle = Value;
			}
		}


		/// <summary>
		/// Returns the runtime type name of the current painter, or an empty string when there is
		/// none.
		/// </summary>
		private string GetLinkPainterClassName()
		{
			if( fLinkStyle != null )
			{
				return fLinkStyle.GetType().ToString();
			}
			else
			{
				return "";					
			}
		}

		/// <summary>
		/// Builds a new painter through Helpers.LinkPainterList from the given name, bound to this
		/// control.
		/// </summary>
		private void SetLinkPainterClassName( string Value )
		{
			fLinkStyle = Helpers.LinkPainterList.CreateByName( Value, this );
		}

		private Type GetLinkPainterClass()
		{
			if( fLinkStyle != null )
			{
				return fLinkStyle.GetType();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Drops the current painter and builds a new one of the given type through
		/// Helpers.LinkPainterList.
		/// </summary>
		private void SetLinkPainterClass( System.Type Value )
		{
			if( fLinkStyle != null )
			{
				fLinkStyle = null;
			}
			fLinkStyle = Helpers.LinkPainterList.CreateByType( Value, this );
		}

		private void SetMetadataFilter( MetadataFilter Value )
		{
			fMetadataFilter = Value;
		}


		private void SetCriteriaListHeight( int Value )
		{
			if( fCriteriaListHeight != Value )
			{
				fCriteriaListHeight = Value;
				DoUpdateControlParams();
			}
		}

		private bool GetIsUpdating()
		{
			return fUpdating > 0;
		}

		/// <summary>
		/// Replaces the reference, unlike SetTreeOptionsMetadata, which copies values with Assign.
		/// </summary>
		private void SetTreeOptions( QueryStructureTreeOptions Value )
		{
			fStructureTreeOptions = Value;
		}

		private void SetColumnsListVisible( bool Value )
		{
			if( fCriteriaListVisible != Value )
			{
				fCriteriaListVisible = Value;
				DoUpdateControlParams();
			}
		}

		/// <summary>
		/// The form's NotifyOptionsChanged is attached to the options' Update event, so later
		/// option changes reach the open form.
		/// </summary>
		protected Form CreateAddObjectForm()
		{
			Form result;
			result = new AddObjectForm(this, MetadataContainer);
			fAddObjectFormOptions.Update += new EventHandler(((AddObjectForm)result).NotifyOptionsChanged);
			return result;
		}

		/// <summary>
		/// Throws when no syntax provider is set. Blank or whitespace text is not parsed. A parse
		/// error goes to SqlError with the text, message, token and position, and null is returned;
		/// without a handler the error is rethrown. A missing result becomes a statement with one
		/// subquery that has an empty select list and an empty FROM clause. Every returned
		/// statement is prepared against the MetadataContainer using fresh flat lists.
		/// </summary>
		protected SQLSelectStatement ParseSQL( string ASQL )
		{
			SQLSelectStatement result;
			ArrayList FromFlatList = new ArrayList();
			ArrayList SelectFlatList = new ArrayList();

			if( fSyntaxProvider != null )
			{
				result = null;
				if( ASQL.Trim() != "" )
				{
					try
					{
						result = fSyntaxProvider.ParseSelect( ASQL );
					}
					catch( SQLError error )
					{
						result = null;
						if( SqlError != null )
						{
							SqlError( this, ASQL, error.Message, error.ErrorTokenValue, error.ErrorPos );
							return result;
						}
						throw;
					}
				}

				if( result == null )
				{
					BaseSyntaxProvider syntaxProvider = SyntaxProvider;
					SQLSubQuerySelectExpression expression = new SQLSubQuerySelectExpression( syntaxProvider );
					expression.SelectItems = new SQLSelectItems( syntaxProvider );
					expression.From = new SQLFromClause( syntaxProvider );
					result = new SQLSelectStatement( syntaxProvider );
					result.Add( expression );
				}

				result.PrepareAndFixupRecursive( FromFlatList, SelectFlatList, MetadataContainer );
			}
			else
			{
				throw new Exception( "No syntax provider." );
			}
			return result;
		}

		protected void ClearInternal()
		{
			fQuery.Clear();
		}

		internal void PopupMenuClear()
		{
			fPopupMenu.Items.Clear();
		}

		/// <summary>
		/// Items without a parent go to the top level of the popup menu; otherwise they go into the
		/// parent's drop-down. AData is stored only when it is non-null. The ADefault flag is not
		/// read.
		/// </summary>
		internal ToolStripMenuItem PopupMenuAddItem( ToolStripMenuItem Parent, string ACaption, EventHandler AHandler, bool ADefault, bool AChecked, bool AEnabled, object AData = null )
		{
			CustomMenuItem item = new CustomMenuItem( ACaption, AHandler );
			item.Checked = AChecked;
			item.Enabled = AEnabled;
			if( AData != null )
			{
				item.Data = AData;
			}

			if( Parent == null )
			{
				fPopupMenu.Items.Add( item );
			}
			else
			{
				Parent.DropDownItems.Add( item );
			}
			return item;
		}

		internal void PopupMenuCompleted()
		{
		}

		/// <summary>
		/// Shows the menu at AWhere, given in this control's client coordinates.
		/// </summary>
		internal void PopupMenuPopup( Point AWhere )
		{
			fPopupMenu.Show( this, AWhere );
		}

		/// <summary>
		/// Shows the dialog for adding objects on the query builder diagram pane.
		/// </summary>
		public void ShowAddObjectForm()
		{
			if( fAddObjectForm == null )
			{
				fAddObjectForm = CreateAddObjectForm();
			}
			// Shown modally. SQLUpdated runs after the dialog closes, whatever the dialog result.
			fAddObjectForm.ShowDialog();
			SQLUpdated();
		}

		public void SyntaxProviderPropsChanged( BaseSyntaxProvider Sender )
		{
			// Called by the subscribed syntax provider. The result is that the current query is
			// cleared.
			ReadSyntaxProviderCaps();
		}

		/// <summary>
		/// Forwards the nesting to fQuery. EndUpdate does not check for underflow, so the calls
		/// must be balanced.
		/// </summary>
		public void BeginUpdate()
		{
			fUpdating++;
			fQuery.BeginUpdate();
		}

		public void EndUpdate()
		{
			fUpdating--;
			fQuery.EndUpdate();
		}

		/// <summary>
		/// Reloads all database objects from the metadata provider.
		/// </summary>
		public void RefreshMetadata()
		{
			// The wait cursor, the container's EndUpdate and the cursor restore all run even when
			// a provider is missing and an exception is thrown. Loading with a null database
			// follows MetadataFilter, and the loaded objects are then sorted by name.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				MetadataContainer.BeginUpdate();
				try
				{
					if( SyntaxProvider == null )
					{
						throw new Exception( "No syntax provider." );
					}
					if( MetadataProvider == null )
					{
						throw new Exception( "No metadata provider" );
					}
					MetadataContainer.Clear();
					MetadataContainer.LoadMetadataByFilter( MetadataFilter, null );
					MetadataContainer.SortByNames();
				}
				finally
				{
					MetadataContainer.EndUpdate();
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Searches only the loaded MetadataContainer. The argument is cast to SQLQualifiedName, so
		/// any other SQLDatabaseObject subtype throws InvalidCastException.
		/// </summary>
		public bool IsNameOfTable( SQLDatabaseObject Name )
		{
			return fMetadataContainer.FindTableByFullName( (SQLQualifiedName)Name ) != null;
		}

		public bool IsNameOfView( SQLDatabaseObject Name )
		{
			return fMetadataContainer.FindViewByFullName( (SQLQualifiedName)Name ) != null;
		}

		public bool IsNameOfProcedure( SQLDatabaseObject Name )
		{
			return fMetadataContainer.FindProcedureByFullName( (SQLQualifiedName)Name ) != null;
		}

		/// <summary>
		/// The caller's list is always cleared first. In offline mode it stays empty.
		/// </summary>
		public void GetDatabaseList( SQLQualifiedNameList ADatabaseList )
		{
			ADatabaseList.Clear();
			if( !OfflineMode )
			{
				SyntaxProvider.GetDatabaseList( MetadataProvider, ADatabaseList );
			}
		}

		public void LoadMetadata( SQLQualifiedName ADatabase )
		{
			MetadataContainer.LoadMetadataByFilter( MetadataFilter, ADatabase );
		}

		public void LoadMetadataByFilter( MetadataFilter AMetadataFilter, SQLQualifiedName ADatabase )
		{
			// A null filter falls back to the MetadataFilter property.
			MetadataContainer.LoadMetadataByFilter( AMetadataFilter ?? MetadataFilter, ADatabase );
		}

		public void LoadMetadataByMask( string AObjectMask, string ASchemaMask, SQLQualifiedName ADatabase )
		{
			MetadataContainer.LoadMetadataByMask( AObjectMask, ASchemaMask, ADatabase );
		}

		public void ClearMetadataByMask( string AObjectMask, string ASchemaMask, SQLQualifiedName ADatabase )
		{
			MetadataContainer.ClearMetadataByMask( AObjectMask, ASchemaMask, ADatabase );
		}

		/// <summary>
		/// Clears the list, then walks the container in index order and adds each visible table
		/// whose System flag equals the argument. Passing false therefore excludes system tables,
		/// and passing true returns only system tables. Each entry pairs the unquoted qualified
		/// name with the FullName object.
		/// </summary>
		public void GetTableNames( ArrayList Names, bool System )
		{
			Names.Clear();
			for( int index = 0; index < MetadataContainer.Count; index++ )
			{
				MetadataObject metadataObject = MetadataContainer[index];
				if( metadataObject.Visible && metadataObject.System == System && metadataObject is MetadataTable )
				{
					Names.Add( new TextAndObject( metadataObject.FullName.QualifiedNameWithoutQuotes, metadataObject.FullName ) );
				}
			}
		}

		/// <summary>
		/// Same filtering as GetTableNames, applied to views.
		/// </summary>
		public void GetViewNames( ArrayList Names, bool System )
		{
			Names.Clear();
			for( int index = 0; index < MetadataContainer.Count; index++ )
			{
				MetadataObject metadataObject = MetadataContainer[index];
				if( metadataObject.Visible && metadataObject.System == System && metadataObject is MetadataView )
				{
					Names.Add( new TextAndObject( metadataObject.FullName.QualifiedNameWithoutQuotes, metadataObject.FullName ) );
				}
			}
		}

		/// <summary>
		/// Same filtering as GetTableNames, applied to procedures.
		/// </summary>
		public void GetProcedureNames( ArrayList Names, bool System )
		{
			Names.Clear();
			for( int index = 0; index < MetadataContainer.Count; index++ )
			{
				MetadataObject metadataObject = MetadataContainer[index];
				if( metadataObject.Visible && metadataObject.System == System && metadataObject is MetadataProcedure )
				{
					Names.Add( new TextAndObject( metadataObject.FullName.QualifiedNameWithoutQuotes, metadataObject.FullName ) );
				}
			}
		}

		private void SetTreeOptionsMetadata( MetadataTreeOptions Value )
		{
			fMetadataTreeOptions.Assign( Value );
		}


		private void SetDefaultDiagramObjectWidth( int Value )
		{
			if( fDefaultDiagramObjectWidth != Value )
			{
				fDefaultDiagramObjectWidth = Value;
				DoUpdateControlParams();
			}
		}

		private void SetMaxDiagramObjectHeight( int Value )
		{
			if( fMaxDiagramObjectHeight != Value )
			{
				fMaxDiagramObjectHeight = Value;
				DoUpdateControlParams();
			}
		}

		/// <summary>
		/// A change of value clears the current query.
		/// </summary>
		private void SetCanReorderDatasources( bool Value )
		{
			if( fCanReorderDatasources != Value )
			{
				fCanReorderDatasources = Value;
				Clear();
			}
		}

		/// <summary>
		/// Maps the flag to the quotation mode used when generating SQL text: All when set, IfNeed
		/// otherwise.
		/// </summary>
		internal IdentQuotation GetQuoteAllIdentifiersInternal()
		{
			if( fQuoteAllIdentifiers )
			{
				return IdentQuotation.All;
			}
			else
			{
				return IdentQuotation.IfNeed;
			}
		}

		private void SetQuoteAllIdentifiers( bool Value )
		{
			if( Value != fQuoteAllIdentifiers )
			{
				fQuoteAllIdentifiers = Value;
				Clear();
			}
		}

		/// <summary>
		/// Clears the query on every assignment, even when the value is unchanged.
		/// </summary>
		private void SetObjectPrefixSkipping( ObjectPrefixSkippingEnum Value )
		{
			fObjectPrefixSkipping = Value;
			Clear();
		}

		private void SetColumnWidthExpression( int Value )
		{
			if( fExpressionColumnWidth != Value )
			{
				fExpressionColumnWidth = Value;
				DoUpdateControlParams();
			}
		}

		/// <summary>
		/// Value is a struct copy, so clamping it does not touch the caller's Size. For example,
		/// (-3, 25) is stored as (0, 20).
		/// </summary>
		private void SetSnapSize( Size Value )
		{
			if( Value.Width < 0 )
			{
				Value.Width = 0;
			}
			
			if( Value.Width > 20 )
			{
				Value.Width = 20;
			}
			
			if( Value.Height < 0 )
			{
				Value.Height = 0;
			}
			
			if( Value.Height > 20 )
			{
				Value.Height = 20;
			}
			
			if( fSnapSize != Value )
			{
				fSnapSize = Value;
			}
		}

		private void SetCriteriaListFont( Font Value )
		{
			fCriteriaListFont = Value;
			DoUpdateControlParams();
		}

		private void SetTabsAlignment( TabsAlignment Value )
		{
			fTabsAlignment = Value;
			DoUpdateControlParams();
		}

		private void SetTabsAppearance(TabAppearance Value)
		{
			fTabsAppearance = Value;
			DoUpdateControlParams();
		}

		private void SetTreeFont( Font Value )
		{
			fTreeFont = Value;
			DoUpdateControlParams();
		}

		internal void SQLUpdated()
		{
			// Runs after every change to the query. The result AST is taken from fQuery, given the
			// current syntax provider, and has its column prefixes restored. It is then prepared
			// against the MetadataContainer before statistics are computed.
			ArrayList FromFlatList = new ArrayList();
			ArrayList SelectFlatList = new ArrayList();

			fResultQueryAST = null;
			fTmpSQL = null;

			fResultQueryAST = (SQLSelectStatement)fQuery.ResultAST;
			fResultQueryAST.SyntaxProvider = SyntaxProvider;
			fResultQueryAST.RestoreColumnPrefixRecursive();
			fResultQueryAST.PrepareAndFixupRecursive(FromFlatList, SelectFlatList, MetadataContainer);
			fResultQueryAST.PrepareCalcStatisticsRecursive();
			// The loop body is empty because the work is the call in the condition.
			// CalcStatisticsRecursive repeats until it returns 0.
			do
			{
			}
			while (fResultQueryAST.CalcStatisticsRecursive() != 0);
			// Statistics and parameters are rebuilt from the finished AST, then the tree is
			// refreshed and each listener is notified in list order.
			fStatistics.ReloadStatistics( fResultQueryAST );
			fParameters.ReloadParameterListFromAST( fResultQueryAST );
			if (fStructureTree != null)
				UpdateQueryStructureTree();
	        for (int index = 0; index < fSQLListeners.Count; index++)
	            ((BaseSQLBuilder) fSQLListeners[index]).OnSQLUpdated();
		}

		protected void ReadSyntaxProviderCaps()
		{
			// Reacting to provider capabilities here means only clearing the query.
			Clear();
		}

		/// <summary>
		/// Leaves the caption unchanged.
		/// </summary>
		internal void DoGetTabHeaderText( SubQuery AFor, ref string ACaption )
		{
		}
		
		/// <summary>
		/// Updates query structure tree by changing the value of its SelectedNode property.
		/// </summary>
		internal void UpdateTreePosition( ControlOwner Node )
		{
			// Only a visible tree is touched. The node for the given owner is searched from the
			// root nodes, and the search runs between BeginUpdate and EndUpdate of the tree view
			// to suppress repaints.
			if( fStructureTreeOptions.TreeVisible )
			{
				fStructureTree.BeginUpdate();
				try
				{
					fStructureTree.SelectedNode = fStructureTree.FindTreePosition(Node, fStructureTree.Nodes);
				}
				finally
				{
					fStructureTree.EndUpdate();
				}
			}
		}

				private void QueryBuilder_Load(object sender, EventArgs e)
				{
				}

		/// <summary>
		/// Handlers may set abort to true. With no handlers attached, abort keeps the caller's
		/// value.
		/// </summary>
		public void OnQueryObjectAdding(SQLFromSource fromObject, System.Drawing.Point pos, ref bool abort)
		{
			if (DiagramObjectAdding != null)
			{
				DiagramObjectAdding(fromObject, pos, ref abort);
			}
		}

		public void OnQueryObjectAdded(UnionSubQuery query, DataSource addedObject)
		{
			if (DiagramObjectAdded != null)
			{
				DiagramObjectAdded(query, addedObject);
			}
		}

		/// <summary>
		/// Metadata nodes are reloaded only when the tree is empty, but the structure tree is
		/// refreshed every time the control becomes visible.
		/// </summary>
		private void QueryBuilder_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible) 
			{
				if (this.fMetadataTree.Nodes.Count == 0) 
				{
					this.fMetadataTree.ReloadNodes( true );
				}
				UpdateQueryStructureTree( );
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The message still goes on to the base WndProc after the posted SQL is loaded.
			if (m.Msg == WM_SET_SQL)
			{
				SetSqlInternal();
			}
			base.WndProc (ref m);
		}

		private string GetLayout()
		{
			// The root element holds an SQL element with the current text and a SubQueries
			// element, into which each subquery writes its own layout in index order. Any
			// exception makes the result an empty string.
			try
			{
				XmlDocument layout = new XmlDocument();

				XmlElement root = layout.CreateElement("ActiveQueryBuilderLayout");
				layout.AppendChild(root);

				XmlElement sql = layout.CreateElement("SQL");
				sql.InnerText = this.SQL;
				root.AppendChild(sql);

				XmlElement subqueries = layout.CreateElement("SubQueries");
				root.AppendChild(subqueries);

				for (int i = 0; i < this.SubQueryCount; i++)
				{
					this.SubQueries[i].SaveLayout(layout, subqueries);
				}

				return layout.OuterXml;
			}
			catch
			{
				return "";
			}
		}

		private void SetLayout(string ALayout)
		{
			try
			{
				XmlDocument layout = new XmlDocument();
				// With XmlResolver set to null, external resources referenced by the XML are not
				// resolved while loading.
				layout.XmlResolver = null;
				layout.LoadXml(ALayout);

				XmlElement root = layout.DocumentElement;
				if (root != null)
				{
					XmlElement sql = (XmlElement)Helpers.FindChildByName("SQL", root);
					if (sql != null)
					{
						// Assigned through SyncSQL so the subqueries exist before LoadLayout runs.
						// Layouts are read only when the SQL element is present, and every
						// exception is swallowed.
						this.SyncSQL = sql.InnerText;
						XmlElement subqueries = (XmlElement)Helpers.FindChildByName("SubQueries", root);
						if (subqueries != null)
						{
							for (int i = 0; i < this.SubQueryCount; i++)
							{
								this.SubQueries[i].LoadLayout(subqueries);
							}
						}
					}
				}
			}
			catch 
			{
			}
		}

		/// <summary>
		/// Designer method that sets font-based autoscaling with 6x13 base dimensions and a white
		/// background.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// QueryBuilder
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Name = "QueryBuilder";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Recalculates the coordinates and dimensions of all controls in the control.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
		protected override void OnResize(System.EventArgs e)
		{
			// When the tabs are at or below the metadata splitter's MinSize and the panes fill the
			// control, one side panel is resized. With a width of 700, 3-pixel splitters and
			// MinExtra 200: a metadata panel at its minimum leaves the structure panel
			// 700-3-200-3-200 = 294, while otherwise a 250-pixel structure panel leaves the
			// metadata panel 700-250-3-200-3 = 244.
			int WidthSum = fStructureSpacePanel.Width + fStructureSplitter.Width + fTabs.Width + fMetadataSplitter.Width + fMetadataSpacePanel.Width;
			if ((fTabs.Width <= fMetadataSplitter.MinSize) && (WidthSum >= base.Width))
			{
				if (fMetadataSpacePanel.Width <= fMetadataSplitter.MinExtra)
				{
					fStructureSpacePanel.Width = base.Width - fStructureSplitter.Width - fStructureSplitter.MinExtra - fMetadataSplitter.Width - fMetadataSplitter.MinExtra;
				}
				else
				{
					fMetadataSpacePanel.Width = base.Width - fStructureSpacePanel.Width - fStructureSplitter.Width - fStructureSplitter.MinExtra - fMetadataSplitter.Width;
				}
			}
			// Runs after the panel widths are set so the base resize and docking use the new
			// values.
			base.OnResize(e);
		}

		internal void DoScaling()
		{
			// The 200 and 100 pixel minimums, and the 250 minimum height below, pass through
			// StiScaleUI.XXI and YYI before use.
			var splitterMinimumSize = StiScaleUI.XXI(200);
			var panelMinimumSize = new Size(splitterMinimumSize, StiScaleUI.YYI(100));

			fStructureSplitter.MinSize = splitterMinimumSize;
			fStructureSplitter.MinExtra = splitterMinimumSize;

			fMetadataSplitter.MinSize = splitterMinimumSize;
			fMetadataSplitter.MinExtra = splitterMinimumSize;

			fStructurePanel.MinimumSize = panelMinimumSize;
			fMetadataSpacePanel.MinimumSize = panelMinimumSize;
			fTabs.MinimumSize = panelMinimumSize;

			// Same formula as in the constructor, now with scaled splitter limits.
			MinimumSize = new Size(
				fStructureSplitter.MinSize + fStructureSplitter.Width + fStructureSplitter.MinExtra + fMetadataSplitter.Width + fMetadataSplitter.MinExtra,
				StiScaleUI.YYI(250));
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			// Scaling is reapplied on every layout pass, before the base layout docks the
			// children.
			DoScaling();
			base.OnLayout(e);
		}
	}

}

/*
 * Hosts a query editor as a Windows Forms user control: a structure tree panel docked left, a
 * metadata tree panel docked right, splitters beside them, and a tab control filling the middle.
 * SQL text enters through the SQL, SyncSQL and LayoutSQL setters. ParseSQL turns it into a
 * SQLSelectStatement held in fTmpSQL, which is compared with the current result SQL and then
 * loaded into the root Query by SetSqlInternal inside BeginUpdate/EndUpdate. In the other
 * direction, SQLUpdated rebuilds fResultQueryAST from the Query, recalculates statistics and
 * parameters, refreshes the structure tree and notifies the registered listeners. Setters that
 * change only visuals call DoUpdateControlParams, while setters that change how SQL text is
 * produced call Clear and discard the current query.
 */
namespace Stimulsoft.Database
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Printing;

	/// <summary>
	/// Provides the visual interface for editing queries.
	/// </summary>
	[ToolboxItem(false)]
	public class QueryBuilder : UserControl, ISyntaxProviderPropsChanged
	{
		/// <summary>
		/// Runs Helpers.Localize once for the type, before the first instance is built or any
		/// static member is used.
		/// </summary>
		static QueryBuilder()
		{
			Helpers.Localize();
		}

		#region Fields.QueryBuilder	
		/// <summary>
		/// Private window message one above WM_USER (0x0400). SetSQL posts it to this control's own
		/// handle, so WndProc loads the pending fTmpSQL later from the message loop instead of
		/// inside the property setter.
		/// </summary>
		private const int WM_SETSQL = 0x0400 + 1;

		/// <summary>
		/// SQLUpdated notifies each entry at its end in list order. Every entry is cast to
		/// BaseSQLBuilder there, so only that type may be added.
		/// </summary>
		internal ArrayList fSQLListeners = new ArrayList();

		private BaseSyntaxProvider fSyntaxProvider;
		private BaseMetadataProvider fMetadataProvider;
		private Query fQuery;
		/// <summary>
		/// Replaced on every SQLUpdated call, then fixed up and given its statistics; exposed
		/// read-only through ResultQueryAST.
		/// </summary>
		private SQLSelectStatement fResultQueryAST;
		/// <summary>
		/// Parsed statement waiting to be loaded. SetSQL and SetSyncSQL set it; SetSqlInternal
		/// consumes it and sets it back to null. It is also nulled when the parsed text matches the
		/// current SQL, and by SQLUpdated. If SetSQL runs twice before the posted message arrives,
		/// the message loads only the second statement. If SQLUpdated runs in between, the message
		/// finds null and does nothing.
		/// </summary>
		private SQLSelectStatement fTmpSQL;
		private ParameterList fParameters;
		private QueryStatistics fStatistics;
		private bool fControlsCreated = false;
		/// <summary>
		/// The subquery whose tab is selected; the constructor sets it to the root fQuery.
		/// </summary>
		private SubQuery fActiveSubquery;
		private readonly List<SubQuery> fSubQueries;
		/// <summary>
		/// Nesting depth of BeginUpdate/EndUpdate. IsUpdating reports true while it is above zero.
		/// Each BeginUpdate needs a matching EndUpdate, which is why the constructor and
		/// SetSqlInternal pair them in try/finally.
		/// </summary>
		private int fUpdating;
		private ContextMenuStrip fPopupMenu;
		internal Form fAddObjectForm;
		/// <summary>
		/// Default 5x5. SetSnapSize keeps each side within 0..20, and ShouldSerializeSnapSize
		/// compares against this same default.
		/// </summary>
		private Size fSnapSize = new Size(5, 5);
		private bool fSnapDiagramObjects = false;
		internal CustomTabControl fTabs;
		private QueryStructureTreeOptions fStructureTreeOptions;
		private QueryStructureTree fStructureTree;
		public PanelControl fStructurePanel;
		public PanelControl fStructureSpacePanel;
		private Splitter fStructureSplitter;
		private MetadataTreeOptions fMetadataTreeOptions;
		internal MetadataTree fMetadataTree;
		public PanelControl fMetadataPanel;
		public PanelControl fMetadataSpacePanel;
		private Splitter fMetadataSplitter;
		private bool fCriteriaListVisible = true;
		private AddObjectFormOptions fAddObjectFormOptions;
		private LinkPainter fLinkStyle;
		private Color fDiagramObjectColor = SystemColors.Window;
		private Color fDiagramForeColor = SystemColors.ControlText;
		private Font fDiagramObjectFont = DefaultFont;
		private Font fTreeFont = DefaultFont;
		private Font fCriteriaListFont = DefaultFont;
		internal int fCriteriaListHeight = 134;
		private TabsAlignment fTabsAlignment;
		private TabAppearance fTabsAppearance;
		private int fDefaultDiagramObjectWidth = 80;
		private int fMaxDiagramObjectHeight = -1;
		private MetadataFilter fMetadataFilter;
		private MetadataContainer fMetadataContainer;
		private bool fQuoteAllIdentifiers;
		private ObjectPrefixSkippingEnum fObjectPrefixSkipping;
		/// <summary>
		/// Set at the start of Dispose and never reset.
		/// </summary>
		private bool fIsDisposing = false;
		private bool fCanReorderDatasources = true;
		private Container components;
		private int fExpressionColumnWidth = 100;
		#endregion Fields

		/// <summary>
		/// Because the event is private, only code inside QueryBuilder can attach handlers. When a
		/// handler is attached, ParseSQL reports parse errors through it instead of rethrowing.
		/// </summary>
		private event SqlErrorEvenHandler SqlError;

		#region Properties.Internal
		internal bool IsDisposing
		{
			get { return this.fIsDisposing; }
		}

		internal bool ControlsCreated
		{
			get { return this.fControlsCreated; }
		}

		internal ContextMenuStrip PopupMenu
		{
			get { return this.fPopupMenu; }
		}
		#endregion Properties.Private

		#region Events.DiagramObjects
		public event DiagramObjectAddingEventHandler DiagramObjectAdding;
		public event DiagramObjectAddedEventHandler DiagramObjectAdded;
		#endregion Events.DiagramObjects

		#region Properties.QueryBuilder
		/// <summary>
		/// Has no field of its own; it reads and writes the metadata container's OfflineMode.
		/// GetDatabaseList returns an empty list while this is true.
		/// </summary>
		[DefaultValue(false)]
		[Description("In the offline mode the query builder will don't try to retrieve information from a database.")]
		public bool OfflineMode
		{
			get { return GetOfflineMode(); }
			set { this.SetOfflineMode(value); }
		}

		/// <summary>
		/// Assigning a different provider moves the change-notification subscription to the new
		/// provider and clears the current query.
		/// </summary>
		[Description("SQL dialect to use for query parsing.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BaseSyntaxProvider SyntaxProvider
		{
			get { return this.fSyntaxProvider; }
			set { SetSyntaxProvider(value); }
		}

		[Description("Database connection provider.")]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public BaseMetadataProvider MetadataProvider
		{
			get { return this.fMetadataProvider; }
			set { SetMetadataProvider(value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Database object filter to use during the retrieving of database objects.")]
		public MetadataFilter MetadataFilter
		{
			get { return this.fMetadataFilter; }
			set { SetMetadataFilter(value); }
		}
		/// <summary>
		/// Root query created in the constructor. This class never replaces it; it only clears and
		/// reloads it.
		/// </summary>
		[Browsable(false)]
		public Query Query
		{
			get { return this.fQuery; }
		}
		[Browsable(false)]
		public SQLSelectStatement ResultQueryAST
		{
			get { return this.fResultQueryAST; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SubQuery ActiveSubQuery
		{
			get { return this.fActiveSubquery; }
			set { SetActiveSubquery(value); }
		}
		[Browsable(false)]
		public int SubQueryCount
		{
			get { return GetSubQueryCount(); }
		}
		[Browsable(false)]
		public List<SubQuery> SubQueries
		{
			get { return this.fSubQueries; }
		}
		/// <summary>
		/// The getter returns SQL generated from the query, not the text last assigned. When the
		/// control has a parent, the setter defers loading through a posted message, so reading SQL
		/// straight after setting it can still return the old text.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SQL
		{
			get { return GetSQL(); }
			set { SetSQL(value); }
		}
		/// <summary>
		/// Uses the same getter as SQL, but the setter loads the parsed statement before it
		/// returns.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SyncSQL
		{
			get { return GetSQL(); }
			set { SetSyncSQL(value); }
		}
		[Browsable(false)]
		public MetadataContainer MetadataContainer
		{
			get { return this.fMetadataContainer; }
		}
		[Browsable(false)]
		public ParameterList Parameters
		{
			get { return this.fParameters; }
		}
		[Browsable(false)]
		public QueryStatistics QueryStatistics
		{
			get { return this.fStatistics; }
		}
		[Browsable(false)]
		public bool IsUpdating
		{
			get { return GetIsUpdating(); }
		}
        /// <summary>
        /// Changing the value clears the current query.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(true)]
        public bool CanReorderDatasources
        {
            get { return this.fCanReorderDatasources; }
            set { this.SetCanReorderDatasources(value); }
        }
		/// <summary>
		/// Plain field; assigning it triggers no refresh.
		/// </summary>
		[DefaultValue(false)]
		[Description("Snap objects on the diagram pane to a virtual grid.")]
		public bool SnapDiagramObjects
		{
			get { return this.fSnapDiagramObjects; }
			set { this.fSnapDiagramObjects = value; }
		}

		[Description("Cell size of an virtual grid to snap diagram objects to.")]
		public Size SnapSize
		{
			get { return this.fSnapSize; }
			set { this.SetSnapSize(value); }
		}

		[DefaultValue(true)]
		[Description("Show the criteria list.")]
		public bool CriteriaListVisible
		{
			get { return this.fCriteriaListVisible; }
			set { this.SetColumnsListVisible(value); }
		}
		/// <summary>
		/// Changing the value clears the query. GetQuoteAllIdentifiersInternal turns it into the
		/// IdentQuotation used when SQL text is compared.
		/// </summary>
		[DefaultValue(false)]
		[Description("Quote all identifiers.")]
		public bool QuoteAllIdentifiers
		{
			get { return this.fQuoteAllIdentifiers; }
			set { SetQuoteAllIdentifiers(value); }
		}
		/// <summary>
		/// Every assignment clears the query, even one that keeps the same value.
		/// </summary>
		[DefaultValue(ObjectPrefixSkippingEnum.SkipAll)]
		public ObjectPrefixSkippingEnum ObjectPrefixSkipping
		{
			get { return this.fObjectPrefixSkipping; }
			set { SetObjectPrefixSkipping(value); }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LinkPainter LinkStyle
		{
			get { return this.fLinkStyle; }
			set { this.SetLinkStyle(value); }
		}
		[Description("The background color of the diagram objects.")]
		[DefaultValue(typeof(System.Drawing.SystemColors), "Window")]
		public Color DiagramObjectColor
		{
			get { return this.fDiagramObjectColor; }
			set { SetDiagramObjectColor(value); }
		}

		[Description("The foreground color of the diagram objects.")]
		[DefaultValue(typeof(System.Drawing.SystemColors), "Window")]
		public Color DiagramForeColor
		{
			get { return this.fDiagramForeColor; }
			set { SetDiagramForeColor(value); }
		}

		[Description("The font used to display text in the diagram objects.")]
		public Font DiagramObjectFont
		{
			get { return this.fDiagramObjectFont; }
			set { SetDiagramObjectFont(value); }
		}
		[Description("The font used to display text in the structure and metadata trees.")]
		public Font TreeFont
		{
			get { return this.fTreeFont; }
			set { SetTreeFont(value); }
		}

		[Description("The font used to display text in the criteria list.")]
		public Font CriteriaListFont
		{
			get { return this.fCriteriaListFont; }
			set { SetCriteriaListFont(value); }
		}

		[DefaultValue(134)]
		[Description("Height of the criteria list.")]
		public int CriteriaListHeight
		{
			get { return this.fCriteriaListHeight; }
			set { this.SetCriteriaListHeight(value); }
		}
		[DefaultValue(100)]
		[Description("Width of the expression columns of the criteria list.")]
		public int ExpressionColumnWidth
		{
			get { return this.fExpressionColumnWidth; }
			set { this.SetColumnWidthExpression(value); }
		}

		[DefaultValue(TabsAlignment.Left)]
		[Description("Align tabs to the left or right edge.")]
		public TabsAlignment TabsAlignment
		{
			get { return this.fTabsAlignment; }
			set { this.SetTabsAlignment(value); }
		}

		[DefaultValue(TabAppearance.Normal)]
		[Description("Indicates whether the tabs are painted as buttons or regular tabs.")]
		public TabAppearance TabsAppearance
		{
			get { return this.fTabsAppearance; }
			set { this.SetTabsAppearance(value); }
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Options of the Add Object Form.")]
		public AddObjectFormOptions AddObjectFormOptions
		{
			get { return this.fAddObjectFormOptions; }
			set { this.SetAddObjectFormOptions(value); }
		}
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Options of the Query Structure Tree.")]
		public QueryStructureTreeOptions QueryStructureTreeOptions
		{
			get { return this.fStructureTreeOptions; }
			set { this.SetTreeOptions(value); }
		}
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Options of the Metadata Tree.")]
		public MetadataTreeOptions MetadataTreeOptions
		{
			get { return this.fMetadataTreeOptions; }
			set {this.SetTreeOptionsMetadata(value);}
		}
		[DefaultValue(80)]
		[Description("Default width of the data source object placed on the diagram pane.")]
		public int DefaultDiagramObjectWidth
		{
			get { return this.fDefaultDiagramObjectWidth; }
			set { this.SetDefaultDiagramObjectWidth(value); }
		}

		[DefaultValue(-1)]
		[Description("Maximum height of a data source objects placed on the diagram pane. Default is -1 (auto height).")]
		public int MaxDiagramObjectHeight
		{
			get { return this.fMaxDiagramObjectHeight; }
			set { this.SetMaxDiagramObjectHeight(value); }
		}

		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		/// <summary>
		/// Round-trips the SQL text and each subquery's diagram layout as XML through GetLayout and
		/// SetLayout.
		/// </summary>
		[Description("Using this property you can save or restore the SQL query and layout of data source objects on the diagram pane.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string LayoutSQL
		{
			get { return GetLayout(); }
			set { SetLayout(value); }
		}

		#endregion Properties.QueryBuilder

		/// <summary>
		/// Builds the child controls, wires them to this control, loads an empty statement and then
		/// creates the page controls.
		/// </summary>
		public QueryBuilder()
		{
			this.fSubQueries = new List<SubQuery>();
			this.fPopupMenu = new ContextMenuStrip();
			this.fParameters = new ParameterList();
			this.fStatistics = new QueryStatistics();
			this.fMetadataContainer = new MetadataContainer(null);
			this.fMetadataFilter = new MetadataFilter();
			this.fQuery = new Query(null, this, null);
			this.fLinkStyle = new LinkPainterAccess(this);
			this.fAddObjectFormOptions = new AddObjectFormOptions(this);
			this.fStructureTreeOptions = new QueryStructureTreeOptions(this);
			this.fMetadataTreeOptions = new MetadataTreeOptions(this);
			fStructureSpacePanel = new PanelControl();
			fStructurePanel = new PanelControl();
			fStructureTree = new QueryStructureTree(this);
			fStructureSplitter = new Splitter();
			fMetadataSpacePanel = new PanelControl();
			fMetadataPanel = new PanelControl();
			fMetadataTree = new MetadataTree(this);
			fMetadataSplitter = new Splitter();
			fTabs = new CustomTabControl();
			// Layout stays suspended while the panels are nested and sized; ResumeLayout(false)
			// below resumes it without forcing an immediate layout pass.
			fStructureSpacePanel.SuspendLayout();
			fStructurePanel.SuspendLayout();
			fMetadataSpacePanel.SuspendLayout();
			fMetadataPanel.SuspendLayout();
			this.SuspendLayout();
			
			// fStructureSpacePanel
			this.fStructureSpacePanel.Controls.Add(fStructurePanel);
			this.fStructureSpacePanel.Dock = DockStyle.Left;
			this.fStructureSpacePanel.Location = new Point(0, 0);
			this.fStructureSpacePanel.Name = "fStructureSpacePanel";
			this.fStructureSpacePanel.Size = new Size(150, 344);
			this.fStructureSpacePanel.TabIndex = 0;

			// fStructurePanel
			this.fStructurePanel.Controls.Add(this.fStructureTree);
			this.fStructurePanel.Dock = DockStyle.Fill;
			this.fStructurePanel.Location = new Point(0, 0);
			this.fStructurePanel.Name = "fStructurePanel";
			this.fStructurePanel.Size = new Size(200, 344);
			this.fStructurePanel.MinimumSize = new Size(200, 100);
			this.fStructurePanel.TabIndex = 1;

			// fStructureTree
			this.fStructureTree.Dock = DockStyle.Fill;
			this.fStructureTree.HideSelection = false;
			this.fStructureTree.Location = new Point(0, 0);
			this.fStructureTree.Name = "fStructureTree";
			// The trees and tab control are given no back-reference during layout. They are
			// pointed at this control only after layout resumes and DoScaling has run.
			this.fStructureTree.QueryBuilder = null;
			this.fStructureTree.Size = new Size(150, 344);
			this.fStructureTree.TabIndex = 2;

			// fStructureSplitter
			this.fStructureSplitter.Location = new Point(150, 0);
			this.fStructureSplitter.Name = "fStructureSplitter";
			this.fStructureSplitter.Size = new Size(3, 344);
			this.fStructureSplitter.TabIndex = 3;
			this.fStructureSplitter.TabStop = false;
			this.fStructureSplitter.MinSize = 200;
			this.fStructureSplitter.MinExtra = 200;

			// fMetadataSpacePanel
			this.fMetadataSpacePanel.Controls.Add(fMetadataPanel);
			this.fMetadataSpacePanel.Dock = DockStyle.Right;
			this.fMetadataSpacePanel.Location = new Point(298, 0);
			this.fMetadataSpacePanel.Name = "fMetadataSpacePanel";
			this.fMetadataSpacePanel.Size = new Size(200, 344);
			this.fMetadataSpacePanel.MinimumSize = new Size(200, 100);
			this.fMetadataSpacePanel.TabIndex = 0;

			// fMetadataPanel
			this.fMetadataPanel.Controls.Add(this.fMetadataTree);
			this.fMetadataPanel.Dock = DockStyle.Fill;
			this.fMetadataPanel.Location = new Point(0, 0);
			this.fMetadataPanel.Name = "fMetadataPanel";
			this.fMetadataPanel.Size = new Size(150, 344);
			this.fMetadataPanel.TabIndex = 0;

			// fMetadataTree
			this.fMetadataTree.Dock = DockStyle.Fill;
			this.fMetadataTree.HideSelection = false;
			this.fMetadataTree.Location = new Point(0, 0);
			this.fMetadataTree.Name = "fMetadataTree";
			this.fMetadataTree.QueryBuilder = null;
			this.fMetadataTree.Size = new Size(150, 344);
			this.fMetadataTree.TabIndex = 1;

			// fMetadataSplitter
			this.fMetadataSplitter.Dock = DockStyle.Right;
			this.fMetadataSplitter.Location = new Point(295, 0);
			this.fMetadataSplitter.Name = "fMetadataSplitter";
			this.fMetadataSplitter.Size = new Size(3, 344);
			this.fMetadataSplitter.TabIndex = 1;
			this.fMetadataSplitter.TabStop = false;
			// Uses the structure splitter's MinExtra as its MinSize, so the middle area keeps the
			// same minimum width whichever splitter is dragged.
			this.fMetadataSplitter.MinSize = this.fStructureSplitter.MinExtra;
			this.fMetadataSplitter.MinExtra = 200;

			// fTabs
			this.fTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fTabs.Location = new System.Drawing.Point(153, 0);
			this.fTabs.Name = "fPages";
			this.fTabs.QueryBuilder = null;
			this.fTabs.SelectedIndex = 0;
			this.fTabs.Size = new System.Drawing.Size(200, 344);
			this.fTabs.MinimumSize = new System.Drawing.Size(200, 100);
			this.fTabs.TabIndex = 2;

			// QueryBuilder
			this.Controls.Add(fTabs);
			this.Controls.Add(fStructureSplitter);
			this.Controls.Add(fStructureSpacePanel);
			this.Controls.Add(fMetadataSplitter);
			this.Controls.Add(fMetadataSpacePanel);
						
			this.Name = "QueryBuilder";
			this.Size = new System.Drawing.Size(448, 344);
			// Unscaled this is 200 + 3 + 200 + 3 + 200 = 606 wide by 250 high. DoScaling
			// recomputes it from the scaled sizes straight away.
			this.MinimumSize = new Size(fStructureSplitter.MinSize + fStructureSplitter.Width + fStructureSplitter.MinExtra + fMetadataSplitter.Width + fMetadataSplitter.MinExtra, 250);
			fStructureSpacePanel.ResumeLayout(false);
			fStructurePanel.ResumeLayout(false);
			fMetadataSpacePanel.ResumeLayout(false);
			fMetadataPanel.ResumeLayout(false);
			this.ResumeLayout(false);

			DoScaling();

			this.fTabs.QueryBuilder = this;
			this.fStructureTree.QueryBuilder = this;
			this.fMetadataTree.QueryBuilder = this;
			this.fMetadataTree.MetadataContainer = this.MetadataContainer;
									
			// Loads an empty SELECT, makes the root query active and gives it a first union
			// subquery marked active. EndUpdate in finally keeps fUpdating balanced even if
			// loading throws.
			this.BeginUpdate();
			try
			{
				SQLSelectStatement sql = new SQLSelectStatement(null);
				this.fQuery.LoadFromAST(sql);
				this.fActiveSubquery = this.fQuery;
				this.fQuery.ActiveUnionSubquery = this.fQuery.Add();
			}
			finally
			{
				EndUpdate();
			}

            // Must follow the assignment of fActiveSubquery, because CreateControls selects that
            // subquery's QueryPage tab.
            CreateControls();
            DoUpdateControlParams();
            // The metadata tree is filled on first display rather than here; see
            // QueryBuilder_VisibleChanged.
            this.VisibleChanged += new EventHandler(QueryBuilder_VisibleChanged);
		}		

		protected override void Dispose(bool disposing)
		{
			// Set before any child disposal, so code running while the children are torn down can
			// check IsDisposing.
			this.fIsDisposing = true;
			if (disposing && (this.components != null))
			{
				this.components.Dispose();				
			}
			base.Dispose(disposing);
		}

		#region Methods.Serializing
		/// <summary>
		/// The Windows Forms designer finds the ResetX and ShouldSerializeX pairs by name. They let
		/// it restore the default and leave the property out of generated code while it still
		/// equals the default.
		/// </summary>
		private void ResetSnapSize()
		{
			this.SnapSize = new Size(5, 5);
		}

		private bool ShouldSerializeSnapSize()
		{
			return (this.SnapSize != new Size(5, 5));
		}

		/// <summary>
		/// The font pairs compare against Control.DefaultFont, which is also the initial value of
		/// each font field.
		/// </summary>
		private void ResetDiagramObjectFont()
		{
			this.DiagramObjectFont = DefaultFont;
		}

		private bool ShouldSerializeDiagramObjectFont()
		{
			return (this.DiagramObjectFont != DefaultFont);
		}

		private void ResetTreeFont()
		{
			this.TreeFont = DefaultFont;
		}

		private bool ShouldSerializeTreeFont()
		{
			return (this.TreeFont != DefaultFont);
		}

		private void ResetCriteriaListFont()
		{
			this.CriteriaListFont = DefaultFont;
		}

		private bool ShouldSerializeCriteriaListFont()
		{
			return (this.CriteriaListFont != DefaultFont);
		}
		#endregion Methods.Serializing
		
		#region Methods.Private
		/// <summary>
		/// Only a changed provider is forwarded to the metadata container, which keeps its own
		/// reference.
		/// </summary>
		private void SetMetadataProvider(BaseMetadataProvider Value)
		{
			if (Value != this.fMetadataProvider)
			{
				this.fMetadataProvider = Value;
				this.fMetadataContainer.MetadataProvider = this.fMetadataProvider;
			}
		}

		/// <summary>
		/// The old provider is unsubscribed before it is replaced, so it no longer calls
		/// SyntaxProviderPropsChanged on this control. The new one is then pushed to the metadata
		/// container and statistics. ReadSyntaxProviderCaps finally clears the query, so any query
		/// built under the old dialect is dropped. A null provider is accepted, but later ParseSQL
		/// calls then throw.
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
		/// Copies into the existing options instance rather than replacing the field, so the Update
		/// handler attached by CreateAddObjectForm stays on the object in use.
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

		private void SetDiagramForeColor(Color Value)
		{
			if (this.fDiagramForeColor != Value)
			{
				this.fDiagramForeColor = Value;
				DoUpdateControlParams();
			}
		}

		/// <summary>
		/// Unlike the color setters, the font setters do not compare values and refresh on every
		/// assignment.
		/// </summary>
		private void SetDiagramObjectFont(Font Value)
		{
			this.fDiagramObjectFont = Value;
			DoUpdateControlParams();
		}

		/// <summary>
		/// Applies tab direction from TabsAlignment, then shows or hides each side tree together
		/// with its splitter. For a visible tree it applies TreeFont and the image list and
		/// rebuilds its nodes. The remaining work goes to the root query only when both this
		/// control and the query have created their controls. Because the trees are rebuilt here,
		/// every setter that calls this method triggers a full tree reload.
		/// </summary>
		internal void DoUpdateControlParams()
		{
			this.fTabs.RightToLeft = this.TabsAlignment == TabsAlignment.Right ? RightToLeft.Yes : RightToLeft.No;
			if (this.fStructureTreeOptions.TreeVisible)
			{
				fStructureTree.Font = TreeFont;
				fStructureSplitter.Visible = true;
				fStructureSpacePanel.Visible = true;
				fStructureSplitter.Left = fStructureSpacePanel.Width;
				fStructureTree.ImageList = this.QueryStructureTreeOptions.ImageList;
				UpdateQueryStructureTree();
			}
			else
			{
				fStructureSpacePanel.Visible = false;
				fStructureSplitter.Visible = false;
			}
			if (this.fMetadataTreeOptions.TreeVisible)
			{
				fMetadataTree.Font = TreeFont;
				fMetadataSplitter.Visible = true;
				fMetadataSpacePanel.Visible = true;
				fMetadataSplitter.Left = fMetadataSpacePanel.Width;
				fMetadataTree.ImageList = this.MetadataTreeOptions.ImageList;
				fMetadataTree.ReloadNodes(false);
			}
			else
			{
				fMetadataSpacePanel.Visible = false;
				fMetadataSplitter.Visible = false;
			}
			// During construction this is skipped until CreateControls has run; the constructor
			// calls this method again afterwards.
			if (ControlsCreated && this.fQuery.ControlsCreated)
				this.fQuery.DoUpdateContolParams();
		}

		public void UpdateQueryStructureTree()
		{
			fStructureTree.UpdateTree();
		}

		/// <summary>
		/// Invalidates only the active union subquery's diagram pane. It does nothing when there is
		/// no active subquery or its controls do not exist yet.
		/// </summary>
		public void RepaintDiagramPane()
		{
			if (this.ActiveSubQuery != null && this.ActiveSubQuery.ActiveUnionSubquery != null && this.ActiveSubQuery.ActiveUnionSubquery.ControlsCreated)
				this.ActiveSubQuery.ActiveUnionSubquery.UnionPage.DiagramPane.Invalidate();
		}
		
		private string GetSQL()
		{
			return this.fQuery.ResultSQL;
		}

		/// <summary>
		/// Parses the text, renders the parsed statement back with the current quoting, prefix
		/// skipping and default database and schema, and compares the result with the current SQL.
		/// If they are equal, the pending statement is dropped and the query is untouched. If not,
		/// a parented control posts WM_SETSQL so the load happens later; reading Handle creates the
		/// window handle if needed. A control without a parent loads at once.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		private void SetSQL(string Value)
		{
			this.fTmpSQL = this.ParseSQL(Value);
			// ParseSQL returns null only when a SqlError handler received a parse error; the query
			// then stays as it was.
			if (this.fTmpSQL != null)
			{
				var s = fQuery.ResultSQL;
				if (this.fTmpSQL.SimpleSQL(this.GetQuoteAllIdentifiersInternal(), this.ObjectPrefixSkipping, this.MetadataContainer.DefaultDatabaseName, this.MetadataContainer.DefaultSchemaNames) != s)
				{
					if (this.Parent != null)
					{
						Win32.PostMessage(this.Handle, WM_SETSQL, IntPtr.Zero, IntPtr.Zero);
					}
					else
					{
						SetSqlInternal();
					}
				}
				else
				{
					this.fTmpSQL = null;
				}
			}
		}

		/// <summary>
		/// Same comparison as SetSQL, but the load always happens before return. SetLayout relies
		/// on this so the subqueries exist before their layouts are applied.
		/// </summary>
		private void SetSyncSQL(string Value)
		{
			this.fTmpSQL = this.ParseSQL(Value);
			if (this.fTmpSQL != null)
			{
				var s = fQuery.ResultSQL;
				if (this.fTmpSQL.SimpleSQL(this.GetQuoteAllIdentifiersInternal(), this.ObjectPrefixSkipping, this.MetadataContainer.DefaultDatabaseName, this.MetadataContainer.DefaultSchemaNames) != s)
				{
					SetSqlInternal();
				}
				else
				{
					this.fTmpSQL = null;
				}
			}
		}

		/// <summary>
		/// Does nothing when fTmpSQL is null, for example when SQLUpdated already cleared it after
		/// the message was posted. Otherwise it clears the root query, loads the statement and
		/// releases it. All of this runs inside one update bracket.
		/// </summary>
		private void SetSqlInternal()
		{
			if (this.fTmpSQL != null)
			{
				this.BeginUpdate();
				try
				{
					this.ClearInternal();
					this.fQuery.LoadFromAST(this.fTmpSQL);
					this.fTmpSQL = null;
					if (this.Parent != null)
					{
						// The navbar alignment is requested only when the control is parented, the
						// same condition SetSQL uses to decide on deferral.
						fQuery.ActiveUnionSubquery.RequestAlignUnionNavbar();
					}
				}
				finally
				{
					this.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Acts only on a change. The tab and union controls are touched only after CreateControls
		/// has run, and a null value leaves the selected tab as it is. The structure tree selection
		/// is synced in every case; UpdateTreePosition itself skips a hidden tree.
		/// </summary>
		private void SetActiveSubquery(SubQuery Value)
		{
			if (this.ActiveSubQuery != Value)
			{
				this.fActiveSubquery = Value;
				if (this.fControlsCreated)
				{
					if (this.fActiveSubquery != null)
						this.fTabs.SelectedTab = this.fActiveSubquery.QueryPage;
					if (this.ActiveSubQuery != null && this.ActiveSubQuery.ActiveUnionSubquery != null)
					{
						this.ActiveSubQuery.UpdateActiveUnionSubQueryControls();
					}
				}
				UpdateTreePosition(ActiveSubQuery);
			}
		}

		private int GetSubQueryCount()
		{
			return this.fSubQueries.Count;
		}

		private void SetLinkStyle(LinkPainter Value)
		{
			if (this.fLinkStyle != Value)
			{
				this.fLinkStyle = Value;
			}
		}

		/// <summary>
		/// Returns the runtime type name of the current link painter, or an empty string when there
		/// is none.
		/// </summary>
		private string GetLinkPainterClassName()
		{
			if (this.fLinkStyle != null)
			{
				return this.fLinkStyle.GetType().ToString();
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Helpers.LinkPainterList builds a new painter from the name; the one it returns replaces
		/// the current painter.
		/// </summary>
		private void SetLinkPainterClassName(string Value)
		{
			this.fLinkStyle = Helpers.LinkPainterList.CreateByName(Value, this);
		}

		private Type GetLinkPainterClass()
		{
			if (this.fLinkStyle != null)
			{
				return this.fLinkStyle.GetType();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Replaces the current painter with a new instance created from the given type by
		/// Helpers.LinkPainterList.
		/// </summary>
		private void SetLinkPainterClass(Type Value)
		{
			if (this.fLinkStyle != null)
			{
				this.fLinkStyle = null;
			}
			this.fLinkStyle = Helpers.LinkPainterList.CreateByType(Value, this);
		}

		/// <summary>
		/// Replaces the reference without reloading. RefreshMetadata and LoadMetadata read
		/// MetadataFilter each time they are called.
		/// </summary>
		private void SetMetadataFilter(MetadataFilter Value)
		{
			this.fMetadataFilter = Value;
		}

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
		/// <summary>
		/// Replaces the reference rather than copying, as SetTreeOptionsMetadata does. No refresh
		/// is triggered, so the new options take effect at the next DoUpdateControlParams.
		/// </summary>
		private void SetTreeOptions(QueryStructureTreeOptions Value)
		{
			this.fStructureTreeOptions = Value;
		}

		private void SetColumnsListVisible(bool Value)
		{
			if (this.fCriteriaListVisible != Value)
			{
				this.fCriteriaListVisible = Value;
				DoUpdateControlParams();
			}
		}
		#endregion Methods.Private

		#region Methods.Protected

		#region  Interface implementation
		/// <summary>
		/// Called by the provider this control subscribed to in SetSyntaxProvider. The resulting
		/// Clear drops the current query.
		/// </summary>
		public void SyntaxProviderPropsChanged(BaseSyntaxProvider Sender)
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
		#endregion
        
		/// <summary>
		/// Changing the value clears the query; assigning the same value does nothing.
		/// </summary>
		private void SetCanReorderDatasources(bool Value)
        {
			if (this.fCanReorderDatasources != Value)
            {
                this.fCanReorderDatasources = Value;
                this.Clear();
			}
        }

        /// <summary>
        /// Maps the flag to IdentQuotation: true gives All, false gives IfNeed.
        /// </summary>
        internal IdentQuotation GetQuoteAllIdentifiersInternal()
		{
			if (this.fQuoteAllIdentifiers)
				return IdentQuotation.All;
			else
				return IdentQuotation.IfNeed;
		}

		private void SetQuoteAllIdentifiers(bool Value)
		{
			if (Value != this.fQuoteAllIdentifiers)
			{
				this.fQuoteAllIdentifiers = Value;
				this.Clear();
			}
		}

		/// <summary>
		/// There is no equality check, so even a designer restoring the default clears the query.
		/// </summary>
		private void SetObjectPrefixSkipping(ObjectPrefixSkippingEnum Value)
		{
			this.fObjectPrefixSkipping = Value;
			this.Clear();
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
		/// Clamps each side into 0..20; for example (25, -3) becomes (20, 0). Value is a struct
		/// copy, so the caller's Size is unchanged.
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
				this.fSnapSize = Value;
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
		#endregion Methods.Protected

		#region Methods.Internal
		/// <summary>
		/// Takes the query's ResultAST, gives it the syntax provider, restores column prefixes and
		/// fixes it up against the metadata container. It then calculates statistics and reloads
		/// the statistics and parameter lists from the same tree. Clearing fTmpSQL drops any load
		/// still waiting on a posted WM_SETSQL. The FL and LF lists are only scratch for the fixup
		/// and are discarded.
		/// </summary>
		internal void SQLUpdated()
		{
			ArrayList FL = new ArrayList();
			ArrayList LF = new ArrayList();

			this.fResultQueryAST = null;
			this.fTmpSQL = null;

			this.fResultQueryAST = (SQLSelectStatement)this.fQuery.ResultAST;

			this.fResultQueryAST.SyntaxProvider = this.SyntaxProvider;
			this.fResultQueryAST.RestoreColumnPrefixRecursive();
			this.fResultQueryAST.PrepareAndFixupRecursive(FL, LF, this.MetadataContainer);
			this.fResultQueryAST.PrepareCalcStatisticsRecursive();
			// The empty-body loop repeats whole calculation passes until a pass returns zero;
			// statistics are read only after that.
			do { } while (this.fResultQueryAST.CalcStatisticsRecursive() != 0);
			this.fStatistics.ReloadStatistics(this.fResultQueryAST);
			this.fParameters.ReloadParameterListFromAST(this.fResultQueryAST);
			if (this.fStructureTree != null)
			{
				UpdateQueryStructureTree();
			}
			// Listeners are notified last, so they see the new AST, statistics, parameters and
			// tree.
			for (int T = 0; T < fSQLListeners.Count; T++)
				((BaseSQLBuilder)this.fSQLListeners[T]).OnSQLUpdated();
		}

		/// <summary>
		/// Reacting to syntax capabilities here means discarding the current query through Clear.
		/// </summary>
		protected void ReadSyntaxProviderCaps()
		{
			this.Clear();
		}

		/// <summary>
		/// Empty body, so ACaption comes back as passed in.
		/// </summary>
		internal void DoGetTabHeaderText(SubQuery AFor, ref string ACaption)
		{
		}

		/// <summary>
		/// Selects the node that FindTreePosition returns for Node. The tree's
		/// BeginUpdate/EndUpdate bracket avoids intermediate repaints, and a hidden tree is left
		/// alone.
		/// </summary>
		internal void UpdateTreePosition(ControlOwner Node)
		{
			if (fStructureTreeOptions.TreeVisible)
			{
				this.fStructureTree.BeginUpdate();

				try
				{
					this.fStructureTree.SelectedNode = this.fStructureTree.FindTreePosition(Node, this.fStructureTree.Nodes);
				}
				finally
				{
					this.fStructureTree.EndUpdate();
				}
			}
		}
		#endregion Methods.Internal

		#region Methods.Protected
		/// <summary>
		/// Wires the options' Update event to the new form, so later option changes reach it
		/// through NotifyOptionsChanged.
		/// </summary>
		protected Form CreateAddObjectForm()
		{
			Form result = new AddObjectForm(this, this.MetadataContainer);
			this.fAddObjectFormOptions.Update += new System.EventHandler(((AddObjectForm)result).NotifyOptionsChanged);
			return result;
		}

		/// <summary>
		/// Needs a syntax provider, otherwise it throws. Empty or whitespace-only text is not
		/// parsed and yields a SELECT with an empty select list and FROM clause. A SQLError goes to
		/// SqlError and returns null when a handler is attached; without one it is rethrown. Other
		/// exceptions propagate. Every non-null result is fixed up against the metadata container.
		/// A null string fails at Trim with a NullReferenceException.
		/// </summary>
		protected SQLSelectStatement ParseSQL(string ASQL)
		{
			SQLSelectStatement Result;

			if (this.fSyntaxProvider != null)
			{
				ArrayList FL = new ArrayList();
				ArrayList LF = new ArrayList();

				Result = null;
				if (ASQL.Trim() != "")
				{
					try
					{
						Result = this.fSyntaxProvider.ParseSelect(ASQL);
					}
					catch (SQLError E)
					{
						Result = null;
						if (SqlError != null)
						{
							SqlError(this, ASQL, E.Message, E.ErrorTokenValue, E.ErrorPos);
							return Result;
						}
						else
						{
							throw;
						}
					}
				}

				if (Result == null)
				{
					BaseSyntaxProvider SP = this.SyntaxProvider;
					SQLSubQuerySelectExpression Query = new SQLSubQuerySelectExpression(SP);

					Query.SelectItems = new SQLSelectItems(SP);
					Query.From = new SQLFromClause(SP);

					Result = new SQLSelectStatement(SP);
					Result.Add(Query);
				}

				Result.PrepareAndFixupRecursive(FL, LF, this.MetadataContainer);
			}
			else
				throw new Exception("No syntax provider.");

			return Result;
		}

		/// <summary>
		/// Empties the root query only. Clear then adds one fresh union subquery; SetSqlInternal
		/// instead loads a statement.
		/// </summary>
		protected void ClearInternal()
		{
			this.fQuery.Clear();
		}

		internal void PopupMenuClear()
		{
			this.fPopupMenu.Items.Clear();
		}

		/// <summary>
		/// A null Parent puts the item in the top-level menu; otherwise it becomes a submenu entry
		/// of Parent. The returned item can be passed back as Parent to nest further entries. Data
		/// is set only when it is non-null.
		/// </summary>
		internal ToolStripMenuItem PopupMenuAddItem(ToolStripMenuItem Parent, string ACaption, EventHandler AHandler, bool ADefault, bool AChecked, bool AEnabled, object AData = null)
		{
			CustomMenuItem Item = new CustomMenuItem(ACaption, AHandler);

			Item.Checked = AChecked;
			Item.Enabled = AEnabled;
			if (AData != null)
				Item.Data = AData;
			if (Parent == null)
				this.fPopupMenu.Items.Add(Item);
			else
				Parent.DropDownItems.Add(Item);
			return Item;
		}

		internal void PopupMenuCompleted()
		{
		}

		/// <summary>
		/// AWhere is in this control's client coordinates, as ContextMenuStrip.Show(Control, Point)
		/// expects.
		/// </summary>
		internal void PopupMenuPopup(Point AWhere)
		{
			this.fPopupMenu.Show(this, AWhere);
		}
		#endregion Methods.Private

		#region Methods.Public
		public void Clear()
		{
			ClearInternal();
			this.fQuery.Add();
		}

		/// <summary>
		/// Always returns false.
		/// </summary>
		public bool IsSQLLoading()
		{
			return false;
		}

		/// <summary>
		/// Runs once; the flag is set before the query builds its controls. fActiveSubquery must be
		/// non-null here because its QueryPage is selected.
		/// </summary>
		public void CreateControls()
		{
			if (this.fControlsCreated)
				return;
			this.fControlsCreated = true;
			this.fQuery.CreateControls();
			fTabs.SelectedTab = this.fActiveSubquery.QueryPage;
		}

		/// <summary>
		/// The reverse of CreateControls; a second call, or a call before creation, does nothing.
		/// </summary>
		public void DestroyControls()
		{
			if (!this.fControlsCreated)
				return;
			this.fControlsCreated = false;
			this.fQuery.DestroyControls();
		}

		/// <summary>
		/// The form is created on first use and reused. SQLUpdated runs after the modal dialog
		/// closes, whatever its result.
		/// </summary>
		public void ShowAddObjectForm()
		{
			if (this.fAddObjectForm == null)
				this.fAddObjectForm = CreateAddObjectForm();
			this.fAddObjectForm.ShowDialog();
			this.SQLUpdated();
		}

		/// <summary>
		/// This counter and the root query's update state move together. Every call must be paired
		/// with EndUpdate, which does not check for going below zero.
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
		#endregion Methods.Public

		#region Methods.MetadataRelated
		/// <summary>
		/// The provider checks run inside the container's update bracket, so its EndUpdate still
		/// runs when they throw. Loading passes a null database to LoadMetadataByFilter, then sorts
		/// by name. The outer finally restores the cursor on every path.
		/// </summary>
		public void RefreshMetadata()
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				this.MetadataContainer.BeginUpdate();

				try
				{
					if (this.SyntaxProvider == null)
						throw new Exception("No syntax provider.");
					if (this.MetadataProvider == null)
						throw new Exception("No metadata provider");

					// Clear MetadataContainer
					this.MetadataContainer.Clear();

					// Reload it in according to the MetadataFilter
					this.MetadataContainer.LoadMetadataByFilter(this.MetadataFilter, null);

					this.MetadataContainer.SortByNames();
				}
				finally
				{
					this.MetadataContainer.EndUpdate();
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}	
		}

		/// <summary>
		/// Casts Name to SQLQualifiedName, so any other SQLDatabaseObject subtype throws
		/// InvalidCastException. The same applies to the view and procedure checks below.
		/// </summary>
		public bool IsNameOfTable(SQLDatabaseObject Name)
		{
			return (this.fMetadataContainer.FindTableByFullName((SQLQualifiedName)Name) != null);
		}

		public bool IsNameOfView(SQLDatabaseObject Name)
		{
			return (this.fMetadataContainer.FindViewByFullName((SQLQualifiedName)Name) != null);
		}

		public bool IsNameOfProcedure(SQLDatabaseObject Name)
		{
			return (this.fMetadataContainer.FindProcedureByFullName((SQLQualifiedName)Name) != null);
		}

		/// <summary>
		/// Always empties the list first. In offline mode it stays empty; otherwise the syntax
		/// provider fills it using the metadata provider.
		/// </summary>
		public void GetDatabaseList(SQLQualifiedNameList ADatabaseList)
		{
			ADatabaseList.Clear();
			if (!this.OfflineMode)
				this.SyntaxProvider.GetDatabaseList(this.MetadataProvider, ADatabaseList);
		}

		public void LoadMetadata(SQLQualifiedName ADatabase)
		{
			this.MetadataContainer.LoadMetadataByFilter(this.MetadataFilter, ADatabase);
		}
		/// <summary>
		/// A null filter falls back to the MetadataFilter property.
		/// </summary>
		public void LoadMetadataByFilter(MetadataFilter AMetadataFilter, SQLQualifiedName ADatabase)
		{
			this.MetadataContainer.LoadMetadataByFilter(AMetadataFilter ?? this.MetadataFilter, ADatabase);
		}
		public void LoadMetadataByMask(string AObjectMask, string ASchemaMask, SQLQualifiedName ADatabase)
		{
			this.MetadataContainer.LoadMetadataByMask(AObjectMask, ASchemaMask, ADatabase);
		}
		public void ClearMetadataByMask(string AObjectMask, string ASchemaMask, SQLQualifiedName ADatabase)
		{
			this.MetadataContainer.ClearMetadataByMask(AObjectMask, ASchemaMask, ADatabase);
		}
		/// <summary>
		/// Collects visible tables whose System flag equals the System argument, so each call
		/// returns system objects only or non-system objects only, never both. Each entry pairs the
		/// unquoted qualified name with the name object. For example, with System false a visible
		/// non-system table is added, and a hidden table or a view is skipped.
		/// </summary>
		public void GetTableNames(ArrayList Names, bool System)
		{
			MetadataObject Obj;

			Names.Clear();
			for (int T = 0; T < this.MetadataContainer.Count; T++)
			{
				Obj = this.MetadataContainer[T];
				if (Obj.Visible)
				{
					if (((!System) && (!Obj.System)) || (System && Obj.System))
					{
						if (Obj is MetadataTable)
						{
							Names.Add(new TextAndObject(
								Obj.FullName.QualifiedNameWithoutQuotes,
								Obj.FullName));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same selection as GetTableNames, but keeps only MetadataView objects.
		/// </summary>
		public void GetViewNames(ArrayList Names, bool System)
		{
			MetadataObject Obj;

			Names.Clear();
			for (int T = 0; T < this.MetadataContainer.Count; T++)
			{
				Obj = this.MetadataContainer[T];
				if (Obj.Visible)
				{
					if (((!System) && (!Obj.System)) || (System && Obj.System))
					{
						if (Obj is MetadataView)
						{
							Names.Add(new TextAndObject(
								Obj.FullName.QualifiedNameWithoutQuotes,
								Obj.FullName));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same selection as GetTableNames, but keeps only MetadataProcedure objects.
		/// </summary>
		public void GetProcedureNames(ArrayList Names, bool System)
		{
			MetadataObject Obj;

			Names.Clear();
			for (int T = 0; T < this.MetadataContainer.Count; T++)
			{
				Obj = this.MetadataContainer[T];
				if (Obj.Visible)
				{
					if (((!System) && (!Obj.System)) || (System && Obj.System))
					{
						if (Obj is MetadataProcedure)
						{
							Names.Add(new TextAndObject(
								Obj.FullName.QualifiedNameWithoutQuotes,
								Obj.FullName));
						}
					}
				}
			}
		}
		#endregion Methods.MetadataRelated

		#region MetaDataTreeOption serializing
		/// <summary>
		/// Copies into the existing options object rather than replacing the field.
		/// </summary>
		private void SetTreeOptionsMetadata(MetadataTreeOptions Value)
		{
			this.fMetadataTreeOptions.Assign(Value);
		}
		#endregion

		private void QueryBuilder_Load(object sender, EventArgs e)
		{
		}

		#region Events.DesignerEventHandlers
		/// <summary>
		/// abort is passed by reference so a handler can cancel the add. With no subscribers it
		/// keeps the caller's value.
		/// </summary>
		public void OnQueryObjectAdding(SQLFromSource fromObject, Point pos, ref bool abort)
        {
            if (DiagramObjectAdding != null) 
            { 
                DiagramObjectAdding(fromObject, pos, ref abort);
            }
        }

		/// <summary>
		/// Raised only when a handler is attached; otherwise it does nothing.
		/// </summary>
		public void OnQueryObjectAdded(UnionSubQuery query, DataSource addedObject)
		{
			if (DiagramObjectAdded != null) 
			{ 
				DiagramObjectAdded(query, addedObject);
			}
		}
		#endregion Events.DesignerEventHandlers

		/// <summary>
		/// The metadata tree is loaded the first time the control becomes visible with an empty
		/// tree. The structure tree is refreshed every time the control is shown.
		/// </summary>
		private void QueryBuilder_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				if (this.fMetadataTree.Nodes.Count == 0)
				{
					this.fMetadataTree.ReloadNodes(true);
				}
				UpdateQueryStructureTree();
			}
		}

		/// <summary>
		/// Loads the SQL deferred by SetSQL. Every message, this one included, is still passed on
		/// to the base handler.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case WM_SETSQL:
					SetSqlInternal();
					break;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Writes a root element holding an SQL child with the current SQL text and a SubQueries
		/// child that each subquery fills in through SaveLayout. Any exception makes the result an
		/// empty string.
		/// </summary>
		private string GetLayout()
		{
			System.Xml.XmlDocument Xml;
			System.Xml.XmlElement Root;
			System.Xml.XmlElement SQLNode;
			System.Xml.XmlElement SubQueriesNode;
			int i;
			string Result;

			try
			{
				Xml = new System.Xml.XmlDocument();
				Root = Xml.CreateElement("ActiveQueryBuilderLayout");
				Xml.AppendChild(Root);

				SQLNode = Xml.CreateElement("SQL");
				SQLNode.InnerText = this.SQL;
				Root.AppendChild(SQLNode);

				SubQueriesNode = Xml.CreateElement("SubQueries");
				Root.AppendChild(SubQueriesNode);
				for (i = 0; i < this.SubQueryCount; i++)
				{
					this.SubQueries[i].SaveLayout(Xml, SubQueriesNode);
				}
				Result = Xml.OuterXml;
			}
			catch
			{
				Result = "";
			}
			return Result;
		}

		/// <summary>
		/// XmlResolver is set to null so external resources referenced by the XML are not resolved.
		/// The SQL goes through SyncSQL so the subqueries exist before LoadLayout runs on each one.
		/// Without an SQL element nothing changes. All exceptions are swallowed: malformed XML
		/// leaves the control unchanged, but a failure after SyncSQL keeps the new SQL with only
		/// part of the layout applied.
		/// </summary>
		private void SetLayout(string ALayout)
		{
			try
			{
				System.Xml.XmlDocument Xml = new System.Xml.XmlDocument();
				Xml.XmlResolver = null;
				Xml.LoadXml(ALayout);

				System.Xml.XmlElement Root = Xml.DocumentElement;
				if (Root != null)
				{
					System.Xml.XmlElement SQLNode = (System.Xml.XmlElement)Helpers.FindChildByName("SQL", Root);
					if (SQLNode != null)
					{
						this.SyncSQL = SQLNode.InnerText;

						System.Xml.XmlElement SubQueriesNode = (System.Xml.XmlElement)Helpers.FindChildByName("SubQueries", Root);
						if (SubQueriesNode != null)
						{
							for (int i = 0; i < this.SubQueryCount; i++)
							{
								this.SubQueries[i].LoadLayout(SubQueriesNode);
							}
						}
					}
				}
			}
			catch
			{
			}

		}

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
		/// Only when the tab control is at or below the metadata splitter's MinSize and the parts
		/// together are at least as wide as the control does it shrink a side panel. It shrinks the
		/// structure panel when the metadata panel is already at or below its MinExtra, and the
		/// metadata panel otherwise. Unscaled, Width 606 gives a structure panel of 606 - 3 - 200 -
		/// 3 - 200 = 200. Width 700 with a 250-wide structure panel gives a metadata panel of 700 -
		/// 250 - 3 - 200 - 3 = 244.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			var workWidth = fStructureSpacePanel.Width + fStructureSplitter.Width + fTabs.Width + fMetadataSplitter.Width + fMetadataSpacePanel.Width;
			if (fTabs.Width <= fMetadataSplitter.MinSize && workWidth >= Width)
			{
				if (fMetadataSpacePanel.Width <= fMetadataSplitter.MinExtra)
				{
					fStructureSpacePanel.Width = Width - fStructureSplitter.Width - fStructureSplitter.MinExtra - fMetadataSplitter.Width - fMetadataSplitter.MinExtra;
				}
				else
				{
					fMetadataSpacePanel.Width = Width - fStructureSpacePanel.Width - fStructureSplitter.Width - fStructureSplitter.MinExtra - fMetadataSplitter.Width;
				}
			}
			base.OnResize(e);
		}		

		/// <summary>
		/// Replaces the fixed 200-pixel splitter limits with values from StiScaleUI.XXI and
		/// recomputes MinimumSize from them, keeping the metadata splitter's MinSize tied to the
		/// structure splitter's MinExtra.
		/// </summary>
		internal void DoScaling()
		{
			fStructureSplitter.MinSize = Stimulsoft.Base.StiScaleUI.XXI(200d);
			fStructureSplitter.MinExtra = Stimulsoft.Base.StiScaleUI.XXI(200d);
		
			fMetadataSplitter.MinSize = fStructureSplitter.MinExtra;
			fMetadataSplitter.MinExtra = Stimulsoft.Base.StiScaleUI.XXI(200d);
		
			MinimumSize = new Size(fStructureSplitter.MinSize + fStructureSplitter.Width + fStructureSplitter.MinExtra + fMetadataSplitter.Width + fMetadataSplitter.MinExtra, 250);
		}
	}
}

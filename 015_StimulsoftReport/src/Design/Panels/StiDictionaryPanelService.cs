/*
 * Hosts the designer's dictionary panel: a tree of the report dictionary's connections (PriviVel
 * objects), data sources, columns, parameters, relations and variables, with a toolbar, two
 * drop-down menus, a context menu rebuilt on each popup, and three option check boxes. Init builds
 * the toolbar, the menus and the tree control, then wires the tree events. Most handlers save an
 * undo point with Designer.UndoRedoSave, show an edit form, change Report.Dictionary, then call
 * BuildDictionary and reselect the changed object by tag. Where the undo point was saved before a
 * cancel, the handler pops it again. DictionaryAfterSelect runs DictionaryCheck, which sets the
 * Visible and Enabled states that the menus, buttons and Delete key later read;
 * Dictionary.Restrictions can narrow those states.
 */
namespace Stimulsoft.Report.Design.Panels
{
	using System;
	using System.ComponentModel.Design;
	using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Drawing.Imaging;
	using System.Data;
	using System.Resources;
	using System.Collections;
    using System.Reflection;
	using System.Xml;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Dictionary.Design;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.SaveLoad;
    using Stimulsoft.Report.Design.Dictionary;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Serializing;
    using Stimulsoft.Base.Services;
    using Stimulsoft.Controls;

    /// <summary>
    /// The same bitmap resource name is loaded again in Init for DockingControl.Image; keep the two
    /// in step when the icon changes.
    /// </summary>
    [StiServiceBitmap(typeof(StiDictionaryPanelService), "Stimulsoft.Report.Design.Bmp.Panels.Dictionary.bmp")]
    public class StiDictionaryPanelService : StiPanelService
	{
		#region Fields
        /// <summary>
        /// The tree control is created in Init. Nearly every handler reads its tvData.SelectedNode,
        /// so neither the handlers nor the Invoke* methods can run before Init has assigned it.
        /// </summary>
        private StiDictionaryControl dictionaryControl;
		/// <summary>
		/// Holds the toolbar images. CreateToolbar adds them in the order New, Edit, Delete, Up,
		/// Down, Sort, and the buttons take indices 0 to 5 in that same order through imageIndex++.
		/// Inserting an image therefore shifts every later button.
		/// </summary>
		private ImageList ilToolBar;
		/// <summary>
		/// Holds the menu images, 26 of them. CreateMenu adds them in exactly the order in which
		/// the menu items later receive indices 0 to 25 through imageIndex++, so position alone
		/// ties an image to its item.
		/// </summary>
		private ImageList ilMenu;
		/// <summary>
		/// The panel docked at the top of DockingControl that holds the tool buttons.
		/// OnRefreshDictionary enables it only while a report is loaded.
		/// </summary>
		private Panel ToolBar;
		private StiToolButton btActions;
		private StiToolButton btNew;
		/// <summary>
		/// btEdit.Enabled also serves as the edit permission flag. SetDictionaryEdit keeps it equal
		/// to ciEdit.Visible, and OnDoubleClick checks it before opening the edit form.
		/// </summary>
		private StiToolButton btEdit;
		/// <summary>
		/// btDelete.Enabled is kept equal to ciDelete.Visible by SetDictionaryDelete, and it gates
		/// the Delete key in tvKeyDown.
		/// </summary>
		private StiToolButton btDelete;
		/// <summary>
		/// The enabled states of btUp and btDown are computed in DictionaryCheck from the selected
		/// node's position among its siblings, then narrowed by IsAllowMove.
		/// </summary>
		private StiToolButton btUp;
		private StiToolButton btDown;
		private StiToolButton btSortItems;
        /// <summary>
        /// Menu items are created once in CreateMenu. The same instances are added to each
        /// ContextMenu that GetActionsMenu, GetNewMenu and ProcessContextMenu build, so the Visible
        /// flags set by DictionaryCheck carry over between menus.
        /// </summary>
        private MenuItem ciDictXmlMerge;
        private MenuItem ciDictXmlExport;
        private MenuItem ciDictXmlImport;
        private MenuItem ciDictSave;
        private MenuItem ciDictMerge;
        private MenuItem ciDictOpen;
        private MenuItem ciDictNew;
        /// <summary>
        /// ciDatabaseNew is the new-connection item. Its Click goes to ciConnectionNew_Click, and
        /// ShowConnectionNewMenuItem decides whether it is added to a menu.
        /// </summary>
        private MenuItem ciDatabaseNew;
        private MenuItem ciDataSourceNew;
		private MenuItem ciColumnNew;
        private MenuItem ciRelationNew;
        private MenuItem ciDataSourcesNew;
        private MenuItem ciRelationsImport;
        private MenuItem ciSynchronize;
        private MenuItem ciViewData;
        private MenuItem ciCategoryNew;
        private MenuItem ciVariableNew;
		private MenuItem ciEdit;
		private MenuItem ciProperties;
        private MenuItem ciDelete;
        private MenuItem ciMarkUsed;
        private MenuItem ciRemoveUnused;
        private MenuItem ciCalcColumnNew;
		private MenuItem ciDataParameterNew;
        /// <summary>
        /// Five separator items are shared by the three menus. Separators 1, 2, 3 and 5 appear in
        /// more than one menu, and each is added only when the items around it are allowed.
        /// </summary>
        private MenuItem ciSeparator1;
        private MenuItem ciSeparator2;
        private MenuItem ciSeparator3;
        private MenuItem ciSeparator4;
        private MenuItem ciSeparator5;        
        private MenuItem ciExpandAll;
        private MenuItem ciCollapseAll;

        /// <summary>
        /// The three option check boxes exist only when Init finds at least one of ShowUseAliases,
        /// ShowCreateLabel or ShowCreateFieldOnDoubleClick true; otherwise they stay null, which is
        /// why OnRefreshDictionary and Localize test them. When they are created, a box whose own
        /// Show flag is false is built but not added to the panel.
        /// </summary>
        internal CheckBox cbUseAliases;
        internal CheckBox cbCreateField;
        internal CheckBox cbCreateLabel;
        #endregion

        #region Properties.Common
        /// <summary>
        /// The localized title is looked up on each read, so it follows a language change without
        /// being cached.
        /// </summary>
        public override string ServiceName
		{
			get
			{
                return StiLocalization.Get("Panels", "Dictionary");
            }
		}

		/// <summary>
		/// The default docking side that this panel reports to the designer.
		/// </summary>
		public override DockStyle DockStyle
		{
			get
			{
				return DockStyle.Right;
			}
		}

		/// <summary>
		/// The keyboard shortcut that this panel reports to the designer.
		/// </summary>
		public override Shortcut Shortcut
		{
			get
			{
				return Shortcut.CtrlShiftD;
			}
		}

        /// <summary>
        /// Exposes the tree control built in Init; the value is null before Init runs.
        /// </summary>
        public StiDictionaryControl DictionaryControl
        {
            get
            {
                return this.dictionaryControl;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// DictionaryCheck reads this each time a node is selected. When the selected tag is a
        /// StiVariable and this flag is false, the Properties menu item is hidden. The four
        /// ShowPropertiesFor* flags below work the same way for their own tag types, and they
        /// matter only when ShowPropertiesMenuItem lets ciProperties into the context menu.
        /// </summary>
        private bool showPropertiesForVariable = true;
        /// <summary>
        /// Gets or sets value which indicates a context menu item 'Variables / Properties' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowPropertiesForVariable
        {
            get
            {
                return this.showPropertiesForVariable;
            }
            set
            {
                this.showPropertiesForVariable = value;
            }
        }

        /// <summary>
        /// DictionaryCheck reads this when the selected tag is any StiDataSource, so every data
        /// source subclass shares this one flag.
        /// </summary>
        private bool showPropertiesForDataSource = true;
        /// <summary>
        /// Gets or sets value which indicates a context menu item 'Data Sources / Properties' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowPropertiesForDataSource
        {
            get
            {
                return this.showPropertiesForDataSource;
            }
            set
            {
                this.showPropertiesForDataSource = value;
            }
        }

        /// <summary>
        /// DictionaryCheck reads this for StiDataColumn tags. That includes calculated columns,
        /// because StiCalcDataColumn is a StiDataColumn.
        /// </summary>
        private bool showPropertiesForDataColumn = true;
        /// <summary>
        /// Gets or sets value which indicates a context menu item 'Data Column / Properties' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowPropertiesForDataColumn
        {
            get
            {
                return this.showPropertiesForDataColumn;
            }
            set
            {
                this.showPropertiesForDataColumn = value;
            }
        }

        /// <summary>
        /// DictionaryCheck reads this when the selected tag is a StiDataRelation.
        /// </summary>
        private bool showPropertiesForDataRelation = true;
        /// <summary>
        /// Gets or sets value which indicates a context menu item 'Data Relation / Properties' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowPropertiesForDataRelation
        {
            get
            {
                return this.showPropertiesForDataRelation;
            }
            set
            {
                this.showPropertiesForDataRelation = value;
            }
        }

        /// <summary>
        /// This is the last test in the DictionaryCheck chain. A tag that matches none of the five
        /// flags has its Properties item hidden.
        /// </summary>
        private bool showPropertiesForDataParameter = true;
        /// <summary>
        /// Gets or sets value which indicates a context menu item 'Data Parameter / Properties' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowPropertiesForDataParameter
        {
            get
            {
                return this.showPropertiesForDataParameter;
            }
            set
            {
                this.showPropertiesForDataParameter = value;
            }
        }

        /// <summary>
        /// Read only in Init. It adds 16 pixels to the check-box panel height and decides whether
        /// cbUseAliases is added to the panel, so changing it after Init does not affect the panel.
        /// </summary>
        private bool showUseAliases = true;
        /// <summary>
        /// Gets or sets value which indicates a check box 'Use Aliases' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowUseAliases
        {
            get
            {
                return this.showUseAliases;
            }
            set
            {
                this.showUseAliases = value;
            }
        }

        /// <summary>
        /// Read in Init for the check-box panel and again on every double click. OnDoubleClick
        /// creates a field only when both this flag and Designer.CreateFieldOnDoubleClick are true;
        /// otherwise the double click opens the edit form.
        /// </summary>
        private bool showCreateFieldOnDoubleClick = true;
        /// <summary>
        /// Gets or sets value which indicates a check box 'Create Field on Double Click' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowCreateFieldOnDoubleClick
        {
            get
            {
                return this.showCreateFieldOnDoubleClick;
            }
            set
            {
                this.showCreateFieldOnDoubleClick = value;
            }
        }

        /// <summary>
        /// Read only in Init, where it sizes the panel and decides whether cbCreateLabel is shown.
        /// The CreateLabel setting itself is stored on the designer.
        /// </summary>
        private bool showCreateLabel = true;
        /// <summary>
        /// Gets or sets value which indicates a check box 'Create Label' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowCreateLabel
        {
            get
            {
                return this.showCreateLabel;
            }
            set
            {
                this.showCreateLabel = value;
            }
        }

        /// <summary>
        /// CreateToolbar reads this for btActions.Visible and for the test that hides the whole
        /// toolbar when all seven button flags are false.
        /// </summary>
        private bool showActionsButton = true;
        /// <summary>
        /// Gets or sets value which indicates a button 'Action' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowActionsButton
        {
            get
            {
                return this.showActionsButton;
            }
            set
            {
                this.showActionsButton = value;
            }
        }

        /// <summary>
        /// Read once in CreateToolbar. btNew opens the menu built by GetNewMenu.
        /// </summary>
        private bool showNewButton = true;
        /// <summary>
        /// Gets or sets value which indicates a button 'New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowNewButton
        {
            get
            {
                return this.showNewButton;
            }
            set
            {
                this.showNewButton = value;
            }
        }

        /// <summary>
        /// Read once in CreateToolbar. The Delete key and the Delete menu item depend on
        /// btDelete.Enabled, not on this flag.
        /// </summary>
        private bool showDeleteButton = true;
        /// <summary>
        /// Gets or sets value which indicates a button 'Delete' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDeleteButton
        {
            get
            {
                return this.showDeleteButton;
            }
            set
            {
                this.showDeleteButton = value;
            }
        }

        /// <summary>
        /// Read once in CreateToolbar. ciEdit_Click also tests btEdit.Visible, so setting this
        /// false also blocks editing from the menu, from a double click and from InvokeEdit.
        /// </summary>
        private bool showEditButton = true;
        /// <summary>
        /// Gets or sets value which indicates a button 'Edit' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowEditButton
        {
            get
            {
                return this.showEditButton;
            }
            set
            {
                this.showEditButton = value;
            }
        }

        /// <summary>
        /// Read once in CreateToolbar; DictionaryCheck supplies the enabled state.
        /// </summary>
        private bool showUpButton = true;
        /// <summary>
        /// Gets or sets value which indicates a button 'Up' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowUpButton
        {
            get
            {
                return this.showUpButton;
            }
            set
            {
                this.showUpButton = value;
            }
        }

        /// <summary>
        /// Read once in CreateToolbar. btDown moves the selected node one place down through
        /// MoveNode.
        /// </summary>
        private bool showDownButton = true;
        /// <summary>
        /// Gets or sets value which indicates a button 'Down' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDownButton
        {
            get
            {
                return this.showDownButton;
            }
            set
            {
                this.showDownButton = value;
            }
        }

        /// <summary>
        /// Read once in CreateToolbar. btSortItems opens StiSortForm.
        /// </summary>
        private bool showSortItemsButton = true;
        /// <summary>
        /// Gets or sets value which indicates a button 'Sort Items' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowSortItemsButton
        {
            get
            {
                return this.showSortItemsButton;
            }
            set
            {
                this.showSortItemsButton = value;
            }
        }

        /// <summary>
        /// This flag and the other Dict* menu flags are read on every click of btActions.
        /// GetActionsMenu builds a new ContextMenu each time, so these flags can be changed after
        /// Init.
        /// </summary>
        private bool showDictXmlMergeMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Dictionary XML Merge' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDictXmlMergeMenuItem
        {
            get
            {
                return this.showDictXmlMergeMenuItem;
            }
            set
            {
                this.showDictXmlMergeMenuItem = value;
            }
        }

        /// <summary>
        /// Together with the other two XML flags, this decides whether ciSeparator3 follows the XML
        /// group in the Actions menu.
        /// </summary>
        private bool showDictXmlExportMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Dictionary XML Export' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDictXmlExportMenuItem
        {
            get
            {
                return this.showDictXmlExportMenuItem;
            }
            set
            {
                this.showDictXmlExportMenuItem = value;
            }
        }

        /// <summary>
        /// Adds ciDictXmlImport as the first item of the XML group in the Actions menu.
        /// </summary>
        private bool showDictXmlImportMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Dictionary XML Import' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDictXmlImportMenuItem
        {
            get
            {
                return this.showDictXmlImportMenuItem;
            }
            set
            {
                this.showDictXmlImportMenuItem = value;
            }
        }

        /// <summary>
        /// When true, ciDictSave is added, followed by its own separator, ciSeparator2.
        /// </summary>
        private bool showDictSaveMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Dictionary Save' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDictSaveMenuItem
        {
            get
            {
                return this.showDictSaveMenuItem;
            }
            set
            {
                this.showDictSaveMenuItem = value;
            }
        }

        /// <summary>
        /// One of three flags that decide whether ciSeparator1 closes the first group of the
        /// Actions menu.
        /// </summary>
        private bool showDictMergeMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Dictionary Merge' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDictMergeMenuItem
        {
            get
            {
                return this.showDictMergeMenuItem;
            }
            set
            {
                this.showDictMergeMenuItem = value;
            }
        }

        /// <summary>
        /// Adds ciDictOpen to the first group of the Actions menu; the open handler replaces the
        /// dictionary from a file.
        /// </summary>
        private bool showDictOpenMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Dictionary Open' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDictOpenMenuItem
        {
            get
            {
                return this.showDictOpenMenuItem;
            }
            set
            {
                this.showDictOpenMenuItem = value;
            }
        }

        /// <summary>
        /// Adds ciDictNew at the top of the Actions menu; the new-dictionary handler clears the
        /// dictionary after confirmation.
        /// </summary>
        private bool showDictNewMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Dictionary New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDictNewMenuItem
        {
            get
            {
                return this.showDictNewMenuItem;
            }
            set
            {
                this.showDictNewMenuItem = value;
            }
        }

        /// <summary>
        /// A forwarding alias with no field of its own. It reads and writes
        /// ShowConnectionNewMenuItem, so both names always report the same value.
        /// </summary>
        [Obsolete("Please use property 'ShowConnectionNewMenuItem'.")]
        public bool ShowDatabaseNewMenuItem
        {
            get
            {
                return this.ShowConnectionNewMenuItem;
            }
            set
            {
                this.ShowConnectionNewMenuItem = value;
            }
        }

        /// <summary>
        /// Controls ciDatabaseNew in both GetNewMenu and ProcessContextMenu. When true, the item is
        /// followed by ciSeparator1.
        /// </summary>
        private bool showConnectionNewMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Database New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowConnectionNewMenuItem
        {
            get
            {
                return this.showConnectionNewMenuItem;
            }
            set
            {
                this.showConnectionNewMenuItem = value;
            }
        }

        /// <summary>
        /// Counts toward the separator that splits the creation items from the category and
        /// variable items in the New menu and the context menu.
        /// </summary>
        private bool showRelationNewMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Relation New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowRelationNewMenuItem
        {
            get
            {
                return showRelationNewMenuItem;
            }
            set
            {
                showRelationNewMenuItem = value;
            }
        }

        /// <summary>
        /// Controls ciDataSourceNew in the New menu and the context menu, and also counts toward
        /// ciSeparator2.
        /// </summary>
        private bool showDataSourceNewMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'DataSource New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDataSourceNewMenuItem
        {
            get
            {
                return this.showDataSourceNewMenuItem;
            }
            set
            {
                this.showDataSourceNewMenuItem = value;
            }
        }

        /// <summary>
        /// Controls ciColumnNew. Even when this is true, DictionaryCheck hides the item unless a
        /// data source or column is selected.
        /// </summary>
        private bool showColumnNewMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Column New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowColumnNewMenuItem
        {
            get
            {
                return this.showColumnNewMenuItem;
            }
            set
            {
                this.showColumnNewMenuItem = value;
            }
        }

        /// <summary>
        /// Controls ciDataParameterNew. DictionaryCheck shows the item only when GetSqlSource finds
        /// a StiSqlSource for the selection. This flag is not part of the separator condition that
        /// the column flags feed.
        /// </summary>
        private bool showDataParameterNewMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'DataParameter New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDataParameterNewMenuItem
        {
            get
            {
                return this.showDataParameterNewMenuItem;
            }
            set
            {
                this.showDataParameterNewMenuItem = value;
            }
        }

        /// <summary>
        /// Read by GetActionsMenu. ciDataSourcesNew creates several data sources at once from
        /// checked nodes.
        /// </summary>
        private bool showDataSourcesNewMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Data Sources New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDataSourcesNewMenuItem
        {
            get
            {
                return this.showDataSourcesNewMenuItem;
            }
            set
            {
                this.showDataSourcesNewMenuItem = value;
            }
        }

        /// <summary>
        /// Read by GetActionsMenu. Together with the two neighbouring flags, it decides whether
        /// ciSeparator5 is added.
        /// </summary>
        private bool showRelationsImportMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Relations Import' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowRelationsImportMenuItem
        {
            get
            {
                return this.showRelationsImportMenuItem;
            }
            set
            {
                this.showRelationsImportMenuItem = value;
            }
        }

        /// <summary>
        /// Read by GetActionsMenu. The Synchronize action asks for confirmation before it runs.
        /// </summary>
        private bool showSynchronizeMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Synchronize' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowSynchronizeMenuItem
        {
            get
            {
                return this.showSynchronizeMenuItem;
            }
            set
            {
                this.showSynchronizeMenuItem = value;
            }
        }

        /// <summary>
        /// Read by ProcessContextMenu. ciSeparator4 is added only when this is true and
        /// DictionaryCheck has left ciViewData visible, which happens only for data source tags.
        /// </summary>
        private bool showViewDataMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'View Data' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowViewDataMenuItem
        {
            get
            {
                return this.showViewDataMenuItem;
            }
            set
            {
                this.showViewDataMenuItem = value;
            }
        }

        /// <summary>
        /// Read by ProcessContextMenu. Once the item is added, DictionaryCheck decides separately
        /// whether ciProperties is visible, using the ShowPropertiesFor* flags.
        /// </summary>
        private bool showPropertiesMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Properties' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowPropertiesMenuItem
        {
            get
            {
                return this.showPropertiesMenuItem;
            }
            set
            {
                this.showPropertiesMenuItem = value;
            }
        }

        /// <summary>
        /// Read by GetNewMenu and ProcessContextMenu. Together with ShowVariableNewMenuItem, it
        /// decides whether a separator comes before or after the category and variable items.
        /// </summary>
        private bool showCategoryNewMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Category New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowCategoryNewMenuItem
        {
            get
            {
                return this.showCategoryNewMenuItem;
            }
            set
            {
                this.showCategoryNewMenuItem = value;
            }
        }

        /// <summary>
        /// Read by GetNewMenu and ProcessContextMenu. ciVariableNew places the new variable in the
        /// category of the selected variable node.
        /// </summary>
        private bool showVariableNewMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Variable New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowVariableNewMenuItem
        {
            get
            {
                return this.showVariableNewMenuItem;
            }
            set
            {
                this.showVariableNewMenuItem = value;
            }
        }

        /// <summary>
        /// Read only by ProcessContextMenu. The toolbar Edit button follows ShowEditButton instead.
        /// </summary>
        private bool showEditMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Edit' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowEditMenuItem
        {
            get
            {
                return this.showEditMenuItem;
            }
            set
            {
                this.showEditMenuItem = value;
            }
        }

        /// <summary>
        /// Read only by ProcessContextMenu. When this is false, the Delete key still works through
        /// btDelete.
        /// </summary>
        private bool showDeleteMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Delete' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowDeleteMenuItem
        {
            get
            {
                return this.showDeleteMenuItem;
            }
            set
            {
                this.showDeleteMenuItem = value;
            }
        }

        /// <summary>
        /// When false, tvData_Popup skips ProcessContextMenu. The tree's context menu is then not
        /// rebuilt and keeps whatever items it already holds.
        /// </summary>
        private bool showContextMenu = true;
        /// <summary>
        /// Gets or sets value which indicates the context menu must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowContextMenu
        {
            get
            {
                return this.showContextMenu;
            }
            set
            {
                this.showContextMenu = value;
            }
        }

        /// <summary>
        /// Read by GetActionsMenu. Mark Used rebuilds the tree through Build(Report, true) without
        /// saving an undo point.
        /// </summary>
        private bool showMarkUsedMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Mark Used' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowMarkUsedMenuItem
        {
            get
            {
                return this.showMarkUsedMenuItem;
            }
            set
            {
                this.showMarkUsedMenuItem = value;
            }
        }

        /// <summary>
        /// Read by GetActionsMenu. The item removes unused data after a Yes answer.
        /// </summary>
        private bool showRemoveUnusedMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Remove Unused Items' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowRemoveUnusedMenuItem
        {
            get
            {
                return this.showRemoveUnusedMenuItem;
            }
            set
            {
                this.showRemoveUnusedMenuItem = value;
            }
        }

        /// <summary>
        /// SetDictionaryColumnNew shows and hides ciCalcColumnNew together with ciColumnNew, so
        /// this flag only controls whether the item is added to a menu.
        /// </summary>
        private bool showCalcColumnNewMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'Calc Column New' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowCalcColumnNewMenuItem
        {
            get
            {
                return this.showCalcColumnNewMenuItem;
            }
            set
            {
                this.showCalcColumnNewMenuItem = value;
            }
        }

        /// <summary>
        /// Read by ProcessContextMenu. Expand All and Collapse All are the last items before the
        /// menu provider is attached.
        /// </summary>
        private bool showExpandAllMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'ExpandAll' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowExpandAllMenuItem
        {
            get
            {
                return this.showExpandAllMenuItem;
            }
            set
            {
                this.showExpandAllMenuItem = value;
            }
        }

        /// <summary>
        /// Read by ProcessContextMenu. It acts on the whole tree, like its Expand All partner.
        /// </summary>
        private bool showCollapseAllMenuItem = true;
        /// <summary>
        /// Gets or sets value which indicates a menu item 'CollapseAll' must be visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowCollapseAllMenuItem
        {
            get
            {
                return this.showCollapseAllMenuItem;
            }
            set
            {
                this.showCollapseAllMenuItem = value;
            }
        }
        #endregion

        #region Methods.EventHandlers
        /// <summary>
        /// This handler is shared by all three option check boxes, which it tells apart by sender.
        /// Any sender that is neither cbCreateField nor cbUseAliases is treated as cbCreateLabel.
        /// Init attaches the handler before assigning Checked, so a designer value of true fires it
        /// once during Init and writes the same value back. Nothing changes while Designer or its
        /// DesignerConfig is null.
        /// </summary>
        private void OnCheckedChanged(object sender, System.EventArgs e)
        {
            if (this.Designer != null && this.Designer.DesignerConfig != null)
            {
                if (sender == this.cbCreateField)
                {
                    this.Designer.CreateFieldOnDoubleClick = this.cbCreateField.Checked;
                }

                else if (sender == this.cbUseAliases)
                {
                    this.Designer.UseAliases = this.cbUseAliases.Checked;
                    // Turning aliases off empties TextAliasesHash; turning them on leaves it as it
                    // is. The tree is rebuilt in both cases. During Init this rebuild can run
                    // because dictionaryControl is created before the check boxes.
                    if (!this.Designer.UseAliases)
                    {
                        this.Designer.TextAliasesHash.Clear();
                    }
                    BuildDictionary();
                }

                else 
                {
                    this.Designer.CreateLabel = this.cbCreateLabel.Checked;
                }

                // Saves whichever setting changed. It runs after every branch, including the
                // firing during Init.
                this.Designer.SaveDesignerParam();
            }
        }

        /// <summary>
        /// Обновляет информацию в словаре.
        /// </summary>
        private void OnRefreshDictionary(object sender, System.EventArgs e)
        {
            // Handles the designer's RefreshDictionary event. With a report, it rebuilds the tree
            // directly and enables the tree, the toolbar and the field check box; with no report,
            // it disables them. Unlike BuildDictionary, it neither sorts items nor refreshes the
            // designer.
            if (this.Report != null)
            {
                // CanBuildFormats is cleared before this Build, as it is in BuildDictionary.
                this.dictionaryControl.CanBuildFormats = false;
                this.dictionaryControl.Build(this.Report);
                if (this.cbCreateField != null)this.cbCreateField.Enabled = true;
                this.dictionaryControl.Enabled = true;
                this.ToolBar.Enabled = true;
            }
            else
            {
                if (this.cbCreateField != null)this.cbCreateField.Enabled = false;
                this.dictionaryControl.Enabled = false;
                this.ToolBar.Enabled = false;
            }
        }

        /// <summary>
        /// A double click has two modes. When both Designer.CreateFieldOnDoubleClick and
        /// ShowCreateFieldOnDoubleClick are true, a column or parameter node adds a new text field
        /// to a data band of the current page, plus a caption in each header band. Otherwise, the
        /// node under the mouse is selected and ciEdit_Click runs when btEdit is enabled.
        /// </summary>
        private void OnDoubleClick(object sender, System.EventArgs e)
        {
            if (this.dictionaryControl.tvData.SelectedNode != null)
            {
                if (this.Designer.CreateFieldOnDoubleClick && this.ShowCreateFieldOnDoubleClick)
                {
                    #region Создать поле

                    // Only column and parameter nodes create a field. Other tags do nothing in
                    // this mode, not even a designer refresh.
                    if (this.dictionaryControl.tvData.SelectedNode.Tag is StiDataColumn || 
                        this.dictionaryControl.tvData.SelectedNode.Tag is StiDataParameter)
                    {
                        StiDataColumn dataColumn = this.dictionaryControl.tvData.SelectedNode.Tag as StiDataColumn;
                        StiDataParameter dataParameter = this.dictionaryControl.tvData.SelectedNode.Tag as StiDataParameter;
                        
                        // Exactly one of the two casts succeeds here. Its DataSource is the source
                        // that a matching band must use.
                        StiDataSource dataSource = dataColumn != null ? dataColumn.DataSource : dataParameter.DataSource;
                        
                        //ищем первый на странице бэнд в котором источник данных соответсвует источнику данных поля
                        StiDataBand dataBand = null;
                        StiDataBand firstDataBand = null;
                        StiDataBand selectedDataBand = null;
                        ArrayList dataBands = new ArrayList();

                        // One pass over the current page's components collects three things: the
                        // first data band, the first selected data band, and every data band bound
                        // to the same data source.
                        StiComponentsCollection comps = this.Designer.Report.GetCurrentPage().GetComponents();
                        foreach (StiComponent comp in comps)
                        {
                            if (comp is StiDataBand)
                            {
                                if (firstDataBand == null) firstDataBand = comp as StiDataBand;
                                if (selectedDataBand == null && comp.IsSelected) selectedDataBand = comp as StiDataBand;
                                if (((StiDataBand)comp).DataSource == dataSource) dataBands.Add(comp);
                            }
                        }

                        //только если нашли бэнды с подходящим источником данных
                        if (dataBands.Count > 0)
                        {	                
                            // Picks among the matching bands: the first one, unless a later one is
                            // selected while the current pick is not. Example: matches A, B
                            // (selected) and C give B; if A is selected, A stays; with none
                            // selected, A.
                            foreach (StiDataBand temp in dataBands)
                            {
                                if (dataBand == null) dataBand = temp;
                                else if (dataBand == null || (!dataBand.IsSelected && temp.IsSelected))
                                {
                                    dataBand = temp;
                                    break;
                                }
                            }
                        }

                        //в этом случае выбираем из выбраного бэнда в приоритете выбранный
                        //если он не найден то первый
                        if (dataBand == null)
                        {
                            // When no band uses the field's data source, the code falls back to
                            // the selected data band, or else the first data band on the page. If
                            // the page has no data band at all, nothing is created, but the
                            // designer is still refreshed.
                            if (selectedDataBand != null) dataBand = selectedDataBand;
                            else dataBand = firstDataBand;
                        }

                        if (dataBand != null)
                        {
                            #region StyleHash
                            // styleHash ends up with the style of the rightmost component. Each
                            // time a component's Right exceeds the running maximum, its style is
                            // copied over the previous one. Example: Right values 2, 5, 3 copy
                            // styles from the first and second components only. Components that
                            // implement IStiIgnoryStyle still raise the maximum but lend no style.
                            // maxRigth becomes the left edge of the new field.
                            StiStyle styleHash = new StiStyle();
                         
                            double maxRigth = 0;
                            foreach (StiComponent comp in dataBand.Components)
                            {
                                if (maxRigth < comp.Right)
                                {
                                    maxRigth = comp.Right;
                                    if (!(comp is IStiIgnoryStyle)) styleHash.GetStyleFromComponent(comp);
                                }
                            }

                            // An empty band has no style to copy. With Report.Info.UseLastFormat
                            // set, the designer's CurrentStyle is used instead; otherwise
                            // styleHash stays a fresh StiStyle.
                            if (dataBand.Components.Count == 0 && this.Designer.Report.Info.UseLastFormat) 
                                    styleHash = this.Designer.CurrentStyle;
                            #endregion

                            // The undo point is saved only when a band was found, just before the
                            // first change to the report.
                            this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Create") + " " + StiLocalization.Get("Components", "StiText"));

                            // The field is one eighth of the band width, passed through
                            // AlignToMaxGrid with the page GridSize. Example: a band 16 wide gives
                            // 2 before alignment.
                            double newWidth = StiAlignValue.AlignToMaxGrid(dataBand.Width / 8, this.Designer.Report.GetCurrentPage().GridSize, true);
                            // The field starts at the right edge of the band's rightmost component
                            // and at the band's top, and it takes the full band height.
                            RectangleD pos = new RectangleD(maxRigth, 0, newWidth, dataBand.Height);
                            StiText textComp = new StiText(pos);
            
                            #region Стилевые свойства

                            // The new StiText is tested against IStiIgnoryStyle in the same way as
                            // the source components.
                            if (!(textComp is IStiIgnoryStyle)) styleHash.SetStyleToComponent(textComp);
                            #endregion


                            // The text is an expression with the data path in braces; the doubled
                            // braces in the format string produce literal ones. Example: a path
                            // Customers.Name becomes {Customers.Name}. The path comes from the
                            // selected tree node, not from the column object.
                            if (dataColumn != null)
                                textComp.Text = string.Format("{{{0}}}", StiDataBuilder.GetColumnPathFromNode(this.dictionaryControl.tvData.SelectedNode));
                            else
                                textComp.Text = string.Format("{{{0}}}", StiDataBuilder.GetParameterPathFromNode(this.dictionaryControl.tvData.SelectedNode));

                            dataBand.Components.Add(textComp);

                            #region Создать заголовки колонок
                            // Each header band of the chosen data band gets a caption. pos is
                            // reused unchanged, so the caption has the same left edge and width as
                            // the new field. The header's own maxRigth scan only refreshes
                            // styleHash, which carries over from one band to the next.
                            StiComponentsCollection headerComps = dataBand.GetHeaders();
                            foreach (StiHeaderBand headerBand in headerComps)
                            {
                                #region StyleHash
                                maxRigth = 0;
                                foreach (StiComponent comp in headerBand.Components)
                                {
                                    if (maxRigth < comp.Right)
                                    {
                                        maxRigth = comp.Right;
                                        if (!(comp is IStiIgnoryStyle)) styleHash.GetStyleFromComponent(comp);
                                    }
                                }
                                #endregion

                                textComp = new StiText(pos);
                                // The height follows the header band, replacing the data band
                                // height held in pos.
                                textComp.Height = headerBand.Height;
                                textComp.HorAlignment = StiTextHorAlignment.Center;

                                #region Стилевые свойства

                                if (!(textComp is IStiIgnoryStyle)) styleHash.SetStyleToComponent(textComp);
                                #endregion

                                // Captions use the column Alias, or the parameter Name with one
                                // leading '@' removed. Example: @CustomerId gives CustomerId.
                                if (dataColumn != null)
                                    textComp.Text = ((StiDataColumn)this.dictionaryControl.tvData.SelectedNode.Tag).Alias;
                                else
                                {
                                    string val = ((StiDataParameter)this.dictionaryControl.tvData.SelectedNode.Tag).Name;
                                    if (val.StartsWith("@"))val = val.Substring(1);
                                    textComp.Text = val;
                                }
                                headerBand.Components.Add(textComp);
                            }
                            #endregion
                        }
                        // In this mode, Refresh runs for any column or parameter double click,
                        // whether or not a field was placed.
                        this.Designer.Refresh();
                    }

                    #endregion
                }
                else
                {
                    // The node under the cursor is selected first, so editing targets the node
                    // that was double-clicked. When this changes the selection, AfterSelect runs
                    // DictionaryCheck, which updates btEdit.Enabled before it is tested.
                    this.dictionaryControl.tvData.SelectedNode = this.dictionaryControl.tvData.GetNodeAt(this.dictionaryControl.tvData.PointToClient(Cursor.Position));
                    if (this.btEdit.Enabled)this.ciEdit_Click(sender, EventArgs.Empty);
                }
            }
        }

		/// <summary>
		/// Paints the toolbar background with a 90-degree control brush, then draws a dark line
		/// along the bottom and right edges. A panel with zero width or height returns before any
		/// brush or pen is created.
		/// </summary>
		private void ToolBarPaint(object sender, PaintEventArgs p)
		{
			Graphics g = p.Graphics;
			Panel panelTemp = sender as Panel;
			Rectangle rect = new Rectangle(0, 0, panelTemp.Width, panelTemp.Height);
			if (rect.Width == 0 || rect.Height == 0) return;
                    
			using (Brush b = StiBrushes.GetControlBrush(rect, 90))
				g.FillRectangle(b, rect);

			using (Pen pen = new Pen(StiColorUtils.Light(SystemColors.Control, 30)))
			using (Pen darkPen = new Pen(StiColorUtils.Dark(SystemColors.Control, 30)))
			{
				g.DrawLine(darkPen, rect.X, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
				g.DrawLine(darkPen, rect.Right - 1, rect.Bottom - 1, rect.Right - 1, rect.Y);
			}
		}

		/// <summary>
		/// A new ContextMenu is built on each click so that the current Show*MenuItem flags apply.
		/// It opens just below the button's bottom-left corner.
		/// </summary>
		private void btActions_Click(object sender, System.EventArgs e)
		{
			GetActionsMenu().Show(this.btActions, new Point(0, this.btActions.Height));
		}

		/// <summary>
		/// The New drop-down follows the same pattern. Its items' Visible states come from the last
		/// DictionaryCheck.
		/// </summary>
		private void btNew_Click(object sender, System.EventArgs e)
		{
			GetNewMenu().Show(this.btNew, new Point(0, this.btNew.Height));
		}

        /// <summary>
        /// The Delete key deletes the selected item only when btDelete is enabled.
        /// SetDictionaryDelete ties btDelete.Enabled to the Delete item's visibility, and
        /// DictionaryCheck narrows it with Restrictions.IsAllowDelete.
        /// </summary>
        private void tvKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && this.btDelete.Enabled)
            {
                ciDelete_Click(sender, e);
            }
        }

        /// <summary>
        /// Обработка события открытия контекстного меню.
        /// </summary>
        private void tvData_Popup(object sender, EventArgs e)
        {
            // The tree's own ContextMenu is emptied and refilled each time it opens, unless
            // ShowContextMenu is false.
            ContextMenu menu = sender as ContextMenu;

            if (this.ShowContextMenu)
                ProcessContextMenu(menu);            
        }
        #endregion

        #region Methods.DragDrop
        /// <summary>
        /// DragOver moves the tree selection along with the cursor, because tvData_DragDrop takes
        /// its drop target from SelectedNode. A dragged variable may target any variable node, or
        /// the root node whose text equals the localized Variables caption. Other dragged items may
        /// target only a sibling, and only data sources, columns and PriviVel nodes move the
        /// selection.
        /// </summary>
        private void tvData_DragOver(object sender, DragEventArgs e)
        {
            TreeNode draggedNode = this.dictionaryControl.DraggedNode;
            TreeNode targetNode = this.dictionaryControl.tvData.GetNodeAt(this.dictionaryControl.tvData.PointToClient(Cursor.Position));

            if (draggedNode != null && draggedNode.Tag is StiVariable)
            {
                // The root Variables node is recognised by its localized text plus its membership
                // in the top-level collection. A nested node with the same text does not qualify.
                if (targetNode != null && (targetNode.Tag is StiVariable || 
                    ((targetNode.Text == StiLocalization.Get("PropertyMain", "Variables")) && this.dictionaryControl.tvData.Nodes.Contains(targetNode))))
                {
                    this.dictionaryControl.tvData.SelectedNode = targetNode;
                }
            }
            else if (draggedNode != null && targetNode != null && draggedNode.Parent == targetNode.Parent)
            {
                if (draggedNode.Tag is StiDataSource || draggedNode.Tag is StiDataColumn || draggedNode.Tag is PriviVel)
                {
                    this.dictionaryControl.tvData.SelectedNode = targetNode;
                }
            }
        }

        /// <summary>
        /// Items whose IStiInherited.Inherited is true refuse the drop; everything else is offered
        /// as Copy.
        /// </summary>
        private void tvData_DragEnter(object sender, DragEventArgs e)
        {
            TreeNode draggedNode = this.dictionaryControl.DraggedNode;

            if (draggedNode != null && draggedNode.Tag is IStiInherited &&
                ((IStiInherited)draggedNode.Tag).Inherited)
            {
                e.Effect = DragDropEffects.None;
            }
            else e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// The target is whatever DragOver last selected. If DragOver never moved the selection,
        /// the target may be the dragged node itself: MoveNode leaves it in place for
        /// non-variables, and a variable dropped on itself keeps its position.
        /// </summary>
        private void tvData_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode draggedNode = this.dictionaryControl.DraggedNode;
            TreeNode targetNode = this.dictionaryControl.tvData.SelectedNode;
            MoveNode(draggedNode, targetNode);
        }

        /// <summary>
        /// Reorders an item in the model, then either rebuilds the tree or adjusts it in place.
        /// Variables and other items take separate paths.
        /// </summary>
        private void MoveNode(TreeNode fromNode, TreeNode toNode)
        {
            if (fromNode.Tag is StiVariable)
            {
                StiVariable targetVar = toNode.Tag as StiVariable;
                StiVariable var = fromNode.Tag as StiVariable;

                // When a variable is dropped on a node that is not a variable, such as the
                // Variables root, its category is cleared and its list position stays the same.
                if (targetVar == null)
                {
                    var.Category = string.Empty;                    
                }
                else
                {                    
                    // The target's index is read before removal, so a variable dragged downward
                    // ends up after its target and one dragged upward ends up before it. Example:
                    // with variables a, b, c, dropping a on c gives b, c, a, and dropping c on a
                    // gives c, a, b. The moved variable then takes the target's category.
                    int index = this.Report.Dictionary.Variables.IndexOf(targetVar);
                    this.Report.Dictionary.Variables.Remove(var);                    
                    this.Report.Dictionary.Variables.Insert(index, var);                    
                    var.Category = targetVar.Category;
                }
                // Variables are rebuilt from the model rather than moved in the tree, and the
                // moved variable is then reselected by tag.
                BuildDictionary();
                this.dictionaryControl.SelectNodeByTag(var);

                return;
            }

            // Other items move only between distinct siblings, and a column may be dropped only
            // onto another column.
            if (fromNode.Parent == toNode.Parent && fromNode != toNode &&
                (!(fromNode.Tag is StiDataColumn) || toNode.Tag is StiDataColumn))
            {
                // BeginUpdate and EndUpdate bracket the tree change so that the tree repaints
                // once.
                this.dictionaryControl.tvData.BeginUpdate();

                // The index rule matches the one for variables: with siblings A, B, C, dropping A
                // on C gives B, C, A, and dropping C on A gives C, A, B. btUp and btDown rely on
                // this to swap neighbours.
                int targetIndex = toNode.Parent.Nodes.IndexOf(toNode);
                int fromIndex = fromNode.Parent.Nodes.IndexOf(fromNode);

                toNode.Parent.Nodes.Remove(fromNode);
                toNode.Parent.Nodes.Insert(targetIndex, fromNode);

                // The model collection is reordered with the same remove-and-insert step. It uses
                // the target's index in DataSources rather than its tree index.
                if (fromNode.Tag is StiDataSource)
                {
                    int index = this.Report.Dictionary.DataSources.IndexOf(toNode.Tag as StiDataSource);

                    Report.Dictionary.DataSources.Remove(fromNode.Tag as StiDataSource);
                    Report.Dictionary.DataSources.Insert(index, fromNode.Tag as StiDataSource);
                }
                else if (fromNode.Tag is StiDataColumn)
                {
                    // For columns, the owning data source's Columns collection is reordered the
                    // same way. The tree is not rebuilt here.
                    StiDataSource dataSource = ((StiDataColumn)fromNode.Tag).DataSource;                    
                    int index = dataSource.Columns.IndexOf(toNode.Tag as StiDataColumn);

                    dataSource.Columns.Remove(fromNode.Tag as StiDataColumn);
                    dataSource.Columns.Insert(index, fromNode.Tag as StiDataColumn);
                }

                // Reselecting the moved node keeps Up and Down usable for repeated moves. A change
                // of selection runs DictionaryCheck through AfterSelect.
                this.dictionaryControl.tvData.SelectedNode = fromNode;

                this.dictionaryControl.tvData.EndUpdate();
            }


        }      
        #endregion

        #region Buttons.EventHandlers

        /// <summary>
        /// Swaps the selected node with its previous sibling through MoveNode. DictionaryCheck
        /// enables the button only when the node's index is above the first allowed position, so
        /// the target index stays at zero or above.
        /// </summary>
        private void btUp_Click(object sender, System.EventArgs e)
        {
            TreeNode node = this.dictionaryControl.tvData.SelectedNode;

            #region Проверка дочерних узлов
            if (node == null || node.Tag == null)
                return;
                        
            // Example: a node at index 2 targets index 1. MoveNode removes it and reinserts it at
            // 1, so the two nodes swap.
            int targetIndex = node.Parent.Nodes.IndexOf(node) - 1;
            MoveNode(node, node.Parent.Nodes[targetIndex]);	
            #endregion
        }

        private void btDown_Click(object sender, System.EventArgs e)
        {
            TreeNode node = this.dictionaryControl.tvData.SelectedNode;

            #region Проверка дочерних узлов
            if (node == null || node.Tag == null)
                return;
            
            // Example: a node at index 1 targets index 2. After removal the list shrinks, and
            // reinserting at 2 places the node after its old neighbour, which is a swap.
            // DictionaryCheck enables Down only when the node is not last.
            int targetIndex = node.Parent.Nodes.IndexOf(node) + 1;
            MoveNode(node, node.Parent.Nodes[targetIndex]);	
            #endregion
        }

        /// <summary>
        /// In the sort dialog, a Cancel result returns before any undo point is saved. Otherwise
        /// the direction comes from rbDesc, the dictionary is sorted, and the auto-sort choice is
        /// stored on the designer before the rebuild, which itself calls Designer.SortItems.
        /// </summary>
        private void btSortItems_Click(object sender, System.EventArgs e)
        {
            using (StiSortForm form = new StiSortForm())
            {
                form.cbAutoSort.Checked = this.Designer.AutoSortDictionaryItems;
                if (form.ShowDialog() == DialogResult.Cancel) return;

                this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Sort"));
        
                StiSortOrder dir = StiSortOrder.Asc;
                if (form.rbDesc.Checked)dir = StiSortOrder.Desc;

                Report.Dictionary.SortItems(dir);            
            
                this.Designer.AutoSortDictionaryItems = form.cbAutoSort.Checked;
                BuildDictionary();
            }
        }
        #endregion
        
        #region Menu.EventHandlers
        /// <summary>
        /// Creates a connection from a registered PriviVel service. With more than one registered,
        /// the user picks one in PriviVelSelectForm; with one, it is used directly. The chosen
        /// service is cloned, named with the localized Connection caption, added to Databases and
        /// then opened with Edit(true). OK connects and rebuilds; any other result removes the
        /// clone and pops the undo point that was saved before the add.
        /// </summary>
        private void ciConnectionNew_Click(object sender, System.EventArgs e)
        {
            PriviVel component = null;

            StiServiceContainer serviceContainer = StiConfig.Services.GetServices(typeof(PriviVel));
            if (serviceContainer.Count > 1)
            {
                using (PriviVelSelectForm form = new PriviVelSelectForm(this.Designer))
                {
                    if (this.Designer != null)this.Designer.AddOwnedForm(form);
                    form.ShowDialog();
                    if (form.DialogResult == DialogResult.OK) component = form.SelectedDatabase;
                }
            }
            else component = serviceContainer[0] as PriviVel;

            if (component != null)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew"));

                StiDictionary dictionary = this.Designer.Report.Dictionary;

                PriviVel database = component.Clone() as PriviVel;
                database.Name = StiLocalization.Get("Database", "Connection");
                database.Alias = StiLocalization.Get("Database", "Connection");
                dictionary.Databases.Add(database);

                // The clone is already in Databases while its editor is open, so a cancelled edit
                // must take it out again. Popping the undo entry keeps the cancelled creation out
                // of the undo history.
                if (database.Edit(true) == DialogResult.OK)
                {
                    // Connect(false) runs after a new connection is accepted, as in the other
                    // handlers that change connections.
                    dictionary.Connect(false);
                    this.BuildDictionary();
                    this.dictionaryControl.SelectNodeByTag(database);
                }
                else
                {
                    dictionary.Databases.Remove(database);
                    if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo) this.Designer.UndoRedo.UndoStackPop();
                }
            }
        }

        /// <summary>
        /// The undo point is saved before anything is asked. Every path that does not end with a
        /// new selected data source therefore falls through to the pop at the end: a cancelled
        /// service choice, New returning false, or a null source from Create.
        /// </summary>
        private void ciDataSourceNew_Click(object sender, System.EventArgs e)
        {
            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew"));
            
            StiDataAdapterService component = null;
            
            StiServiceContainer serviceContainer = StiConfig.Services.GetServices(typeof(StiDataAdapterService));
            if (serviceContainer.Count > 1)
            {
                using (StiDataAdapterServiceSelectForm form = new StiDataAdapterServiceSelectForm(this.Designer))
                {
                    if (this.Designer != null)this.Designer.AddOwnedForm(form);
                    form.ShowDialog();
                    if (form.DialogResult == DialogResult.OK) component = form.SelectedService;
                }
            }
            else component = serviceContainer[0] as StiDataAdapterService;


            if (component != null)
            {
                StiDictionary dictionary = this.Designer.Report.Dictionary;
                // Create receives the report dictionary. When New then returns false, the created
                // source is removed from DataSources.
                StiDataSource datasource = component.Create(dictionary);
                if (component.New(dictionary, datasource))
                {
                    if (datasource != null)
                    {
                        // A new source is connected on its own with Connect(false) before the tree
                        // is rebuilt and the source is selected.
                        datasource.Connect(false);
                        this.BuildDictionary();
                        this.dictionaryControl.SelectNodeByTag(datasource);

                        return;
                    }
                }
                else dictionary.DataSources.Remove(datasource);
            }

            if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo) this.Designer.UndoRedo.UndoStackPop();
        }
        
        /// <summary>
        /// Adds a plain column to the selected data source, or to the source of the selected
        /// column. It expects a selected node; DictionaryCheck shows the item only for data source
        /// and column tags. The undo point is saved only after OK, so a cancelled dialog leaves no
        /// undo entry.
        /// </summary>
        private void ciColumnNew_Click(object sender, System.EventArgs e)
        {
            object tag = this.dictionaryControl.tvData.SelectedNode.Tag;

            StiDataSource source = tag as StiDataSource;
            if (source == null)
            {
                if (tag is StiDataColumn) source = ((StiDataColumn)tag).DataSource;
            }

            using (StiDataColumnEditForm form = new StiDataColumnEditForm())
            {
                if (this.Designer != null)this.Designer.AddOwnedForm(form);
                // The name in source, the name and the alias all start as the localized Column
                // caption.
                form.textBoxNameInSource.Text = form.tbName.Text = form.tbAlias.Text = StiLocalization.Get("PropertyMain", "Column");
                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));
                form.cbType.Items.AddRange(StiTypeWrapper.GetTypeWrappers());
                // Preselects the string type wrapper. If no wrapper matches, the type combo stays
                // unselected.
                foreach (StiTypeWrapper typeWrapper in form.cbType.Items)
                {
                    if (typeWrapper.Type == typeof(string)) 
                    {
                        form.cbType.SelectedItem = typeWrapper;
                        break;
                    }
                }
                form.ShowDialog();
                if (form.DialogResult == DialogResult.OK)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));

                    // The constructor takes, in order, the name in source, the name, the alias and
                    // the type.
                    StiDataColumn col = new StiDataColumn(form.textBoxNameInSource.Text, form.tbName.Text, form.tbAlias.Text, ((StiTypeWrapper)form.cbType.SelectedItem).Type);
                    // The target is re-read from the selected node's tag, so the column goes
                    // either to the source itself or to the selected column's source.
                    if (tag is StiDataSource)
                        ((StiDataSource)this.dictionaryControl.tvData.SelectedNode.Tag).Columns.Add(col);
                    else
                        ((StiDataColumn)this.dictionaryControl.tvData.SelectedNode.Tag).DataSource.Columns.Add(col);

                    this.BuildDictionary();
                    this.dictionaryControl.SelectNodeByTag(col);
                }
            }
        }

        /// <summary>
        /// The calculated-column counterpart of ciColumnNew_Click. There is no name in source, the
        /// expression comes from tbValue, and the undo entry reuses the ColumnNew caption.
        /// </summary>
        private void ciCalcColumnNew_Click(object sender, System.EventArgs e)
        {
            object tag = this.dictionaryControl.tvData.SelectedNode.Tag;

            StiDataSource source = tag as StiDataSource;
            if (source == null)
            {
                if (tag is StiDataColumn) source = ((StiDataColumn)tag).DataSource;
            }

            using (StiCalcDataColumnEditForm form = new StiCalcDataColumnEditForm(this.Designer.Report))
            {
                if (this.Designer != null)this.Designer.AddOwnedForm(form);
                form.tbName.Text = form.tbAlias.Text = StiLocalization.Get("PropertyMain", "Column");
                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew"));

                form.cbType.Items.AddRange(StiTypeWrapper.GetTypeWrappers());
                foreach (StiTypeWrapper typeWrapper in form.cbType.Items)
                {
                    if (typeWrapper.Type == typeof(string))
                    {
                        form.cbType.SelectedItem = typeWrapper;
                        break;
                    }
                }

                form.ShowDialog();
                if (form.DialogResult == DialogResult.OK)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));

                    // A StiCalcDataColumn is stored through a StiDataColumn variable, so a
                    // calculated column is a kind of data column. For that reason ciEdit_Click
                    // tests StiCalcDataColumn before StiDataColumn.
                    StiDataColumn col = new StiCalcDataColumn(form.tbName.Text, form.tbAlias.Text, 
                                    ((StiTypeWrapper)form.cbType.SelectedItem).Type, form.tbValue.Text);
                    if (tag is StiDataSource)
                        ((StiDataSource)this.dictionaryControl.tvData.SelectedNode.Tag).Columns.Add(col);
                    else
                        ((StiDataColumn)this.dictionaryControl.tvData.SelectedNode.Tag).DataSource.Columns.Add(col);

                    this.BuildDictionary();
                    this.dictionaryControl.SelectNodeByTag(col);
                }
            }
        }

        /// <summary>
        /// Adds a parameter to the SQL source that GetSqlSource finds for the selection; any other
        /// selection does nothing. AddParameter runs before the dialog opens, and the parameter's
        /// name, expression and type are written only on OK.
        /// </summary>
        private void ciDataParameterNew_Click(object sender, EventArgs e)
        {
            object tag = this.dictionaryControl.tvData.SelectedNode.Tag;

            StiDataSource source = tag as StiDataSource;
            if (source == null)
            {
                if (tag is StiDataColumn) source = ((StiDataColumn)tag).DataSource;
            }

            StiSqlSource sqlSource = GetSqlSource(this.dictionaryControl.tvData.SelectedNode);

            if (sqlSource != null)
            {
                StiDataParameter par = sqlSource.AddParameter();

                using (StiDataParameterEditForm form = new StiDataParameterEditForm(this.Designer.Report))
                {
                    if (this.Designer != null)this.Designer.AddOwnedForm(form);
                    form.tbName.Text = StiLocalization.Get("PropertyMain", "Parameter");
                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew"));

                    // The type list holds the values of the enum returned by
                    // GetParameterTypesEnum, boxed into objects for the combo box.
                    Type parType = ((StiSqlSource)par.DataSource).GetParameterTypesEnum();
                    Array array = Enum.GetValues(parType);
                    object[] objectArray = new object[array.Length];
                    array.CopyTo(objectArray, 0);
                    form.cbType.Items.AddRange(objectArray);
                    // Sorted orders the items by their text, so the search below must run after
                    // it, and its index counts sorted positions.
                    form.cbType.Sorted = true;
                    

                    int index = 0;                    
                    foreach (object o in form.cbType.Items)
                    {
                        // The (int) unboxing works only when the enum's underlying type is int.
                        // The loop selects the first item equal to the parameter's current Type.
                        if ((int)o == par.Type)
                        {
                            form.cbType.SelectedIndex = index;
                            break;
                        }
                        index++;
                    }
                    

                    form.ShowDialog();
                    if (form.DialogResult == DialogResult.OK)
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew"));

                        par.Name = form.tbName.Text;
                        par.Expression = form.tbValue.Text;
                        // The selected enum value is stored back as its int value.
                        par.Type = (int)form.cbType.SelectedItem;
                        
                        this.BuildDictionary();
                        this.dictionaryControl.SelectNodeByTag(par);
                    }
                }
            }

       }

        /// <summary>
        /// Builds a new relation with StiDataRelationEditForm. LockColumnUpdate is raised while
        /// both combo boxes receive every data source, and lowered afterwards. The name in source,
        /// the name and the alias start from localized captions. The undo point is saved only on
        /// OK.
        /// </summary>
        private void ciRelationNew_Click(object sender, System.EventArgs e)
        {
            using (StiDataRelationEditForm form = new StiDataRelationEditForm())
            {
                form.LockColumnUpdate = true;
                foreach (StiDataSource source in this.Designer.Report.Dictionary.DataSources)
                {
                    form.cbParentDataSource.Items.Add(source);
                    form.cbChildDataSource.Items.Add(source);
                }
                form.LockColumnUpdate = false;

                form.textboxNameInSource.Text = StiLocalization.Get("PropertyMain", "Relation");
                form.tbName.Text = StiLocalization.Get("PropertyMain", "Name");
                form.tbAlias.Text = StiLocalization.Get("PropertyMain", "Name");
                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "RelationNew"));

                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "RelationNew"));

                    // The arguments are the name in source, the name, the alias, the parent
                    // source, the child source, and then the checked parent and child column names
                    // from the form's selected lists.
                    StiDataRelation dataRel = new StiDataRelation(form.textboxNameInSource.Text, form.tbName.Text, form.tbAlias.Text, 
                        (StiDataSource)form.cbParentDataSource.SelectedItem, (StiDataSource)form.cbChildDataSource.SelectedItem, 
                        form.GetChecked(form.lbParentSelected), form.GetChecked(form.lbChildSelected));
                    this.Designer.Report.Dictionary.Relations.Add(dataRel);
                        
                    this.BuildDictionary();
                    // The child source node is selected first. Its direct children are then
                    // searched for a node tagged with the new relation; if none is found, the
                    // child source stays selected.
                    this.dictionaryControl.SelectNodeByTag(dataRel.ChildSource);
                    if (this.dictionaryControl.tvData.SelectedNode != null)
                    {
                        foreach (TreeNode node in this.dictionaryControl.tvData.SelectedNode.Nodes)
                        {
                            if (node.Tag == dataRel)
                            {
                                this.dictionaryControl.tvData.SelectedNode = node;
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Creates one data source, with its columns, per checked child node in
        /// StiDataSourcesNewForm, then connects the dictionary once at the end. The undo point is
        /// saved only on OK.
        /// </summary>
        private void ciDataSourcesNew_Click(object sender, System.EventArgs e)
        {
            StiDataSourcesNewForm form = new StiDataSourcesNewForm(this.Designer.Report.Dictionary);
            if (form.ShowDialog() == DialogResult.OK)
            {                
                this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataSourcesNew"));

                //при создании сразу создаем и поля
                foreach (TreeNode rootNode in form.dataControl.tvData.Nodes)
                {
                    // Root nodes are tagged with the adapter service that turns their checked
                    // children, which are tagged with StiData, into data sources. Create receives
                    // the report dictionary, and no explicit add to DataSources follows.
                    StiDataAdapterService service = rootNode.Tag as StiDataAdapterService;
                    foreach (TreeNode node in rootNode.Nodes)
                    {
                        if (node.Checked)
                        {
                            StiDataSource datsource = service.Create(this.Designer.Report.Dictionary);
                            service.SetDataSourceNames(node.Tag as StiData, datsource);
                            datsource.Columns.AddRange(service.GetColumnsFromData(node.Tag as StiData, datsource));
                        }                        
                    }
                }
                // A single Connect(false) after the loop covers every new source.
                this.Report.Dictionary.Connect(false);

                this.BuildDictionary();
            }

        }


        /// <summary>
        /// Imports the relations that GetUnusedRelationsFromDataStore finds; that call fills
        /// updateList by reference for the list form. An empty result is logged and reported
        /// without saving an undo point.
        /// </summary>
        private void ciRelationsImport_Click(object sender, System.EventArgs e)
        {
            Hashtable updateList = new Hashtable();

            StiDataRelationsCollection relations = this.Designer.Report.Dictionary.GetUnusedRelationsFromDataStore(ref updateList);
            if (relations.Count == 0)
            {
                StiLogService.Write(this.GetType(), StiLocalization.Get("Errors", "RelationsNotFound"));
                MessageBox.Show(StiLocalization.Get("Errors", "RelationsNotFound"));
                return;
            }

            using (StiDataRelationListForm form = new StiDataRelationListForm(updateList, relations))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ImportRelations"));

                    // The form's tree is two levels deep. Only checked second-level nodes, which
                    // are tagged with StiDataRelation, are added.
                    foreach (TreeNode parentNode in form.tvRelations.Nodes)
                    {
                        foreach (TreeNode node in parentNode.Nodes)
                        {
                            if (node.Checked)
                            {
                                this.Designer.Report.Dictionary.Relations.Add(node.Tag as StiDataRelation);
                            }
                        }
                    }

                    this.BuildDictionary();
                }

            }

        }


        /// <summary>
        /// Asks a Yes/No question first. Only Yes saves an undo point, synchronizes and rebuilds.
        /// </summary>
        private void ciSynchronize_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(StiLocalization.Get("Questions", "qnSynchronize"), 
                StiLocalization.Get("FormDictionaryDesigner", "title"),MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "Synchronize"));
                this.Designer.Report.Dictionary.Synchronize();

                this.BuildDictionary();
            }
        }


        /// <summary>
        /// Opens StiViewDataForm without blocking for the selected data source. For a virtual
        /// source, it first connects the dictionary and its virtual sources, and the finally block
        /// disconnects the dictionary again whether viewing succeeded or failed. Errors are logged
        /// and shown as a fixed English message.
        /// </summary>
        private void ciViewData_Click(object sender, EventArgs  e)
        {
            StiDataSource source = this.dictionaryControl.tvData.SelectedNode.Tag as StiDataSource;

            try
            {
                if (source != null)
                {
                    if (source is StiVirtualSource)
                    {
                        source.Dictionary.Connect();
                        source.Dictionary.ConnectVirtualDataSources();
                    }                    

                    StiViewDataForm form = new StiViewDataForm(source);
                    if (this.Designer != null)this.Designer.AddOwnedForm(form);
                    form.Show();
                }
            }
            catch (Exception exc)
            {
                StiLogService.Write(this.GetType(), exc);
                MessageBox.Show("Sorry, you can't see data from this Data Source at this time!");
            }
            finally
            {
                if (source is StiVirtualSource)
                {
                    source.Dictionary.Disconnect();
                }
            }
        }
  
        /// <summary>
        /// The undo point is saved before the dialog, so a cancel pops it at the end. The new
        /// category is a StiVariable built from the category text alone; elsewhere in this class, a
        /// StiVariable with an empty Name is handled as a category.
        /// </summary>
        private void ciCategoryNew_Click(object sender, System.EventArgs e)
        {
            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryNew"));
            using (StiCategoryEditForm form = new StiCategoryEditForm())
            {
                if (this.Designer != null)this.Designer.AddOwnedForm(form);
                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CategoryNew"));
                form.tbCategoryName.Text = StiLocalization.Get("PropertyMain", "Category");

                form.ShowDialog();

                if (form.DialogResult == DialogResult.OK)
                {
                    StiVariable variable = new StiVariable(form.tbCategoryName.Text);
                    this.Designer.Report.Dictionary.Variables.Add(variable);
                    this.BuildDictionary();
                    this.dictionaryControl.SelectNodeByTag(variable);

                    return;
                }
            }
            if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo) this.Designer.UndoRedo.UndoStackPop();
        }

        /// <summary>
        /// Creates a variable in the category of the selected variable node, or with an empty
        /// category otherwise. StiNameCreation.CreateName produces the name from the localized
        /// Variable caption, and the same text fills the alias. The type combo preselects String.
        /// The undo point is saved only on OK.
        /// </summary>
        private void ciVariableNew_Click(object sender, System.EventArgs e)
        {
            using (StiVariableEditForm form = new StiVariableEditForm(this.Designer.Report, null))
            {
                if (this.Designer != null)this.Designer.AddOwnedForm(form);
                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "VariableNew"));

                string category = "";
                if (this.dictionaryControl.tvData.SelectedNode != null && this.dictionaryControl.tvData.SelectedNode.Tag is StiVariable)
                {
                    if (this.dictionaryControl.tvData.SelectedNode.Tag == null)
                    {
                        category = this.dictionaryControl.tvData.SelectedNode.Text;
                    }
                    else
                    {
                        category = ((StiVariable)this.dictionaryControl.tvData.SelectedNode.Tag).Category;
                    }
                }

                form.tbVariableName.Text = form.tbVariableAlias.Text = StiNameCreation.CreateName(this.Report, StiLocalization.Get("PropertyMain", "Variable"));                

                StiTypesCollection types = StiType.GetTypes();
                form.cbType.Items.AddRange(types.Items);

                int index = 0;
                foreach (StiType type in form.cbType.Items)
                {
                    if (type.Type == typeof(String))
                    {
                        form.cbType.SelectedIndex = index;
                        break;
                    }
                    index++;
                }                
                                
                form.cbReadOnly.Checked = false;

                form.ShowDialog();

                if (form.DialogResult == DialogResult.OK)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "VariableNew"));
                    
                    // The type is looked up by the combo text in StiType.GetTypes(), so the combo
                    // must show a name that this collection knows.
                    Type typeFromString = StiType.GetTypes()[form.cbType.Text].Type;
                    string defStr = null;
                    // For plain DateTime and TimeSpan, the constructor gets an empty default
                    // string, because their value comes from the date picker below.
                    if (typeFromString == typeof(DateTime) || typeFromString == typeof(TimeSpan)) defStr = string.Empty;
                    else defStr = form.tbDefaultValue.Text;
                    StiVariable var = new StiVariable(category, form.tbVariableName.Text, form.tbVariableAlias.Text, typeFromString, defStr, form.cbReadOnly.Checked, form.checkBoxFunction.Checked);

                    bool datetime = typeFromString == typeof(DateTime);
                    bool timespan = typeFromString == typeof(TimeSpan);

                    // When the value is assigned, nullable DateTime? and TimeSpan? are treated
                    // like their plain forms.
                    if (typeFromString == typeof(DateTime?)) datetime = true;
                    if (typeFromString == typeof(TimeSpan?)) timespan = true;

                    // Where the value comes from depends on the kind: an expression for functions,
                    // the picker or null for date and time, the picture for images. Other types
                    // keep the default text passed to the constructor.
                    if (var.Function)
                    {
                        var.Value = form.buttonEditExpression.Text;
                    }
                    else if (datetime || timespan)
                    {
                        if (form.checkBoxNotAssigned.Checked)
                        {
                            var.ValueObject = null;
                        }
                        else
                        {
                            if (datetime) var.ValueObject = form.dateTimePickerDefaultValue.Value;
                            // A TimeSpan keeps only the picker's time of day; the date part is
                            // dropped.
                            if (timespan) var.ValueObject = form.dateTimePickerDefaultValue.Value.TimeOfDay;
                        }

                    }
                    else if (typeFromString == typeof(Image))
                    {
                        if (form.pictureBox.Image == null)
                        {
                            var.Type = typeof(Image);
                            var.ValueObject = null;
                        }
                        else
                        {
                            // With a picture, the variable's type becomes the image's runtime type
                            // rather than Image. Without one, the type is Image and the value is
                            // null.
                            var.Type = form.pictureBox.Image.GetType();
                            var.ValueObject = form.pictureBox.Image;
                        }
                    }

                    this.Designer.Report.Dictionary.Variables.Add(var);
                    this.BuildDictionary();
                    this.dictionaryControl.SelectNodeByTag(var);
                }
            }
        }
        
        /// <summary>
        /// Edits the selected object in the dialog for its type. The order of the tests matters:
        /// StiCalcDataColumn is tested before StiDataParameter and StiDataColumn, because a
        /// calculated column also passes the StiDataColumn test. Nothing runs unless btEdit.Visible
        /// is true, and the WinForms getter reports false when the button or any of its parents is
        /// hidden.
        /// </summary>
        private void ciEdit_Click(object sender, System.EventArgs e)
        {
            if (this.dictionaryControl.tvData.SelectedNode != null && this.btEdit.Visible)
            {
                if (this.dictionaryControl.tvData.SelectedNode.Tag is PriviVel)
                {
                    // A connection edit saves the undo point first and pops it when Edit(false)
                    // does not return OK.
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseEdit"));

                    PriviVel database = this.dictionaryControl.tvData.SelectedNode.Tag as PriviVel;
                    if (database.Edit(false) == DialogResult.OK)
                    {
                        this.Report.Dictionary.Connect(false);
                        this.BuildDictionary();
                        // The edited connection is reselected by scanning only the top-level
                        // nodes, not through SelectNodeByTag.
                        foreach (TreeNode node in this.dictionaryControl.tvData.Nodes)
                        {
                            if (node.Tag == database)
                            {
                                this.dictionaryControl.tvData.SelectedNode = node;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo) this.Designer.UndoRedo.UndoStackPop();
                    }
                }

                else if (this.dictionaryControl.tvData.SelectedNode.Tag is StiDataSource)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit"));
                    StiDataSource datasource = this.dictionaryControl.tvData.SelectedNode.Tag as StiDataSource;

                    // Finds the adapter whose GetDataSourceType equals the source's exact runtime
                    // type. While scanning, it remembers the latest
                    // StiBusinessObjectAdapterService it has seen; that service is the fallback
                    // for a StiBusinessObjectSource without an exact match.
                    StiServiceContainer serviceContainer = StiConfig.Services.GetServices(typeof(StiDataAdapterService));
                    StiDataAdapterService service = null;
                    StiBusinessObjectAdapterService busServise = null;
                    foreach (StiDataAdapterService servise in serviceContainer)
                    {
                        if (servise is StiBusinessObjectAdapterService)
                            busServise = servise as StiBusinessObjectAdapterService;

                        if (servise.GetDataSourceType() == datasource.GetType()) 
                        {
                            service = servise;
                            break;
                        }
                    }

                    //ищем адаптер
                    if (service == null && datasource is StiBusinessObjectSource)
                        service = busServise;

                    if (service != null)
                    {
                        // A true Edit result keeps the undo point and returns. A false result, or
                        // a missing adapter after its message, falls through to the pop below.
                        if (service.Edit(this.Designer.Report.Dictionary, datasource))
                        {
                            //обновлять без подтверждения
                            this.Designer.Report.Dictionary.Connect(false);
                            this.BuildDictionary();
                            return;
                        }
                    }
                    else
                    {
                        StiLogService.Write(this.GetType(), "Data Adapter not found");
                        MessageBox.Show("Data Adapter not found");
                    }

                    if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo) this.Designer.UndoRedo.UndoStackPop();
                }

                else if (this.dictionaryControl.tvData.SelectedNode.Tag is StiDataRelation)
                {
                    StiDataRelation dataRel = this.dictionaryControl.tvData.SelectedNode.Tag as StiDataRelation;
                    if (dataRel != null)
                    {
                        using (StiDataRelationEditForm form = new StiDataRelationEditForm())
                        {
                            // A relation edit fills the same form as ciRelationNew_Click, then
                            // preselects the relation's sources and lists its columns.
                            form.LockColumnUpdate = true;
                            foreach (StiDataSource source in this.Designer.Report.Dictionary.DataSources)
                            {
                                form.cbParentDataSource.Items.Add(source);
                                form.cbChildDataSource.Items.Add(source);
                            }
                            form.LockColumnUpdate = false;

                            form.textboxNameInSource.Text = dataRel.NameInSource;
                            form.tbName.Text = dataRel.Name;
                            form.tbAlias.Text = dataRel.Alias;                     
                            form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "RelationEdit"));

                            form.cbParentDataSource.SelectedItem = dataRel.ParentSource;
                            form.cbChildDataSource.SelectedItem = dataRel.ChildSource;
                            form.cbParentDataSource.Text = dataRel.ParentSource.Name;

                            // The selected lists get the relation's column names; the available
                            // lists get the source's remaining columns.
                            foreach (string parentCol in dataRel.ParentColumns)
                            {                            
                                form.lbParentSelected.Items.Add(parentCol);
                            }
                            form.lbParentAvailable.Items.Clear();
                            foreach (StiDataColumn col in dataRel.ParentSource.Columns)
                            {
                                // index reaches ParentColumns.Length only when no name matched,
                                // which marks the column as available. Example: with ParentColumns
                                // Id and Code and source columns Id, Code and Name, only Name ends
                                // with index 2 and is listed as available.
                                int index = 0;
                                foreach (string parentCol in dataRel.ParentColumns)
                                {
                                    if (parentCol == col.Name) break;
                                    index++;
                                }
                                if (index == dataRel.ParentColumns.Length)
                                    form.lbParentAvailable.Items.Add(col.Name);
                            }


                            form.cbChildDataSource.Text = dataRel.ChildSource.Name;
                            foreach (string childCol in dataRel.ChildColumns)
                            {                            
                                form.lbChildSelected.Items.Add(childCol);
                            }
                            form.lbChildAvailable.Items.Clear();
                            foreach (StiDataColumn col in dataRel.ChildSource.Columns)
                            {
                                // The same membership test for the child side.
                                int index = 0;
                                foreach (string childCol in dataRel.ChildColumns)
                                {
                                    if (childCol == col.Name) break;
                                    index++;
                                }
                                if (index == dataRel.ChildColumns.Length)
                                    form.lbChildAvailable.Items.Add(col.Name);
                            }

                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "RelationEdit"));

                                dataRel.NameInSource = form.textboxNameInSource.Text;
                                dataRel.Name = form.tbName.Text;
                                dataRel.Alias = form.tbAlias.Text;
                                // On OK, every field of the relation is overwritten in place,
                                // including both sources and the checked column lists. The undo
                                // point is saved just before.
                                dataRel.ParentSource = (StiDataSource)form.cbParentDataSource.SelectedItem;
                                dataRel.ChildSource = (StiDataSource)form.cbChildDataSource.SelectedItem;
                                dataRel.ParentColumns = form.GetChecked(form.lbParentSelected);
                                dataRel.ChildColumns = form.GetChecked(form.lbChildSelected);
                        
                                this.BuildDictionary();
                                this.dictionaryControl.SelectNodeByTag(dataRel);
                            }
                        }
                    }
                }
                
                else if (this.dictionaryControl.tvData.SelectedNode.Tag is StiCalcDataColumn)
                {
                    StiCalcDataColumn dataColumn = this.dictionaryControl.tvData.SelectedNode.Tag as StiCalcDataColumn;
                    using (StiCalcDataColumnEditForm form = new StiCalcDataColumnEditForm(this.Designer.Report))
                    {
                        if (this.Designer != null)this.Designer.AddOwnedForm(form);
                        form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnEdit"));
                        form.tbName.Text = dataColumn.Name;
                        form.tbAlias.Text = dataColumn.Alias;
                        form.tbValue.Text = dataColumn.Value;

                        // Finds the type wrapper whose type prints the same as the column type, or
                        // the object wrapper for a null type. If none matches, a wrapper for the
                        // column's own type is appended and selected, so an unlisted type survives
                        // the round trip. Example: with 20 standard wrappers, an unlisted type is
                        // added at index 20.
                        StiTypeWrapper[] typeWrappers = StiTypeWrapper.GetTypeWrappers();
                        ArrayList studioTypesList = new ArrayList(typeWrappers);

                        int index = 0;
                        int choosenIndex = -1;

                        foreach (StiTypeWrapper wrapper in typeWrappers)
                        {
                            if (dataColumn.Type != null && wrapper.Type.ToString() == dataColumn.Type.ToString() || 
                                dataColumn.Type == null && wrapper.Type == typeof(object))
                            {
                                choosenIndex = index;
                                break;
                            }
                            index++;
                        }
                        if (choosenIndex == -1)                        
                        {
                            studioTypesList.Add(new StiTypeWrapper(dataColumn.Type));
                            choosenIndex = studioTypesList.Count - 1;
                        }
                        
                        form.cbType.Items.AddRange(
                            (StiTypeWrapper[])studioTypesList.ToArray(typeof(StiTypeWrapper)));
                        form.cbType.SelectedIndex = choosenIndex;

                        form.ShowDialog();
                        if (form.DialogResult == DialogResult.OK)
                        {
                            // Undo is saved only on OK. The calculated column's name, alias,
                            // expression and type are then replaced.
                            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));

                            dataColumn.Name = form.tbName.Text;
                            dataColumn.Alias = form.tbAlias.Text;
                            dataColumn.Value = form.tbValue.Text;
                            dataColumn.Type = ((StiTypeWrapper)form.cbType.SelectedItem).Type;
                            this.BuildDictionary();

                        }
                    }
                }
                else if (this.dictionaryControl.tvData.SelectedNode.Tag is StiDataParameter)
                {
                    StiDataParameter dataParameter = this.dictionaryControl.tvData.SelectedNode.Tag as StiDataParameter;
                    using (StiDataParameterEditForm form = new StiDataParameterEditForm(this.Designer.Report))
                    {
                        if (this.Designer != null)this.Designer.AddOwnedForm(form);
                        form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataParameterEdit"));

                        form.tbName.Text = dataParameter.Name;
                        form.tbValue.Text = dataParameter.Value;

                        // The type list and index search work as in ciDataParameterNew_Click: the
                        // list is sorted first and then searched.
                        Type parType = ((StiSqlSource)dataParameter.DataSource).GetParameterTypesEnum();
                        Array array = Enum.GetValues(parType);
                        object[] objectArray = new object[array.Length];
                        array.CopyTo(objectArray, 0);
                        form.cbType.Items.AddRange(objectArray);
                        form.cbType.Sorted = true;

                        int index = 0;                        
                        foreach (object o in form.cbType.Items)
                        {
                            if ((int)o == dataParameter.Type)
                            {
                                form.cbType.SelectedIndex = index;
                                break;
                            }
                            index++;
                        }

                        form.ShowDialog();
                        if (form.DialogResult == DialogResult.OK)
                        {
                            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataParameterEdit"));

                            dataParameter.Name = form.tbName.Text;
                            dataParameter.Value = form.tbValue.Text;
                            dataParameter.Type = (int)form.cbType.SelectedItem;

                            this.BuildDictionary();
                        }
                    }
                }

                else if (this.dictionaryControl.tvData.SelectedNode.Tag is StiDataColumn)
                {
                    StiDataColumn dataColumn = this.dictionaryControl.tvData.SelectedNode.Tag as StiDataColumn;
                    using (StiDataColumnEditForm form = new StiDataColumnEditForm())
                    {
                        if (this.Designer != null)this.Designer.AddOwnedForm(form);
                        form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));
                        form.textBoxNameInSource.Text = dataColumn.NameInSource;
                        form.tbName.Text = dataColumn.Name;
                        form.tbAlias.Text = dataColumn.Alias;
                        
                        // The same type matching as for calculated columns, appending the column's
                        // own type when no standard wrapper fits.
                        StiTypeWrapper[] typeWrappers = StiTypeWrapper.GetTypeWrappers();
                        ArrayList studioTypesList = new ArrayList(typeWrappers);

                        int index = 0;
                        int choosenIndex = -1;

                        foreach (StiTypeWrapper wrapper in typeWrappers)
                        {
                            if (dataColumn.Type != null && wrapper.Type.ToString() == dataColumn.Type.ToString() || 
                                dataColumn.Type == null && wrapper.Type == typeof(object))
                            {
                                choosenIndex = index;
                                break;
                            }
                            index++;
                        }
                        if (choosenIndex == -1)                        
                        {
                            studioTypesList.Add(new StiTypeWrapper(dataColumn.Type));
                            choosenIndex = studioTypesList.Count - 1;
                        }
                        
                        form.cbType.Items.AddRange(
                            (StiTypeWrapper[])studioTypesList.ToArray(typeof(StiTypeWrapper)));
                        form.cbType.SelectedIndex = choosenIndex;

                        form.ShowDialog();
                        if (form.DialogResult == DialogResult.OK)
                        {
                            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));

                            // On OK, the name in source, the name, the alias and the type are
                            // overwritten.
                            dataColumn.NameInSource = form.textBoxNameInSource.Text;
                            dataColumn.Name = form.tbName.Text;
                            dataColumn.Alias = form.tbAlias.Text;                        
                            dataColumn.Type = ((StiTypeWrapper)form.cbType.SelectedItem).Type;
                            this.BuildDictionary();

                        }
                    }
                }

                else if (this.dictionaryControl.tvData.SelectedNode.Tag is StiVariable)
                {
                    StiVariable dataColumn = this.dictionaryControl.tvData.SelectedNode.Tag as StiVariable;
                    // A variable with a non-empty Name is edited in StiVariableEditForm. An empty
                    // Name marks a category node, which the else branch handles.
                    if (dataColumn.Name.Length > 0)
                    {
                        StiVariable var = (StiVariable)this.dictionaryControl.tvData.SelectedNode.Tag;
                        if (var.Name.Length > 0)
                        {
                            using (StiVariableEditForm form = new StiVariableEditForm(this.Designer.Report, var))
                            {
                                if (this.Designer != null)this.Designer.AddOwnedForm(form);
                                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "VariableEdit"));

                                Type type = var.Type;
                                // Types that StiTypeFinder.FindType matches against Image are
                                // shown as Image in the combo.
                                if (StiTypeFinder.FindType(type, typeof(Image))) type = typeof(Image);

                                form.tbVariableName.Text = var.Name;
                                form.tbVariableAlias.Text = var.Alias;          
                                form.cbType.Items.AddRange(StiType.GetTypes().Items);
                                // The combo is set by the type's display name, the same text later
                                // used to look the type up again.
                                form.cbType.Text = StiType.GetTypes()[type].Name;
                                
                                form.cbReadOnly.Checked = var.ReadOnly;
                                form.checkBoxFunction.Checked = var.Function;

                                if (var.Function)
                                {
                                    form.buttonEditExpression.Text = var.Value;
                                }
                                else
                                {
                                    bool datetime = type == typeof(DateTime);
                                    bool timespan = type == typeof(TimeSpan);

                                    if (type == typeof(DateTime?)) datetime = true;
                                    if (type == typeof(TimeSpan?)) timespan = true;

                                    if (datetime || timespan)
                                    {
                                        // A date or time variable whose value is neither a
                                        // DateTime nor a TimeSpan opens with the picker at the
                                        // current moment and 'not assigned' checked.
                                        object varValue = var.ValueObject;
                                        if (varValue is DateTime || varValue is TimeSpan ||
                                            varValue is DateTime?|| varValue is TimeSpan?)
                                        {
                                            if (timespan)
                                            {
                                                // The picker holds a DateTime, so a TimeSpan is
                                                // shown as today's date at the stored hours, minutes
                                                // and seconds; milliseconds are not carried over.
                                                DateTime date = DateTime.Now;
                                                TimeSpan time = (TimeSpan)varValue;
                                                date = new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
                                                form.dateTimePickerDefaultValue.Value = date;
                                            }
                                            if (datetime) form.dateTimePickerDefaultValue.Value = (DateTime)varValue;
                                        }
                                        else
                                        {
                                            form.dateTimePickerDefaultValue.Value = DateTime.Now;
                                            form.checkBoxNotAssigned.Checked = true;
                                        }
                                    }
                                    else if (StiTypeFinder.FindType(var.Type, typeof(Image)))
                                    {
                                        // An image variable loads its picture and forces the combo
                                        // text to Image.
                                        form.pictureBox.Image = var.ValueObject as Image;
                                        form.cbType.Text = StiType.GetTypes()[typeof(Image)].Name;
                                    }
                                    else form.tbDefaultValue.Text = var.Value;
                                }
                                form.ShowDialog();

                                if (form.DialogResult == DialogResult.OK)
                                {
                                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "VariableEdit"));
                                    
                                    // After OK, the type is looked up again from the combo text,
                                    // and the value is assigned by the same rules as in
                                    // ciVariableNew_Click.
                                    type = StiType.GetTypes()[form.cbType.Text].Type;
                                    var.Name = form.tbVariableName.Text;
                                    var.Alias = form.tbVariableAlias.Text;
                                    var.Type = type;
                                    var.ReadOnly = form.cbReadOnly.Checked;
                                    var.Function = form.checkBoxFunction.Checked;

                                    if (var.Function)
                                    {
                                        var.Value = form.buttonEditExpression.Text;
                                    }
                                    else
                                    {
                                        bool datetime = type == typeof(DateTime);
                                        bool timespan = type == typeof(TimeSpan);

                                        if (type == typeof(DateTime?)) datetime = true;
                                        if (type == typeof(TimeSpan?)) timespan = true;

                                        if (datetime || timespan)
                                        {
                                            if (form.checkBoxNotAssigned.Checked)
                                            {
                                                var.ValueObject = null;
                                            }
                                            else
                                            {
                                                if (datetime) var.ValueObject = form.dateTimePickerDefaultValue.Value;
                                                if (timespan) var.ValueObject = form.dateTimePickerDefaultValue.Value.TimeOfDay;
                                            }
                                        }
                                        else if (type == typeof(Image))
                                        {
                                            // For images, the variable's type is again set to the
                                            // picture's runtime type, or to Image with a null
                                            // value.
                                            if (form.pictureBox.Image == null)
                                            {
                                                var.Type = typeof(Image);
                                                var.ValueObject = null;
                                            }
                                            else
                                            {
                                                var.Type = form.pictureBox.Image.GetType();
                                                var.ValueObject = form.pictureBox.Image;
                                            }
                                        } 
                                        else var.Value = form.tbDefaultValue.Text;
                                    }
                                    this.BuildDictionary();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Renames a category. The undo caption drops the '&' characters from the
                        // localized text. RenameCategory receives the old node text and the new
                        // name, and then the node text is updated and the tree rebuilt. A cancel
                        // pops the undo point.
                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit").Replace("&", ""));
                        using (StiCategoryEditForm form = new StiCategoryEditForm())
                        {
                            if (this.Designer != null)this.Designer.AddOwnedForm(form);
                            form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit"));
                            form.tbCategoryName.Text = this.dictionaryControl.tvData.SelectedNode.Text;
                            // The old name is read before the dialog can change anything.
                            string oldCategory = this.dictionaryControl.tvData.SelectedNode.Text;

                            form.ShowDialog();
                            if (form.DialogResult == DialogResult.OK)
                            {
                                this.Designer.Report.Dictionary.Variables.RenameCategory(oldCategory, form.tbCategoryName.Text);
                                this.dictionaryControl.tvData.SelectedNode.Text = form.tbCategoryName.Text;

                                this.BuildDictionary();

                                return;
                            }
                        }
                        if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo) this.Designer.UndoRedo.UndoStackPop();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the selected object in the properties panel: the tag becomes
        /// Designer.SelectedObject, and the main menu switches to the properties panel service. It
        /// expects a selected node; DictionaryCheck enables the item only for tagged, non-inherited
        /// nodes.
        /// </summary>
        private void ciProperties_Click(object sender, System.EventArgs e)
        {            
            this.Designer.SelectedObject = this.dictionaryControl.tvData.SelectedNode.Tag;
            
            StiMainMenuService mainMenu = StiMainMenuService.GetService(this.Designer);
	        StiPropertiesPanelService propPanel = StiPropertiesPanelService.GetService(this.Designer);

            mainMenu.PanelSelect(propPanel);
        }
        
        /// <summary>
        /// Searches depth-first for a node carrying the given tag. A node whose ImageIndex is 11
        /// never matches, though its children are still searched. The first match in tree order
        /// wins; null is returned when there is none.
        /// </summary>
        private TreeNode GetNodeByTag(TreeNodeCollection nodes, object tag) 
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == tag && node.ImageIndex != 11)
                    return node;

                TreeNode findNode = GetNodeByTag(node.Nodes, tag);
                if (findNode != null)
                    return findNode;
            }
            return null;
        }

        /// <summary>
        /// Asks Yes/No. Yes saves an undo point and deletes based on the selected node; No changes
        /// nothing.
        /// </summary>
        private void ciDelete_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(StiLocalization.Get("Questions", "qnRemove"), 
                StiLocalization.Get("FormDictionaryDesigner", "title"),MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditDelete"));
                DeleteFromDictionary(this.dictionaryControl.tvData.Nodes);
            }
        }

        /// <summary>
        /// Expand and collapse act on the whole tree, not only on the selected branch.
        /// </summary>
        private void ciExpandAll_Click(object sender, System.EventArgs e)
        {
            this.dictionaryControl.tvData.ExpandAll();
        }
        
        private void ciCollapseAll_Click(object sender, System.EventArgs e)
        {
            this.dictionaryControl.tvData.CollapseAll();
        }

        /// <summary>
        /// After confirmation, the whole dictionary is cleared; the undo point is saved first.
        /// </summary>
        private void ciDictNew_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(StiLocalization.Get("Questions", "qnDictionaryNew"), 
                StiLocalization.Get("FormDictionaryDesigner", "title"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileNew"));
                this.Designer.Report.Dictionary.Clear();
                this.BuildDictionary();
            }
        }

        /// <summary>
        /// Loads a dictionary file through Dictionary.Load. FilterIndex is 1-based, so FilterIndex
        /// - 1 picks the load service at the same position as the chosen filter.
        /// GetDictionaryFilters and GetDictionarySLServices must list services in the same order
        /// for a given action. Example: the second filter selects service index 1.
        /// </summary>
        private void ciDictOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Load);
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileOpen"));
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // An empty file name skips both the load and the undo point.
                    if (openFileDialog.FileName != string.Empty)
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileOpen"));
                        this.Designer.Report.Dictionary.Load((StiDictionarySLService)
                            StiSLService.GetDictionarySLServices(StiSLActions.Load)[openFileDialog.FilterIndex - 1], openFileDialog.FileName);
                        this.BuildDictionary();
                    }
                }
            }

        }

        /// <summary>
        /// Saving does not change the report, so no undo point is saved and the tree is not
        /// rebuilt. The default file name is the localized dictionary title, with the extension
        /// dct.
        /// </summary>
        private void ciDictSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Save);
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileSaveAs"));
                saveFileDialog.FileName = StiLocalization.Get("FormDictionaryDesigner", "title");
                saveFileDialog.DefaultExt = "dct";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (saveFileDialog.FileName != string.Empty)
                    {
                        this.Designer.Report.Dictionary.Save((StiDictionarySLService)
                            StiSLService.GetDictionarySLServices(StiSLActions.Save)[saveFileDialog.FilterIndex - 1], saveFileDialog.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Merge uses the Merge-action filter and service lists, with the same index mapping as
        /// Open. The '&amp;' markers are stripped from the dialog title.
        /// </summary>
        private void ciDictMerge_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Merge);
                openFileDialog.Title = StiLocalization.Get("MainMenu", "menuFileMerge").Replace("&", "");
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (openFileDialog.FileName != string.Empty)
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileMerge"));
                        this.Designer.Report.Dictionary.Merge((StiDictionarySLService)
                            StiSLService.GetDictionarySLServices(StiSLActions.Merge)[openFileDialog.FilterIndex - 1], openFileDialog.FileName);
                        this.BuildDictionary();
                    }
                }
            }
        }

        /// <summary>
        /// Reads only the schema of an .xsd file into a new DataSet named Test, with
        /// EnforceConstraints off, then merges it into the dictionary.
        /// </summary>
        private void ciDictXmlMerge_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "DataSet XML schema (*.xsd)|*.xsd";
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema"));
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (openFileDialog.FileName != string.Empty)
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema"));
                        DataSet set = new DataSet("Test");
                        set.EnforceConstraints = false;
                        XmlReaderSettings settings = new XmlReaderSettings();
                        // With DtdProcessing.Prohibit the reader throws on a DOCTYPE, and a null
                        // XmlResolver keeps it from resolving external references.
                        settings.DtdProcessing = DtdProcessing.Prohibit;
                        settings.XmlResolver = null;
                        using (XmlReader reader = XmlReader.Create(openFileDialog.FileName, settings))
                        {
                            set.ReadXmlSchema(reader);
                        }

                        // The global ImportXmlSchema event is raised with the loaded DataSet
                        // before the dictionary receives it.
                        StiOptions.Engine.GlobalEvents.InvokeImportXmlSchema(this.Designer, new StiOptions.Engine.GlobalEvents.StiImportXmlSchemaEventArg(set));

                        this.Designer.Report.Dictionary.MergeXMLSchema(set);
                        this.BuildDictionary();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the file the same way as ciDictXmlMerge_Click, but ends with ImportXMLSchema
        /// instead of MergeXMLSchema.
        /// </summary>
        private void ciDictXmlImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "DataSet XML schema (*.xsd)|*.xsd";
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileImportXMLSchema"));
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (openFileDialog.FileName != string.Empty)
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileImportXMLSchema"));
                        DataSet set = new DataSet("Test");
                        set.EnforceConstraints = false;
                        XmlReaderSettings settings = new XmlReaderSettings();
                        settings.DtdProcessing = DtdProcessing.Prohibit;
                        settings.XmlResolver = null;
                        using (XmlReader reader = XmlReader.Create(openFileDialog.FileName, settings))
                        {
                            set.ReadXmlSchema(reader);
                        }

                        StiOptions.Engine.GlobalEvents.InvokeImportXmlSchema(this.Designer, new StiOptions.Engine.GlobalEvents.StiImportXmlSchemaEventArg(set));
                        
                        this.Designer.Report.Dictionary.ImportXMLSchema(set);
                        this.BuildDictionary();
                    }
                }
            }
        }

        /// <summary>
        /// Exports the dictionary as an XML schema. After the file is chosen, StiDataSetNameForm
        /// asks for the DataSet name, and ExportXMLSchema builds the DataSet whose schema is
        /// written. Cancelling either dialog writes nothing, and no undo point is involved.
        /// </summary>
        private void ciDictXmlExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = StiLocalization.Get("FileFilters", "DataSetXmlSchema");
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileExportXMLSchema"));
                saveFileDialog.FileName = "schema";
                saveFileDialog.DefaultExt = "xml";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (saveFileDialog.FileName != string.Empty)
                    {
                        using (StiDataSetNameForm form = new StiDataSetNameForm())
                        {
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                this.Designer.Report.Dictionary.ExportXMLSchema(form.tbDataSetName.Text).WriteXmlSchema(saveFileDialog.FileName);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the tree through Build with a second argument of true. It does not clear
        /// CanBuildFormats first, and it saves no undo point, does no sorting and does not refresh
        /// the designer.
        /// </summary>
        private void ciMarkUsed_Click(object sender, EventArgs e)
        {
            this.dictionaryControl.Build(this.Report, true);
        }


        /// <summary>
        /// Confirmation, undo point, RemoveUnusedData and rebuild, in that order.
        /// </summary>
        private void ciRemoveUnused_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(StiLocalization.Get("Questions", "qnRemoveUnused"),
                StiLocalization.Get("FormDictionaryDesigner", "title"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditRemoveUnused"));
                this.Designer.Report.Dictionary.RemoveUnusedData();

                this.BuildDictionary();
            }
        }

        #endregion

        #region Utils
        
        /// <summary>
        /// Chooses the tag to select after deleting a node: the next sibling's tag, else the
        /// previous sibling's, else the node's own. A top-level node returns its own tag. Example:
        /// with siblings A, B, C, deleting B gives C's tag, and deleting C gives B's.
        /// </summary>
        private object GetNextNodeTag(TreeNode node)
        {
            if (node.Parent != null) //если это узел не рутовый
            {
                int nextIndex = node.Parent.Nodes.IndexOf(node);
                if (nextIndex < node.Parent.Nodes.Count - 1) //если за позицией есть еще узлы
                    node = node.Parent.Nodes[nextIndex + 1]; //выделяем следующий
                else if (nextIndex > 0)
                    node = node.Parent.Nodes[nextIndex - 1]; 
            }

            return node.Tag;
        }

        /// <summary>
        /// Deletes according to the selected node, in four cases. A tagged node removes its own
        /// object unless it is inherited. An untagged Parameters node clears its source's
        /// parameters. A top-level group node removes the non-inherited items of its group. Any
        /// other untagged node under the DataSources root removes its child sources and all
        /// relations. Each case rebuilds the tree and moves the selection to a neighbour.
        /// </summary>
        private void DeleteFromDictionary(TreeNodeCollection nodes)
        {
            TreeNode node = this.dictionaryControl.tvData.SelectedNode;
            if (node != null)
            {
                if (node.Tag != null)
                {                    
                    //удаление для объекта
                    StiDataSource dataSource = node.Tag as StiDataSource;
                    // Each 'as' test is independent. The tag is removed from whichever collection
                    // its type belongs to, and an inherited object stays.
                    if (dataSource != null && !dataSource.Inherited) 
                        this.Report.Dictionary.DataSources.Remove(dataSource);

                    StiDataColumn dataColumn = node.Tag as StiDataColumn;
                    if (dataColumn != null && !dataColumn.Inherited) 
                        dataColumn.DataSource.Columns.Remove(dataColumn);

                    StiDataParameter dataParameter = node.Tag as StiDataParameter;
                    if (dataParameter != null && !dataParameter.Inherited)
                        ((StiSqlSource)dataParameter.DataSource).Parameters.Remove(dataParameter);

                    StiDataRelation dataRel = node.Tag as StiDataRelation;
                    if (dataRel != null && !dataRel.Inherited) 
                        this.Report.Dictionary.Relations.Remove(dataRel);

                    PriviVel database = node.Tag as PriviVel;
                    // Removing a connection is followed by Connect(false).
                    if (database != null && !database.Inherited)
                    {
                        this.Report.Dictionary.Databases.Remove(database);
                        this.Report.Dictionary.Connect(false);
                    }
                    StiVariable var = node.Tag as StiVariable;
                    if (var != null && !var.Inherited)
                    {
                        // A named variable is removed on its own. An unnamed one stands for its
                        // category, so RemoveCategory is called with that category.
                        if (var.Name.Length > 0) this.Report.Dictionary.Variables.Remove(var);
                        else this.Report.Dictionary.Variables.RemoveCategory(var.Category);
                    }

                    // The neighbour's tag is taken before BuildDictionary, because the rebuild
                    // replaces the nodes; selecting by tag then finds the new node.
                    object tag = GetNextNodeTag(node);
                    this.BuildDictionary();
                    this.dictionaryControl.SelectNodeByTag(tag);

                    return;

                }

                // An untagged Parameters node is recognised by its localized text.
                if (node.Text == StiLocalization.Get("PropertyMain", "Parameters"))
                {
                    // The node to select afterwards is picked before the rebuild: the next visible
                    // node, else the node's first child.
                    TreeNode firstNode = node.NextVisibleNode;
                    if (firstNode == null) firstNode = node.FirstNode;

                    // Only the first child parameter is tested for Inherited. When it is not
                    // inherited, Clear drops every parameter of that SQL source.
                    TreeNode childNode = node.Nodes[0];
                    StiDataParameter par = childNode.Tag as StiDataParameter;
                    if (par != null && !par.Inherited) ((StiSqlSource)par.DataSource).Parameters.Clear();
                    
                    //удаление для группы
                    this.BuildDictionary();
                    this.dictionaryControl.tvData.SelectedNode = firstNode;
                    
                    return;
                }

                if (this.dictionaryControl.tvData.Nodes.Contains(node))//если это рутовый
                {
                    TreeNode firstNode = node.NextVisibleNode;
                    if (firstNode == null) firstNode = node.FirstNode;

                    //удаление для группы
                    if (node.Text == StiLocalization.Get("PropertyMain", "DataSources"))
                    {
                        // Removes in place. index advances only past an item that is kept, because
                        // RemoveAt shifts the rest down. Example: with a (inherited), b, c
                        // (inherited), a is kept, b is removed, and c moves to index 1, where it
                        // is kept.
                        for (int index = 0; index < this.Report.Dictionary.DataSources.Count;)
                        {
                            StiDataSource source = this.Report.Dictionary.DataSources[index];
                            if (!source.Inherited)
                                this.Report.Dictionary.DataSources.RemoveAt(index);
                            else index++;
                        }
                        // Clearing the DataSources group also removes the non-inherited relations.
                        for (int index = 0; index < this.Report.Dictionary.Relations.Count;)
                        {
                            StiDataRelation relation = this.Report.Dictionary.Relations[index];
                            if (!relation.Inherited)
                                this.Report.Dictionary.Relations.RemoveAt(index);
                            else index++;
                        }
                    }
                    else if (node.Text == StiLocalization.Get("PropertyMain", "CategoryConnections"))
                    {
                        // Non-inherited connections are removed the same way, and then the
                        // dictionary reconnects with Connect(false).
                        for (int index = 0; index < this.Report.Dictionary.Databases.Count;)
                        {
                            PriviVel ds = this.Report.Dictionary.Databases[index];
                            if (!ds.Inherited)
                                this.Report.Dictionary.Databases.RemoveAt(index);
                            else index++;
                        }
                        this.Report.Dictionary.Connect(false);
                    }

                    else if (node.Text == StiLocalization.Get("PropertyMain", "Variables"))
                    {
                        // For the Variables group, every non-inherited variable is removed,
                        // including categories, because they are StiVariable entries too.
                        for (int index = 0; index < this.Report.Dictionary.Variables.Count;)
                        {
                            StiVariable variable = this.Report.Dictionary.Variables[index];
                            if (!variable.Inherited)
                                this.Report.Dictionary.Variables.RemoveAt(index);
                            else index++;
                        }
                    }

                    this.BuildDictionary();
                    this.dictionaryControl.tvData.SelectedNode = firstNode;

                    return;
                }

                else
                {
                    // Handles untagged nodes below the top level. When the parent is the
                    // DataSources root, the node's non-inherited child sources are removed and
                    // Relations.Clear removes every relation.
                    TreeNode parent = this.dictionaryControl.tvData.SelectedNode.Parent;

                    if (parent != null && this.dictionaryControl.tvData.Nodes.Contains(parent) &&
                        parent.Text == StiLocalization.Get("PropertyMain", "DataSources"))
                    {
                        foreach (TreeNode childNode in this.dictionaryControl.tvData.SelectedNode.Nodes)
                        {
                            StiDataSource childDataSource = childNode.Tag as StiDataSource;
                            if (childDataSource != null && !childDataSource.Inherited) 
                                this.Report.Dictionary.DataSources.Remove(childDataSource);
                        }
                        this.Report.Dictionary.Relations.Clear();
                    }

                    // parent is not null here, because top-level nodes returned above. The chosen
                    // neighbour is the next sibling, else the previous one, else the node itself,
                    // and it is selected before the rebuild.
                    int index = parent.Nodes.IndexOf(node);
                    if (index < parent.Nodes.Count - 1) node = parent.Nodes[index + 1];	
                    else if (index > 0) node = parent.Nodes[index - 1];
                    this.dictionaryControl.tvData.SelectedNode = node;
                    this.BuildDictionary();
                }
            }
        }

        /// <summary>
        /// Mirrors the selection into the designer. The tag, which group nodes may leave null,
        /// becomes SelectedObject and listeners are notified; then DictionaryCheck updates the
        /// menus and buttons.
        /// </summary>
        private void DictionaryAfterSelect(object sender, TreeViewEventArgs e)
        {
            this.Designer.SelectedObject = e.Node.Tag;
            this.Designer.InvokeSelectedObjectsChanged();
            DictionaryCheck();
        }

        /// <summary>
        /// Resolves the SQL source behind a node: the tag itself for a data source, the owning
        /// source for a parameter or column, or the parent node's tag for a Parameters group node.
        /// The result is null when that object is not a StiSqlSource.
        /// </summary>
        private StiSqlSource GetSqlSource(TreeNode node)
        {
            object tag = node.Tag;

            StiSqlSource sqlSource = null;

            if (tag is StiDataSource) sqlSource = tag as StiSqlSource;
            else if (tag is StiDataParameter) sqlSource = ((StiDataParameter)tag).DataSource as StiSqlSource;
            else if (tag is StiDataColumn) sqlSource = ((StiDataColumn)tag).DataSource as StiSqlSource;
            else if (node.Text == StiLocalization.Get("PropertyMain", "Parameters")) 
            {
                TreeNode parentNode = node.Parent;                        
                sqlSource = parentNode.Tag as StiSqlSource;
            }

            return sqlSource;
        }

        /// <summary>
        /// Recomputes every state that depends on the selection: Properties, Up, Down, Delete,
        /// Edit, the column and parameter creation items, and View Data. Later menus and handlers
        /// read these states instead of checking the selection again. Dictionary.Restrictions can
        /// narrow Edit, Delete, Up and Down, but never widen them.
        /// </summary>
        private void DictionaryCheck()
        {
            TreeNode sn = this.dictionaryControl.tvData.SelectedNode;
            IStiInherited inherited = null;
            if (this.dictionaryControl.tvData.SelectedNode != null)
            {
                inherited = this.dictionaryControl.tvData.SelectedNode.Tag as IStiInherited;
            }
            // Objects without IStiInherited count as not inherited.
            bool isInherited = inherited != null && inherited.Inherited;

            // Properties needs a tagged, non-inherited node. When the item is disabled, its
            // Visible state stays as the previous selection left it.
            this.ciProperties.Enabled = this.dictionaryControl.tvData.SelectedNode != null && this.dictionaryControl.tvData.SelectedNode.Tag != null && !isInherited;
            
            if (this.ciProperties.Enabled)
            {
                object tag = this.dictionaryControl.tvData.SelectedNode.Tag;

                // The item is visible only when the ShowPropertiesFor* flag for the tag's type is
                // true; tags of any other type hide it.
                if (tag is StiVariable && this.ShowPropertiesForVariable)
                    SetDictionaryProperties(true);

                else if (tag is StiDataSource && this.ShowPropertiesForDataSource)
                    SetDictionaryProperties(true);

                else if (tag is StiDataColumn && this.ShowPropertiesForDataColumn)
                    SetDictionaryProperties(true);

                else if (tag is StiDataRelation && this.ShowPropertiesForDataRelation)
                    SetDictionaryProperties(true);

                else if (tag is StiDataParameter && this.ShowPropertiesForDataParameter)
                    SetDictionaryProperties(true);

                else SetDictionaryProperties(false);
            }

            // Up and Down apply to columns, data sources and variables. For a column, id is the
            // index of the first column sibling, so a column cannot move above non-column
            // siblings. Example: children Parameters, ColA, ColB give id 1, so ColA has Up
            // disabled and ColB has it enabled. Down is enabled unless the node is last.
            if (sn != null && (sn.Tag is StiDataColumn || sn.Tag is StiDataSource || sn.Tag is StiVariable))
            {
                int id = 0;
                if (sn.Tag is StiDataColumn)
                {
                    foreach (TreeNode tn in sn.Parent.Nodes)
                    {
                        if (tn.Tag is StiDataColumn)break;
                        id++;
                    }
                }
                this.btUp.Enabled = sn.Index > id;
                this.btDown.Enabled = sn.Index < sn.Parent.Nodes.Count - 1;
            }
            else
            {
                this.btUp.Enabled = false;
                this.btDown.Enabled = false;                    
            }
            
            //если рутовый
            if (this.dictionaryControl.tvData.SelectedNode != null) 
            {
                // A top-level node may be deleted unless it is inherited or is the system
                // variables or aggregate functions root. Any other node may be deleted unless it
                // is inherited. Nothing may be deleted when no node is selected.
                if (this.dictionaryControl.tvData.Nodes.Contains(sn))
                {
                    if (sn.Text == StiLocalization.Get("PropertyMain", "SystemVariables") ||
                        sn.Text == StiLocalization.Get("PropertyMain", "AggregateFunctions"))
                    {
                        SetDictionaryDelete(false); 
                    }
                    else SetDictionaryDelete(!isInherited); 
                }
                else SetDictionaryDelete(!isInherited);
            }
            else SetDictionaryDelete(false);

            object tagDict = null;
            if (sn != null) tagDict = sn.Tag;

            // Edit needs a tagged, non-inherited node.
            if (tagDict != null)
            {
                SetDictionaryEdit(!isInherited);
            }
            else SetDictionaryEdit(false);

            // Both column creation items appear for data sources and columns.
            if (tagDict is StiDataSource || tagDict is StiDataColumn) SetDictionaryColumnNew(true);
            else SetDictionaryColumnNew(false);

            // The parameter item is offered for SQL sources, columns, parameters and Parameters
            // group nodes, but only when GetSqlSource actually returns a StiSqlSource. That rules
            // out columns of other kinds of source.
            if (tagDict is StiSqlSource || tagDict is StiDataColumn || tagDict is StiDataParameter || (sn != null && sn.Text == StiLocalization.Get("PropertyMain", "Parameters")))
            {
                StiSqlSource sqlSource = GetSqlSource(this.dictionaryControl.tvData.SelectedNode);
                if (sqlSource != null) SetDictionaryDataParameterNew(true);
                else SetDictionaryDataParameterNew(false);
            }
            else SetDictionaryDataParameterNew(false);
            
            // View Data is offered for any data source tag.
            if (tagDict is StiDataSource) SetDictionaryViewData(true);
            else SetDictionaryViewData(false);

            #region Верификация

            // The Restrictions lookup key is the tag's name plus a StiDataType. A column's name is
            // qualified by its source. Example: column Name in source Customers is checked as
            // Customers.Name. Tags of other kinds leave name null and skip the check.
            if (this.dictionaryControl.tvData.SelectedNode != null)
            {
                //поиск StiDataType
                string name = null;				
                StiDataType dataType = StiDataType.DataSource;
                StiDataColumn dc = this.dictionaryControl.tvData.SelectedNode.Tag as StiDataColumn;
                if (dc != null)
                {
                    name = dc.DataSource.Name + "." + dc.Name;
                    dataType = StiDataType.DataColumn;
                }
                StiDataSource ds = this.dictionaryControl.tvData.SelectedNode.Tag as StiDataSource;
                if (ds != null)
                {
                    name = ds.Name;
                    dataType = StiDataType.DataSource;
                }
                StiDataRelation dr = this.dictionaryControl.tvData.SelectedNode.Tag as StiDataRelation;
                if (dr != null)
                {
                    name = dr.Name;
                    dataType = StiDataType.DataRelation;
                }
                PriviVel db = this.dictionaryControl.tvData.SelectedNode.Tag as PriviVel;
                if (db != null)
                {
                    name = db.Name;
                    dataType = StiDataType.Database;
                }
                StiVariable variable = this.dictionaryControl.tvData.SelectedNode.Tag as StiVariable;
                if (variable != null)
                {
                    name = variable.Name;
                    dataType = StiDataType.Variable;
                }

                if (name != null)
                {
                    // Restrictions are applied only where the earlier checks left the item
                    // enabled, so they can take permission away but cannot grant it.
                    if (this.btEdit.Enabled) SetDictionaryEdit(this.Designer.Report.Dictionary.Restrictions.IsAllowEdit(name, dataType));
                    if (this.btDelete.Enabled) SetDictionaryDelete(this.Designer.Report.Dictionary.Restrictions.IsAllowDelete(name, dataType));

                    // A single IsAllowMove answer governs both Up and Down.
                    bool check = this.Designer.Report.Dictionary.Restrictions.IsAllowMove(name, dataType);
                    if (this.btUp.Enabled) this.btUp.Enabled = check;
                    if (this.btDown.Enabled) this.btDown.Enabled = check;
                }
            }
            #endregion
        }

        /// <summary>
        /// Changes the Delete item and the Delete button together, and only when the item's
        /// visibility differs. btDelete.Enabled therefore mirrors ciDelete.Visible as long as both
        /// are changed only here.
        /// </summary>
        public void SetDictionaryDelete(bool visible)
        {
            if (this.ciDelete.Visible != visible)
            {
                this.ciDelete.Visible = this.btDelete.Enabled = visible;
            }
        }

        /// <summary>
        /// Sets Visible only; DictionaryCheck sets the Enabled state of ciProperties.
        /// </summary>
        public void SetDictionaryProperties(bool visible)
        {
            if (this.ciProperties.Visible != visible)
            {
                this.ciProperties.Visible = visible;
            }
        }

        /// <summary>
        /// Включает видимость пункта Edit.
        /// </summary>
        public void SetDictionaryEdit(bool visible)
        {
            // The same pairing for Edit: ciEdit.Visible and btEdit.Enabled change together.
            if (this.ciEdit.Visible != visible)
            {
                this.ciEdit.Visible = this.btEdit.Enabled = visible;
                							
            }
        }

        /// <summary>
        /// Включает видимость пунктов 'Новый столбец' и 'Новый вычисляемый столбец'.
        /// </summary>
        public void SetDictionaryColumnNew(bool visible)
        {
            // The plain and calculated column items share one visibility, which is tested through
            // ciColumnNew.
            if (this.ciColumnNew.Visible != visible)
            {
                this.ciColumnNew.Visible = this.ciCalcColumnNew.Visible = visible;
            }
        }

        /// <summary>
        /// Включает видимость пункта 'Новый параметр'.
        /// </summary>
        public void SetDictionaryDataParameterNew(bool visible)
        {
            if (this.ciDataParameterNew.Visible != visible)
            {
                this.ciDataParameterNew.Visible = visible;
            }
        }

        /// <summary>
        /// Sets ciDatabaseNew.Visible when it differs from the argument.
        /// </summary>
        public void SetDictionaryDatabaseNew(bool visible)
        {
            if (this.ciDatabaseNew.Visible != visible)
            {
                this.ciDatabaseNew.Visible = visible;
            }
        }

        /// <summary>
        /// Assigns the value unconditionally, unlike the other setters, which compare first.
        /// </summary>
        public void SetDictionaryViewData(bool visible)
        {
            this.ciViewData.Visible = visible;
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Each Invoke* method runs the matching handler with a null sender, so it behaves like the
        /// menu command, with the same dialogs, undo handling and selection requirements. These
        /// methods need Init to have run, and the selection-based ones, such as InvokeColumnNew,
        /// need a suitable selected node.
        /// </summary>
        public virtual void InvokeConnectionNew()
        {
            ciConnectionNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeDataSourceNew()
        {
            ciDataSourceNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeColumnNew()
        {
            ciColumnNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeCalcColumnNew()
        {
            ciCalcColumnNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeDataParameterNew()
        {
            ciDataParameterNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeRelationNew()
        {
            ciRelationNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeDataSourcesNew()
        {
            ciDataSourcesNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeRelationsImport()
        {
            ciRelationsImport_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeSynchronize()
        {
            ciSynchronize_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeViewData()
        {
            ciViewData_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeCategoryNew()
        {
            ciCategoryNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeVariableNew()
        {
            ciVariableNew_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// InvokeEdit is subject to the btEdit.Visible test inside ciEdit_Click.
        /// </summary>
        public virtual void InvokeEdit()
        {
            ciEdit_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeProperties()
        {
            ciProperties_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// InvokeDelete asks for confirmation, like the menu item.
        /// </summary>
        public virtual void InvokeDelete()
        {
            ciDelete_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeDictNew()
        {
            ciDictNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeDictOpen()
        {
            ciDictOpen_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeDictSave()
        {
            ciDictSave_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeDictMerge()
        {
            ciDictMerge_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeDictXmlMerge()
        {
            ciDictXmlMerge_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeDictXmlImport()
        {
            ciDictXmlImport_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeDictXmlExport()
        {
            ciDictXmlExport_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeMarkUsed()
        {
            ciMarkUsed_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeRemoveUnused()
        {
            ciRemoveUnused_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Searches the global service configuration, as GetService(null) does.
        /// </summary>
        public static StiDictionaryPanelService GetService()
        {
            return StiDictionaryPanelService.GetService(null);
        }

        /// <summary>
        /// Returns the first panel service whose runtime type is exactly StiDictionaryPanelService,
        /// so a registered subclass is not found; returns null when none matches. With a designer,
        /// the designer's own service list is searched; otherwise StiConfig.Services is searched.
        /// </summary>
        public static StiDictionaryPanelService GetService(StiDesigner designer)
        {
            StiServiceContainer serviceContainer = null;
            if (designer != null)serviceContainer = designer.Services.GetServices(typeof(StiPanelService), false);
            else serviceContainer = StiConfig.Services.GetServices(typeof(StiPanelService), false);

            foreach (StiPanelService service in serviceContainer)
            {
                if (service.GetType() == typeof(StiDictionaryPanelService)) 
                    return service as StiDictionaryPanelService;
            }

            return null;
        }
        #endregion

        #region Methods

        /// <summary>
        /// The standard rebuild after a model change: designer sorting first, then the tree is
        /// rebuilt and the designer refreshed. Without a report, nothing happens.
        /// </summary>
        private void BuildDictionary()
        {
            if (this.Report == null)
                return;

            this.Designer.SortItems();
            
            this.dictionaryControl.CanBuildFormats = false;
            this.dictionaryControl.Build(this.Report);
            this.Designer.Refresh();
        }

        /// <summary>
        /// Builds the toolbar panel and its buttons. On the web, or without full trust, it returns
        /// at once and leaves ToolBar and the button fields null.
        /// </summary>
        private void CreateToolbar()
        {
            if (StiConfig.IsWeb || StiOptions.Engine.FullTrust == false)
                return;

			#region ToolBar
			// Magenta pixels in the images are drawn as transparent.
			this.ilToolBar = new ImageList();
			this.ilToolBar.TransparentColor = Color.Magenta;
			this.ilToolBar.ColorDepth = ColorDepth.Depth32Bit;
			this.ilToolBar.ImageSize = new Size(16, 16);

            this.ilToolBar.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryNewItem.bmp", false));
            this.ilToolBar.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.Edit.gif", false));
            this.ilToolBar.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.objectDelete.bmp", false));
            this.ilToolBar.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.MoveUp.gif", false));
            this.ilToolBar.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.MoveDown.gif", false));
            this.ilToolBar.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.Sort.gif", false));

			// Layout is suspended while the buttons are added and resumed at the end.
			this.ToolBar = new Panel();
			
			this.ToolBar.Paint += new PaintEventHandler(this.ToolBarPaint);
			this.ToolBar.DockPadding.All = 1;
			this.ToolBar.DockPadding.Bottom = 2;
			this.ToolBar.SuspendLayout();
			this.ToolBar.Size = new System.Drawing.Size(28, 24);
			this.ToolBar.Text = "";
			this.ToolBar.Dock = DockStyle.Top;


            // A shared counter that hands out toolbar image indices in creation order. btActions
            // takes none because it shows text.
            int imageIndex = 0;
			#region btActions			
			this.btActions = new StiToolButton();
			// The Actions button is sized to its localized text plus 20 pixels. Example: text 50
			// pixels wide gives a 70-pixel button. Localize repeats this measurement.
			int textWidth = (int)this.btActions.CreateGraphics().MeasureString(StiLocalization.Get("FormDictionaryDesigner", "Actions"), this.btActions.Font).Width;
			this.btActions.IsDrawDropDownArrow = true;
			this.btActions.Visible = this.ShowActionsButton;
			this.btActions.Dock = System.Windows.Forms.DockStyle.Left;
			this.btActions.Size = new System.Drawing.Size(20 + textWidth, 22);
			this.btActions.Text = StiLocalization.Get("FormDictionaryDesigner", "Actions");
			this.btActions.Click += new System.EventHandler(this.btActions_Click);
			this.btActions.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.Designer.ToolTip.SetToolTip(this.btActions, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Actions")));
			this.ToolBar.Controls.Add(this.btActions);
			// Each button is moved to index 0 after it is added. WinForms docks controls starting
			// from the back of the z-order, so the control at index 0 is docked last. With Dock
			// Left, the buttons therefore line up from left to right in creation order: Actions,
			// New, Edit, Delete, separator, Up, Down, Sort.
			this.ToolBar.Controls.SetChildIndex(this.btActions, 0);
			#endregion

			#region btNew
			this.btNew = new StiToolButton();
			this.btNew.IsDrawDropDownArrow = true;
			this.btNew.Visible = this.ShowNewButton;
			this.btNew.Dock = System.Windows.Forms.DockStyle.Left;
			this.btNew.Size = new System.Drawing.Size(36, 22);
			this.btNew.Text = "";
			this.btNew.ImageList = this.ilToolBar;
			this.btNew.ImageIndex = imageIndex++;
			this.btNew.Click += new System.EventHandler(this.btNew_Click);
			this.ToolBar.Controls.Add(this.btNew);
			this.btNew.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.Designer.ToolTip.SetToolTip(this.btNew, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "NewItem")));
			this.ToolBar.Controls.SetChildIndex(this.btNew, 0);
			#endregion

			#region btEdit
			this.btEdit = new StiToolButton();
			this.btEdit.Dock = System.Windows.Forms.DockStyle.Left;
			this.btEdit.Visible = this.ShowEditButton;
			this.btEdit.Size = new System.Drawing.Size(22, 22);
			this.btEdit.Text = "";
			this.btEdit.ImageList = this.ilToolBar;
			this.btEdit.ImageIndex = imageIndex++;
            // The Edit and Delete buttons use the menu handlers themselves, so the toolbar and the
            // menu behave alike.
            this.btEdit.Click += new System.EventHandler(this.ciEdit_Click);
			this.ToolBar.Controls.Add(this.btEdit);
			this.btEdit.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.Designer.ToolTip.SetToolTip(this.btEdit, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditEdit")));
			this.ToolBar.Controls.SetChildIndex(this.btEdit, 0);
			#endregion

			#region btDelete
			this.btDelete = new StiToolButton();
			this.btDelete.Dock = System.Windows.Forms.DockStyle.Left;
			this.btDelete.Visible = this.ShowDeleteButton;
			this.btDelete.Size = new System.Drawing.Size(22, 22);
			this.btDelete.Text = "";
			this.btDelete.ImageList = this.ilToolBar;
			this.btDelete.ImageIndex = imageIndex++;
			this.btDelete.Click += new System.EventHandler(this.ciDelete_Click);
			this.ToolBar.Controls.Add(this.btDelete);
			this.btDelete.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.Designer.ToolTip.SetToolTip(this.btDelete, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditDelete")));
			this.ToolBar.Controls.SetChildIndex(this.btDelete, 0);
			#endregion

			#region Separator
			StiToolButton separator = new StiToolButton();
			separator.Visible = this.ShowActionsButton || this.ShowNewButton || this.ShowEditButton || this.ShowDeleteButton;
			separator.Dock = System.Windows.Forms.DockStyle.Left;
			separator.Size = new System.Drawing.Size(6, 22);
			separator.Text = "";
			separator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			separator.Visible = false;
			this.ToolBar.Controls.Add(separator);
			this.ToolBar.Controls.SetChildIndex(separator, 0);
			#endregion

			#region btUp
			this.btUp = new StiToolButton();
			this.btUp.Visible = this.ShowUpButton;
			this.btUp.Dock = System.Windows.Forms.DockStyle.Left;
			this.btUp.Size = new System.Drawing.Size(22, 22);
			this.btUp.Text = "";
			this.btUp.ImageList = this.ilToolBar;
			this.btUp.ImageIndex = imageIndex++;
			this.btUp.Click += new System.EventHandler(this.btUp_Click);
			this.ToolBar.Controls.Add(this.btUp);
			this.btUp.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.Designer.ToolTip.SetToolTip(this.btUp, StiHint.CreateHint(StiLocalization.Get("Buttons", "Up")));
			this.ToolBar.Controls.SetChildIndex(this.btUp, 0);
			#endregion

			#region btDown
			this.btDown = new StiToolButton();
			this.btDown.Visible = this.ShowDownButton;
			this.btDown.Dock = System.Windows.Forms.DockStyle.Left;
			this.btDown.Size = new System.Drawing.Size(22, 22);
			this.btDown.Text = "";
			this.btDown.ImageList = this.ilToolBar;
			this.btDown.ImageIndex = imageIndex++;
			this.btDown.Click += new EventHandler(this.btDown_Click);
			this.ToolBar.Controls.Add(this.btDown);
			this.btDown.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.Designer.ToolTip.SetToolTip(this.btDown, StiHint.CreateHint(StiLocalization.Get("Buttons", "Down")));
			this.ToolBar.Controls.SetChildIndex(this.btDown, 0);
			#endregion

			#region btSortItems
			this.btSortItems = new StiToolButton();
			this.btSortItems.Visible = this.ShowSortItemsButton;
			this.btSortItems.Dock = System.Windows.Forms.DockStyle.Left;
			this.btSortItems.Size = new System.Drawing.Size(22, 22);
			this.btSortItems.Text = "";
			this.btSortItems.ImageList = this.ilToolBar;
			this.btSortItems.ImageIndex = imageIndex++;
			this.btSortItems.Click += new EventHandler(this.btSortItems_Click);
			this.ToolBar.Controls.Add(this.btSortItems);
			this.btSortItems.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.Designer.ToolTip.SetToolTip(this.btSortItems, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "SortItems")));
			this.ToolBar.Controls.SetChildIndex(this.btSortItems, 0);
			#endregion

			// When all seven button flags are false, the whole toolbar panel is hidden.
			if (!(this.ShowActionsButton || this.ShowNewButton || this.ShowEditButton || this.ShowDeleteButton ||
				this.ShowUpButton || this.ShowDownButton || this.ShowSortItemsButton))
			{
				this.ToolBar.Visible = false;
			}
			this.ToolBar.ResumeLayout();
			#endregion
        }

		/// <summary>
		/// Creates the menu images and each menu item, with its image and Click handler, once; the
		/// menus themselves are assembled later. Like CreateToolbar, it does nothing on the web or
		/// without full trust, which leaves the items null.
		/// </summary>
		private void CreateMenu()
		{
            if (StiConfig.IsWeb || StiOptions.Engine.FullTrust == false)
                return;
            
			#region Create menu			
			this.ilMenu = new ImageList();
			this.ilMenu.TransparentColor = Color.Magenta;
			this.ilMenu.ColorDepth = ColorDepth.Depth32Bit;
			this.ilMenu.ImageSize = new Size(16, 16);

            // The image order here is the index order used below: dictionary file items 0 to 6,
            // creation items 7 to 12, bulk data items 13 to 16, category and variable 17 and 18,
            // edit items 19 to 23, and expand and collapse 24 and 25.
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.New.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.Open.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.Save.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.Add.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryMergeXml.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryExportXml.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryImportXml.bmp", false));

            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryDatabaseNew.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryDataSourceNew.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryColumnNew.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryCalcColumnNew.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryParameterNew.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryRelationNew.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryDataSourcesNew.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryRelationImport.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionarySynchronize.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryViewData.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryCategoryNew.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryVariableNew.bmp", false));

            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.Edit.gif", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.Properties.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.objectDelete.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryMarkUsed.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.dictionaryRemoveUnused.bmp", false));

            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.Expand.bmp", false));
            this.ilMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Panels.Bmp.Collapse.bmp", false));


			this.ciDictNew = new MenuItem(StiLocalization.Get("FormDictionaryDesigner", "DictionaryNew"));			
			this.ciDictOpen = new MenuItem(StiLocalization.Get("FormDictionaryDesigner", "DictionaryOpen"));
			this.ciDictSave = new MenuItem(StiLocalization.Get("FormDictionaryDesigner", "DictionarySaveAs"));
			this.ciDictMerge = new MenuItem(StiLocalization.Get("FormDictionaryDesigner", "DictionaryMerge"));
            this.ciDictXmlMerge = new MenuItem(StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema"));
            this.ciDictXmlExport = new MenuItem(StiLocalization.Get("MainMenu", "menuFileExportXMLSchema"));
            this.ciDictXmlImport = new MenuItem(StiLocalization.Get("MainMenu", "menuFileImportXMLSchema"));

            int imageIndex = 0;
            // MenuProvider attaches the image list and index to each MenuItem, because a WinForms
            // MenuItem has no image property of its own.
            this.Designer.MenuProvider.SetImageList(this.ciDictNew, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciDictNew, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciDictOpen, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciDictOpen, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciDictSave, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciDictSave, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciDictMerge, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciDictMerge, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciDictXmlMerge, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciDictXmlMerge, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciDictXmlExport, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciDictXmlExport, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciDictXmlImport, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciDictXmlImport, imageIndex++);
			
			this.ciDatabaseNew = new MenuItem(StiLocalization.Get("MainMenu", "menuEditConnectionNew"));			
			this.ciDataSourceNew = new MenuItem(StiLocalization.Get("MainMenu", "menuEditDataSourceNew"));
			this.ciColumnNew = new MenuItem(StiLocalization.Get("MainMenu", "menuEditColumnNew"));
			this.ciCalcColumnNew = new MenuItem(StiLocalization.Get("MainMenu", "menuEditCalcColumnNew"));
			this.ciDataParameterNew = new MenuItem(StiLocalization.Get("MainMenu", "menuEditDataParameterNew"));
			this.ciRelationNew = new MenuItem(StiLocalization.Get("MainMenu", "menuEditRelationNew"));

			this.Designer.MenuProvider.SetImageList(this.ciDatabaseNew, this.ilMenu);
			this.Designer.MenuProvider.SetImageIndex(this.ciDatabaseNew, imageIndex++);
			this.Designer.MenuProvider.SetImageList(this.ciDataSourceNew, this.ilMenu);
			this.Designer.MenuProvider.SetImageIndex(this.ciDataSourceNew, imageIndex++);
			this.Designer.MenuProvider.SetImageList(this.ciColumnNew, this.ilMenu);
			this.Designer.MenuProvider.SetImageIndex(this.ciColumnNew, imageIndex++);
			this.Designer.MenuProvider.SetImageList(this.ciCalcColumnNew, this.ilMenu);
			this.Designer.MenuProvider.SetImageIndex(this.ciCalcColumnNew, imageIndex++);
			this.Designer.MenuProvider.SetImageList(this.ciDataParameterNew, this.ilMenu);
			this.Designer.MenuProvider.SetImageIndex(this.ciDataParameterNew, imageIndex++);
			this.Designer.MenuProvider.SetImageList(this.ciRelationNew, this.ilMenu);
			this.Designer.MenuProvider.SetImageIndex(this.ciRelationNew, imageIndex++);

            this.ciDataSourcesNew = new MenuItem(StiLocalization.Get("MainMenu", "menuEditDataSourcesNew"));
			this.ciRelationsImport = new MenuItem(StiLocalization.Get("MainMenu", "menuEditImportRelations"));
			this.ciSynchronize = new MenuItem(StiLocalization.Get("MainMenu", "menuEditSynchronize"));
            this.ciViewData = new MenuItem(StiLocalization.Get("MainMenu", "menuEditViewData"));

            this.Designer.MenuProvider.SetImageList(this.ciDataSourcesNew, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciDataSourcesNew, imageIndex++);
			this.Designer.MenuProvider.SetImageList(this.ciRelationsImport, this.ilMenu);
			this.Designer.MenuProvider.SetImageIndex(this.ciRelationsImport, imageIndex++);
			this.Designer.MenuProvider.SetImageList(this.ciSynchronize, this.ilMenu);
			this.Designer.MenuProvider.SetImageIndex(this.ciSynchronize, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciViewData, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciViewData, imageIndex++);

            this.ciCategoryNew = new MenuItem(StiLocalization.Get("MainMenu", "menuEditCategoryNew"));
            this.ciVariableNew = new MenuItem(StiLocalization.Get("MainMenu", "menuEditVariableNew"));

            this.Designer.MenuProvider.SetImageList(this.ciCategoryNew, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciCategoryNew, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciVariableNew, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciVariableNew, imageIndex++);

			this.ciEdit = new MenuItem(StiLocalization.Get("MainMenu", "menuEditEdit"));
			this.ciProperties = new MenuItem(StiLocalization.Get("Panels", "Properties"));
            this.ciDelete = new MenuItem(StiLocalization.Get("MainMenu", "menuEditDelete"));
            this.ciMarkUsed = new MenuItem(StiLocalization.Get("FormDictionaryDesigner", "MarkUsedItems"));
            this.ciRemoveUnused = new MenuItem(StiLocalization.Get("MainMenu", "menuEditRemoveUnused"));

			this.Designer.MenuProvider.SetImageList(this.ciEdit, this.ilMenu);
			this.Designer.MenuProvider.SetImageIndex(this.ciEdit, imageIndex++);
			this.Designer.MenuProvider.SetImageList(this.ciProperties, this.ilMenu);
			this.Designer.MenuProvider.SetImageIndex(this.ciProperties, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciDelete, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciDelete, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciMarkUsed, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciMarkUsed, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciRemoveUnused, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciRemoveUnused, imageIndex++);

            this.ciExpandAll = new MenuItem(StiLocalization.Get("Report", "ExpandAll"));
            this.ciCollapseAll = new MenuItem(StiLocalization.Get("Report", "CollapseAll"));

            this.Designer.MenuProvider.SetImageList(this.ciExpandAll, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciExpandAll, imageIndex++);
            this.Designer.MenuProvider.SetImageList(this.ciCollapseAll, this.ilMenu);
            this.Designer.MenuProvider.SetImageIndex(this.ciCollapseAll, imageIndex++);


            // A MenuItem whose text is '-' is drawn as a separator line.
            this.ciSeparator1 = new MenuItem("-");
            this.ciSeparator2 = new MenuItem("-");
            this.ciSeparator3 = new MenuItem("-");
            this.ciSeparator4 = new MenuItem("-");
            this.ciSeparator5 = new MenuItem("-");
            

			// Handlers are attached once here; the same items serve the Actions menu, the New menu
			// and the context menu.
			this.ciDictNew.Click += new System.EventHandler(this.ciDictNew_Click);
			this.ciDictOpen.Click += new System.EventHandler(this.ciDictOpen_Click);			
			this.ciDictSave.Click += new EventHandler(this.ciDictSave_Click);
            this.ciDictMerge.Click += new System.EventHandler(this.ciDictMerge_Click);
            this.ciDictXmlMerge.Click += new EventHandler(this.ciDictXmlMerge_Click);
            this.ciDictXmlExport.Click += new EventHandler(this.ciDictXmlExport_Click);
            this.ciDictXmlImport.Click += new EventHandler(this.ciDictXmlImport_Click);

            // The connection item is handled by ciConnectionNew_Click.
            this.ciDatabaseNew.Click += new System.EventHandler(this.ciConnectionNew_Click);
			this.ciDataSourceNew.Click += new System.EventHandler(this.ciDataSourceNew_Click);
			this.ciColumnNew.Click += new System.EventHandler(this.ciColumnNew_Click);
			this.ciCalcColumnNew.Click += new System.EventHandler(this.ciCalcColumnNew_Click);
			this.ciDataParameterNew.Click += new System.EventHandler(this.ciDataParameterNew_Click);
			this.ciRelationNew.Click += new System.EventHandler(this.ciRelationNew_Click);

			this.ciDataSourcesNew.Click += new System.EventHandler(this.ciDataSourcesNew_Click);
			this.ciRelationsImport.Click += new System.EventHandler(this.ciRelationsImport_Click);
			this.ciSynchronize.Click += new System.EventHandler(this.ciSynchronize_Click);
            this.ciViewData.Click += new EventHandler(this.ciViewData_Click);		
			
            this.ciCategoryNew.Click += new System.EventHandler(this.ciCategoryNew_Click);
            this.ciVariableNew.Click += new System.EventHandler(this.ciVariableNew_Click);

			this.ciEdit.Click += new System.EventHandler(this.ciEdit_Click);
			this.ciProperties.Click += new System.EventHandler(this.ciProperties_Click);
			this.ciDelete.Click += new System.EventHandler(this.ciDelete_Click);
            this.ciRemoveUnused.Click += new System.EventHandler(this.ciRemoveUnused_Click);
            this.ciMarkUsed.Click += new EventHandler(this.ciMarkUsed_Click);

            this.ciExpandAll.Click += new System.EventHandler(this.ciExpandAll_Click);
            this.ciCollapseAll.Click += new System.EventHandler(this.ciCollapseAll_Click);
            #endregion
		}

		/// <summary>
		/// Builds the Actions drop-down from the Dict*, XML and bulk-data flags in separated
		/// groups, followed by Mark Used and Remove Unused. Each group's separator is added only
		/// when at least one item in that group is allowed.
		/// </summary>
		private ContextMenu GetActionsMenu()
		{
			ContextMenu menu = new ContextMenu();
			if (this.ShowDictNewMenuItem) menu.MenuItems.Add(this.ciDictNew);
			if (this.ShowDictOpenMenuItem) menu.MenuItems.Add(this.ciDictOpen);
            if (this.ShowDictMergeMenuItem) menu.MenuItems.Add(this.ciDictMerge);
            if (this.ShowDictNewMenuItem || this.ShowDictOpenMenuItem || this.ShowDictMergeMenuItem)
                menu.MenuItems.Add(this.ciSeparator1);

            if (this.ShowDictSaveMenuItem)
            {
                menu.MenuItems.Add(this.ciDictSave);
                menu.MenuItems.Add(this.ciSeparator2);
            }

            if (this.ShowDictXmlImportMenuItem) menu.MenuItems.Add(this.ciDictXmlImport);
            if (this.ShowDictXmlExportMenuItem) menu.MenuItems.Add(this.ciDictXmlExport);
            if (this.ShowDictXmlMergeMenuItem) menu.MenuItems.Add(this.ciDictXmlMerge);
            if (this.ShowDictXmlImportMenuItem || this.ShowDictXmlExportMenuItem || this.ShowDictXmlMergeMenuItem)
                menu.MenuItems.Add(this.ciSeparator3);

            if (this.ShowDataSourcesNewMenuItem) menu.MenuItems.Add(this.ciDataSourcesNew);
			if (this.ShowRelationsImportMenuItem) menu.MenuItems.Add(this.ciRelationsImport);
            if (this.ShowSynchronizeMenuItem) menu.MenuItems.Add(this.ciSynchronize);
            if (this.ShowDataSourcesNewMenuItem || this.ShowRelationsImportMenuItem || this.ShowSynchronizeMenuItem)
                menu.MenuItems.Add(this.ciSeparator5);

            if (this.ShowMarkUsedMenuItem) menu.MenuItems.Add(this.ciMarkUsed);
			if (this.ShowRemoveUnusedMenuItem) menu.MenuItems.Add(this.ciRemoveUnused);
			
			// The designer's menu provider is attached after the items are in place.
			StiMenuProvider.AddMenuProviderToMenu(menu, this.Designer.MenuProvider);
			
			return menu;
		}
		
		/// <summary>
		/// Builds the New drop-down. Items are added by flag alone, because DictionaryCheck has
		/// already hidden those that do not fit the selection. ciSeparator2 is added only when at
		/// least one creation item above it and at least one category or variable item below it are
		/// allowed.
		/// </summary>
		private ContextMenu GetNewMenu()
		{
			ContextMenu menu = new ContextMenu();
			if (this.ShowConnectionNewMenuItem)
            {
                menu.MenuItems.Add(this.ciDatabaseNew);
                menu.MenuItems.Add(this.ciSeparator1);
            }
            if (this.ShowDataSourceNewMenuItem) menu.MenuItems.Add(this.ciDataSourceNew);
			if (this.ShowRelationNewMenuItem) menu.MenuItems.Add(this.ciRelationNew);			
			if (this.ShowColumnNewMenuItem) menu.MenuItems.Add(this.ciColumnNew);
			if (this.ShowCalcColumnNewMenuItem) menu.MenuItems.Add(this.ciCalcColumnNew);
			if (this.ShowDataParameterNewMenuItem) menu.MenuItems.Add(this.ciDataParameterNew);
            if (this.ShowDataSourceNewMenuItem || this.ShowRelationNewMenuItem ||
                this.ShowColumnNewMenuItem || this.ShowCalcColumnNewMenuItem)
            {
                if (this.ShowCategoryNewMenuItem || this.ShowVariableNewMenuItem)
                    menu.MenuItems.Add(this.ciSeparator2);
            }
            
            if (this.ShowCategoryNewMenuItem) menu.MenuItems.Add(this.ciCategoryNew);
            if (this.ShowVariableNewMenuItem) menu.MenuItems.Add(this.ciVariableNew);

			StiMenuProvider.AddMenuProviderToMenu(menu, this.Designer.MenuProvider);
			
			return menu;
		}

        /// <summary>
        /// Refills the tree's context menu on each popup in six groups: connection, creation items,
        /// category and variable, View Data, Edit/Properties/Delete, and expand/collapse. The
        /// separators after View Data and after the edit group depend on the items' current Visible
        /// state from DictionaryCheck, so a group hidden for the selection leaves no separator
        /// behind.
        /// </summary>
        private void ProcessContextMenu(ContextMenu menu)
        {
            menu.MenuItems.Clear();
            if (this.ShowConnectionNewMenuItem)
            {
                menu.MenuItems.Add(this.ciDatabaseNew);
                menu.MenuItems.Add(this.ciSeparator1);
            }
            if (this.ShowDataSourceNewMenuItem) menu.MenuItems.Add(this.ciDataSourceNew);
            if (this.ShowRelationNewMenuItem) menu.MenuItems.Add(this.ciRelationNew);
            if (this.ShowColumnNewMenuItem) menu.MenuItems.Add(this.ciColumnNew);
            if (this.ShowCalcColumnNewMenuItem) menu.MenuItems.Add(this.ciCalcColumnNew);
            if (this.ShowDataParameterNewMenuItem) menu.MenuItems.Add(this.ciDataParameterNew);

            if (this.ShowDataSourceNewMenuItem || this.ShowRelationNewMenuItem ||
                this.ShowColumnNewMenuItem || this.ShowCalcColumnNewMenuItem)
            {
                menu.MenuItems.Add(this.ciSeparator2);
            }

            if (this.ShowCategoryNewMenuItem) menu.MenuItems.Add(this.ciCategoryNew);
            if (this.ShowVariableNewMenuItem) menu.MenuItems.Add(this.ciVariableNew);

            if (this.ShowCategoryNewMenuItem || this.ShowVariableNewMenuItem)
            {
                menu.MenuItems.Add(this.ciSeparator3);                
            }

            if (this.ShowViewDataMenuItem) menu.MenuItems.Add(this.ciViewData);

            if (this.ShowViewDataMenuItem && this.ciViewData.Visible)
            {
                menu.MenuItems.Add(ciSeparator4);
            }

            if (this.ShowEditMenuItem) menu.MenuItems.Add(this.ciEdit);
            if (this.ShowPropertiesMenuItem) menu.MenuItems.Add(this.ciProperties);
            if (this.ShowDeleteMenuItem) menu.MenuItems.Add(this.ciDelete);
            
            if ((this.ShowPropertiesMenuItem && this.ciProperties.Visible)||
                (this.ShowEditMenuItem && this.ciEdit.Visible) ||
                (this.ShowDeleteMenuItem && this.ciDelete.Visible))
            {
                menu.MenuItems.Add(this.ciSeparator5);
            }

            if (this.ShowExpandAllMenuItem) menu.MenuItems.Add(this.ciExpandAll);
            if (this.ShowCollapseAllMenuItem) menu.MenuItems.Add(this.ciCollapseAll);

            StiMenuProvider.AddMenuProviderToMenu(menu, this.Designer.MenuProvider);
        }        
		#endregion

        #region Methods.Localize
        /// <summary>
        /// Reapplies localized texts after a language change. The Actions button is measured and
        /// resized again, tooltips and menu texts are reset where the controls exist, and the tree
        /// is rebuilt. Several handlers recognise group nodes by comparing Text with localized
        /// strings, so the rebuild lets the tree follow the new language.
        /// </summary>
        public override void Localize()
        {
            base.Localize();

            using (Graphics g = this.btActions.CreateGraphics())
            {
                // The same sizing rule as in CreateToolbar: text width plus 20 pixels.
                int width = (int)g.MeasureString(StiLocalization.Get("FormDictionaryDesigner", "Actions"), this.btActions.Font).Width;
                if (this.btActions != null)
                    this.btActions.Size = new Size(20 + width, 22);
            }

            if (this.btActions != null) this.btActions.Text = StiLocalization.Get("FormDictionaryDesigner", "Actions");
            
            if (this.btActions != null)
                this.Designer.ToolTip.SetToolTip(this.btActions, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Actions")));

            if (this.btNew != null)
                this.Designer.ToolTip.SetToolTip(this.btNew, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "NewItem")));
            
            if (this.btEdit != null)
                this.Designer.ToolTip.SetToolTip(this.btEdit, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditEdit")));
            
            if (this.btDelete != null)
                this.Designer.ToolTip.SetToolTip(this.btDelete, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditDelete")));
            
            if (this.btUp != null)
                this.Designer.ToolTip.SetToolTip(this.btUp, StiHint.CreateHint(StiLocalization.Get("Buttons", "Up")));
            
            if (this.btDown != null)
                this.Designer.ToolTip.SetToolTip(this.btDown, StiHint.CreateHint(StiLocalization.Get("Buttons", "Down")));

            if (this.btSortItems != null)
                this.Designer.ToolTip.SetToolTip(this.btSortItems, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "SortItems")));

            if (this.ciDictNew != null) this.ciDictNew.Text = StiLocalization.Get("FormDictionaryDesigner", "DictionaryNew");
            
            if (this.ciDictOpen != null) this.ciDictOpen.Text = StiLocalization.Get("FormDictionaryDesigner", "DictionaryOpen");
            
            if (this.ciDictSave != null) this.ciDictSave.Text = StiLocalization.Get("FormDictionaryDesigner", "DictionarySaveAs");
            
            if (this.ciDictMerge != null) this.ciDictMerge.Text = StiLocalization.Get("FormDictionaryDesigner", "DictionaryMerge");
            
            if (this.ciDictXmlMerge != null) this.ciDictXmlMerge.Text = StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema");
            
            if (this.ciDictXmlExport != null) this.ciDictXmlExport.Text = StiLocalization.Get("MainMenu", "menuFileExportXMLSchema");
            
            if (this.ciDictXmlImport != null) this.ciDictXmlImport.Text = StiLocalization.Get("MainMenu", "menuFileImportXMLSchema");
            
            if (this.ciDatabaseNew != null) this.ciDatabaseNew.Text = StiLocalization.Get("MainMenu", "menuEditConnectionNew");
            
            if (this.ciDataSourceNew != null) this.ciDataSourceNew.Text = StiLocalization.Get("MainMenu", "menuEditDataSourceNew");
            
            if (this.ciColumnNew != null) this.ciColumnNew.Text = StiLocalization.Get("MainMenu", "menuEditColumnNew");
            
            if (this.ciCalcColumnNew != null) this.ciCalcColumnNew.Text = StiLocalization.Get("MainMenu", "menuEditCalcColumnNew");
            
            if (this.ciDataParameterNew != null) this.ciDataParameterNew.Text = StiLocalization.Get("MainMenu", "menuEditDataParameterNew");
            
            if (this.ciRelationNew != null) this.ciRelationNew.Text = StiLocalization.Get("MainMenu", "menuEditRelationNew");
            
            if (this.ciDataSourcesNew != null) this.ciDataSourcesNew.Text = StiLocalization.Get("MainMenu", "menuEditDataSourcesNew");
            
            if (this.ciRelationsImport != null) this.ciRelationsImport.Text = StiLocalization.Get("MainMenu", "menuEditImportRelations");
            
            if (this.ciSynchronize != null) this.ciSynchronize.Text = StiLocalization.Get("MainMenu", "menuEditSynchronize");
            
            if (this.ciViewData != null) this.ciViewData.Text = StiLocalization.Get("MainMenu", "menuEditViewData");
            
            if (this.ciCategoryNew != null) this.ciCategoryNew.Text = StiLocalization.Get("MainMenu", "menuEditCategoryNew");
            
            if (this.ciVariableNew != null) this.ciVariableNew.Text = StiLocalization.Get("MainMenu", "menuEditVariableNew");
            
            if (this.ciEdit != null) this.ciEdit.Text = StiLocalization.Get("MainMenu", "menuEditEdit");
            
            if (this.ciProperties != null) this.ciProperties.Text = StiLocalization.Get("Panels", "Properties");
            
            if (this.ciDelete != null) this.ciDelete.Text = StiLocalization.Get("MainMenu", "menuEditDelete");

            if (this.ciMarkUsed != null) this.ciMarkUsed.Text = StiLocalization.Get("FormDictionaryDesigner", "MarkUsedItems");
            
            if (this.ciRemoveUnused != null) this.ciRemoveUnused.Text = StiLocalization.Get("MainMenu", "menuEditRemoveUnused");
            
            if (this.ciExpandAll != null) this.ciExpandAll.Text = StiLocalization.Get("Report", "ExpandAll");
            
            if (this.ciCollapseAll != null) this.ciCollapseAll.Text = StiLocalization.Get("Report", "CollapseAll");
            
            if (this.cbCreateField != null) this.cbCreateField.Text = StiLocalization.Get("PropertyMain", "CreateFieldOnDoubleClick");
            
            if (this.cbCreateLabel != null) this.cbCreateLabel.Text = StiLocalization.Get("PropertyMain", "CreateLabel");
            
            if (this.cbUseAliases != null) this.cbUseAliases.Text = StiLocalization.Get("PropertyMain", "UseAliases");
            
            if (dictionaryControl != null) this.dictionaryControl.Build(this.Report);
        }
        #endregion

		#region Methods
		/// <summary>
		/// Sets up the panel, and the order matters. base.Init runs before anything that uses
		/// this.Designer. The toolbar and menus are built before DictionaryCheck, which touches
		/// their items. dictionaryControl is created before the check boxes, whose first Checked
		/// assignment can trigger BuildDictionary.
		/// </summary>
		public override void Init(StiDesigner designer)
		{
            base.Init(designer);
            
            CreateToolbar();
			CreateMenu();

            this.DockingControl.Image = StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Panels.Dictionary.bmp");

            this.dictionaryControl = new StiDictionaryControl();
            // The tree uses the same NodesMemory object as the designer.
            this.dictionaryControl.NodesMemory = designer.NodesMemory;
            this.dictionaryControl.CanBuildDatabase = true;
            this.dictionaryControl.CanBuildParameters = true;
            this.dictionaryControl.tvData.AllowDrop = true;
            this.dictionaryControl.CanDragDrop = true;
            this.dictionaryControl.Dock = DockStyle.Fill;
            this.dictionaryControl.Designer = designer;

            // Wires the context menu popup, double click, selection, the three drag events and key
            // handling. tvData must already provide a ContextMenu at this point.
            this.dictionaryControl.tvData.ContextMenu.Popup += new System.EventHandler(this.tvData_Popup);
			this.dictionaryControl.tvData.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			this.dictionaryControl.tvData.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DictionaryAfterSelect);
            this.dictionaryControl.tvData.DragDrop += new DragEventHandler(this.tvData_DragDrop);
            this.dictionaryControl.tvData.DragOver += new DragEventHandler(this.tvData_DragOver);
            this.dictionaryControl.tvData.DragEnter += new DragEventHandler(this.tvData_DragEnter);

            this.dictionaryControl.tvData.KeyDown += new KeyEventHandler(this.tvKeyDown);
            // DictionaryCheck runs once before any node is selected, which disables or hides the
            // items that depend on the selection.
            DictionaryCheck();

            // The designer's RefreshDictionary event is routed to OnRefreshDictionary.
            designer.RefreshDictionary += new System.EventHandler(this.OnRefreshDictionary);
            
            Panel panel = null;
            #region checkBoxes
            if (this.ShowCreateFieldOnDoubleClick || this.ShowCreateLabel || this.ShowUseAliases)
            {
                panel = new Panel();
                // The panel height grows by 16 pixels for each visible check box. Example: two
                // flags set to true give 32.
                panel.Height = 0;
                if (this.ShowCreateFieldOnDoubleClick)
                {
                    panel.Height += 16;
                }
                if (this.ShowCreateLabel)
                {
                    panel.Height += 16;
                }
                if (this.ShowUseAliases)
                {
                    panel.Height += 16;
                }
                panel.Dock = DockStyle.Bottom;

                //cbUseAliases
                this.cbUseAliases = new CheckBox();
                this.cbUseAliases.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
                this.cbUseAliases.Checked = this.Designer.UseAliases;
                this.cbUseAliases.Left = 4;
                this.cbUseAliases.Top = 1;
                this.cbUseAliases.Width = 100;
                this.cbUseAliases.Height = 16;
                // All three boxes dock at the top of the panel. WinForms docks from the back of
                // the z-order, so when all three are present, the last one added, cbCreateField,
                // is topmost and cbUseAliases is lowest.
                this.cbUseAliases.Dock = DockStyle.Top;
                this.cbUseAliases.Text = StiLocalization.Get("PropertyMain", "UseAliases");
                if (this.ShowUseAliases) panel.Controls.Add(this.cbUseAliases);

                //cbCreateLabel
                this.cbCreateLabel = new CheckBox();
                this.cbCreateLabel.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
                this.cbCreateLabel.Checked = this.Designer.CreateLabel;
                this.cbCreateLabel.Left = 4;
                this.cbCreateLabel.Top = 1;
                this.cbCreateLabel.Width = 100;
                this.cbCreateLabel.Height = 16;
                this.cbCreateLabel.Dock = DockStyle.Top;
                this.cbCreateLabel.Text = StiLocalization.Get("PropertyMain", "CreateLabel");
                if (this.ShowCreateLabel) panel.Controls.Add(this.cbCreateLabel);

                //cbCreateField
                this.cbCreateField = new CheckBox();
                this.cbCreateField.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
                this.cbCreateField.Checked = this.Designer.CreateFieldOnDoubleClick;
                this.cbCreateField.Left = 4;
                this.cbCreateField.Top = 1;
                this.cbCreateField.Width = 100;
                this.cbCreateField.Height = 16;
                this.cbCreateField.Dock = DockStyle.Top;
                this.cbCreateField.Text = StiLocalization.Get("PropertyMain", "CreateFieldOnDoubleClick");
                if (this.ShowCreateFieldOnDoubleClick) panel.Controls.Add(this.cbCreateField);
            }
            #endregion

            // dictionaryControl, docked Fill, is added before the toolbar and the panel. It is
            // therefore docked after them and takes the space that the top toolbar and the bottom
            // check-box panel leave.
            this.DockingControl.Controls.Add(this.dictionaryControl);
            
			this.DockingControl.Controls.Add(this.ToolBar);
            if (this.ShowCreateFieldOnDoubleClick || this.ShowCreateLabel || this.ShowUseAliases) this.DockingControl.Controls.Add(panel);
		}

		/// <summary>
		/// base.Dispose runs first. Then the image lists, the toolbar, the buttons and most of the
		/// menu items are each passed to DisposeComponent, and their fields are cleared.
		/// </summary>
		public override void Dispose()
		{
            base.Dispose();
			#region DisposeComponents
			DisposeComponent(this.ilMenu);
			this.ilMenu = null;

			DisposeComponent(this.ilToolBar);
			this.ilToolBar = null;

			DisposeComponent(this.ToolBar);
			this.ToolBar = null;

			DisposeComponent(this.btActions);
			this.btActions = null;

			DisposeComponent(this.btNew);
			this.btNew = null;

			DisposeComponent(this.btEdit);
			this.btEdit = null;

			DisposeComponent(this.btDelete);
			this.btDelete = null;
			
			DisposeComponent(this.btUp);
			this.btUp = null;
			
			DisposeComponent(this.btDown);
			this.btDown = null; 

			DisposeComponent(this.btSortItems);
			this.btSortItems = null;
            
            DisposeComponent(this.ciDictXmlMerge);
            this.ciDictXmlMerge = null;

			DisposeComponent(this.ciDictXmlExport);
			this.ciDictXmlExport = null;

			DisposeComponent(this.ciDictXmlImport);
			this.ciDictXmlImport = null;

            DisposeComponent(this.ciDictSave);
            this.ciDictSave = null;

            DisposeComponent(this.ciDictMerge);
            this.ciDictMerge = null;

			DisposeComponent(this.ciDictOpen);
			this.ciDictOpen = null;

			DisposeComponent(this.ciDictNew);
			this.ciDictNew = null;

			DisposeComponent(this.ciDatabaseNew);
			this.ciDatabaseNew = null;

			DisposeComponent(this.ciDataSourceNew);
			this.ciDataSourceNew = null;

			DisposeComponent(this.ciColumnNew);
			this.ciColumnNew = null;

			DisposeComponent(this.ciRelationNew);
			this.ciRelationNew = null;

			DisposeComponent(this.ciDataSourcesNew);
			this.ciDataSourcesNew = null;

			DisposeComponent(this.ciRelationsImport);
			this.ciRelationsImport = null;

			DisposeComponent(this.ciSynchronize);
			this.ciSynchronize = null;

			DisposeComponent(this.ciViewData);
			this.ciViewData = null;

            DisposeComponent(this.ciCategoryNew);
            this.ciCategoryNew = null;

            DisposeComponent(this.ciVariableNew);
            this.ciVariableNew = null;

			DisposeComponent(this.ciEdit);
			this.ciEdit = null;

			DisposeComponent(this.ciProperties);
			this.ciProperties = null;
			
			DisposeComponent(this.ciDelete);
			this.ciDelete = null;

            DisposeComponent(this.ciRemoveUnused);
            this.ciRemoveUnused = null;

			DisposeComponent(this.ciCalcColumnNew);
			this.ciCalcColumnNew = null;

			DisposeComponent(this.ciDataParameterNew);
			this.ciDataParameterNew = null;

            DisposeComponent(this.ciSeparator1);
            this.ciSeparator1 = null;

            DisposeComponent(this.ciSeparator2);
            this.ciSeparator2 = null;

            DisposeComponent(this.ciSeparator3);
            this.ciSeparator3 = null;

            DisposeComponent(this.ciSeparator4);
            this.ciSeparator4 = null;

            DisposeComponent(this.ciSeparator5);
            this.ciSeparator5 = null;

            DisposeComponent(this.ciExpandAll);
            this.ciExpandAll = null;

            DisposeComponent(this.ciCollapseAll);
            this.ciCollapseAll = null;
            #endregion
        }
        #endregion
    }
}

using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;


namespace ObtaFen.Panels
{
    /// <summary>
    /// Displays panel with dictionary.
    /// </summary>
    public sealed partial class StiDictionaryPanelService : StiPanelService
    {
        #region Properties.Service
        /// <summary>
        /// Gets or sets a value which indicates whether show panel's properties for column.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowPropertiesForDataColumn
        {
            // This class holds no fields. Every switch reads and writes the static
            // StiOptions.Designer.Panels.Dictionary settings, so all instances of this service
            // share one value per switch. Setting a switch on one instance changes what every
            // other instance and any direct StiOptions reader sees.
            get => StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataColumn;
            // The value is stored in the shared options, not in this service. Nothing here raises
            // a change notification or refreshes the panel, so a change shows only where the panel
            // reads the option again. DefaultValue(true) above is metadata only. The real starting
            // value is whatever StiOptions holds, and serializers may skip writing a value equal
            // to true.
            set => StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataColumn = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show panel's properties for relation.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowPropertiesForDataRelation
        {
            // This forwards to the shared options like the other switches, so instances cannot
            // differ in this setting.
            get => StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataRelation;
            set => StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataRelation = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show panel's properties for parameter.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowPropertiesForDataParameter
        {
            // The getter returns the current shared option, which may already have been changed by
            // code that writes StiOptions directly.
            get => StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataParameter;
            set => StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataParameter = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show panel's properties for connection.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowPropertiesForDataConnection
        {
            // The connection switches live in the same dictionary options group as the other data
            // items.
            get => StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataConnection;
            set => StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataConnection = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show panel's properties for data transformation.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowPropertiesForDataTransformation
        {
            // Properties, edit and delete each have their own data transformation switch, and each
            // must be set on its own.
            get => StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataTransformation;
            set => StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataTransformation = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show edit option for variable.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowEditForVariable
        {
            // The edit switches are separate from the delete switches. Hiding edit for variables
            // leaves ShowDeleteForVariable unchanged.
            get => StiOptions.Designer.Panels.Dictionary.ShowEditForVariable;
            set => StiOptions.Designer.Panels.Dictionary.ShowEditForVariable = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show edit option for resource.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowEditForResource
        {
            // This hides editing for resources only. ShowSaveResource and ShowDeleteForResource
            // keep their own values.
            get => StiOptions.Designer.Panels.Dictionary.ShowEditForResource;
            set => StiOptions.Designer.Panels.Dictionary.ShowEditForResource = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show edit option for data source.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowEditForDataSource
        {
            // Data sources and business objects have separate edit switches, so turning off one
            // leaves the other visible.
            get => StiOptions.Designer.Panels.Dictionary.ShowEditForDataSource;
            set => StiOptions.Designer.Panels.Dictionary.ShowEditForDataSource = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show edit option for business object.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowEditForBusinessObject
        {
            // This is independent of ShowEditForDataSource and keeps its own value in the shared
            // options.
            get => StiOptions.Designer.Panels.Dictionary.ShowEditForBusinessObject;
            set => StiOptions.Designer.Panels.Dictionary.ShowEditForBusinessObject = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show edit option for data column.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowEditForDataColumn
        {
            // Column editing is switched apart from the column property view, which
            // ShowPropertiesForDataColumn controls.
            get => StiOptions.Designer.Panels.Dictionary.ShowEditForDataColumn;
            set => StiOptions.Designer.Panels.Dictionary.ShowEditForDataColumn = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show edit option for data relation.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowEditForDataRelation
        {
            // Relation editing is switched apart from ShowRelationNewMenuItem, so creating
            // relations can stay visible while editing is hidden.
            get => StiOptions.Designer.Panels.Dictionary.ShowEditForDataRelation;
            set => StiOptions.Designer.Panels.Dictionary.ShowEditForDataRelation = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show edit option for data parameter.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowEditForDataParameter
        {
            // This matches ShowPropertiesForDataParameter and ShowDeleteForDataParameter but is
            // stored separately from both.
            get => StiOptions.Designer.Panels.Dictionary.ShowEditForDataParameter;
            set => StiOptions.Designer.Panels.Dictionary.ShowEditForDataParameter = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show edit option for connection.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowEditForDataConnection
        {
            // The name says connection, in keeping with ShowConnectionNewMenuItem and its older
            // alias.
            get => StiOptions.Designer.Panels.Dictionary.ShowEditForDataConnection;
            set => StiOptions.Designer.Panels.Dictionary.ShowEditForDataConnection = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show edit option for data transformation.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowEditForDataTransformation
        {
            // This is the last of the per item edit switches. Each delete switch below pairs with
            // one of them.
            get => StiOptions.Designer.Panels.Dictionary.ShowEditForDataTransformation;
            set => StiOptions.Designer.Panels.Dictionary.ShowEditForDataTransformation = value;
        }


        /// <summary>
        /// Gets or sets a value which indicates whether show delete option for variable.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDeleteForVariable
        {
            // The delete switches act per item kind. ShowDeleteButton is a separate toolbar switch
            // with its own value.
            get => StiOptions.Designer.Panels.Dictionary.ShowDeleteForVariable;
            set => StiOptions.Designer.Panels.Dictionary.ShowDeleteForVariable = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show delete option for resource.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDeleteForResource
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDeleteForResource;
            set => StiOptions.Designer.Panels.Dictionary.ShowDeleteForResource = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show delete option for data source.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDeleteForDataSource
        {
            // This does not affect ShowDeleteForBusinessObject, although both kinds may appear
            // together in the panel.
            get => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataSource;
            set => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataSource = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show delete option for business object.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDeleteForBusinessObject
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDeleteForBusinessObject;
            set => StiOptions.Designer.Panels.Dictionary.ShowDeleteForBusinessObject = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show delete option for data column.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDeleteForDataColumn
        {
            // Column deletion is switched apart from column editing and the column property view.
            get => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataColumn;
            set => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataColumn = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show delete option for data relation.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDeleteForDataRelation
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataRelation;
            set => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataRelation = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show delete option for data parameter.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDeleteForDataParameter
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataParameter;
            set => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataParameter = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show delete option for connection.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDeleteForDataConnection
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataConnection;
            // The connection delete switch is independent of the connection new menu item and its
            // alias.
            set => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataConnection = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show delete option for data transformation.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDeleteForDataTransformation
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataTransformation;
            // This completes the per item delete switches. All of them read true at start only if
            // the shared options default to true.
            set => StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataTransformation = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show Use Aliases option.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowUseAliases
        {
            // This only shows or hides the Use Aliases option. The option's own value is kept
            // elsewhere and is untouched here.
            get => StiOptions.Designer.Panels.Dictionary.ShowUseAliases;
            set => StiOptions.Designer.Panels.Dictionary.ShowUseAliases = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show Create Field on Double Click option.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowCreateFieldOnDoubleClick
        {
            // This hides the Create Field on Double Click option. It does not set whether double
            // click creates a field.
            get => StiOptions.Designer.Panels.Dictionary.ShowCreateFieldOnDoubleClick;
            set => StiOptions.Designer.Panels.Dictionary.ShowCreateFieldOnDoubleClick = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show ToolBar's Search item.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowSearch
        {
            // Search has its own switch, separate from ShowActionsButton and the other toolbar
            // buttons.
            get => StiOptions.Designer.Panels.Dictionary.ShowSearch;
            set => StiOptions.Designer.Panels.Dictionary.ShowSearch = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show Create Label option.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowCreateLabel
        {
            // This hides the Create Label option only. The behaviour behind that option is stored
            // elsewhere.
            get => StiOptions.Designer.Panels.Dictionary.ShowCreateLabel;
            set => StiOptions.Designer.Panels.Dictionary.ShowCreateLabel = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show ToolBar's Actions item.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowActionsButton
        {
            // The Actions item has its own switch. The menu item switches below do not depend on
            // it here.
            get => StiOptions.Designer.Panels.Dictionary.ShowActionsButton;
            set => StiOptions.Designer.Panels.Dictionary.ShowActionsButton = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show create button.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowNewButton
        {
            // The New button is switched apart from the New menu items, which each have their own
            // switch below.
            get => StiOptions.Designer.Panels.Dictionary.ShowNewButton;
            set => StiOptions.Designer.Panels.Dictionary.ShowNewButton = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show delete button.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDeleteButton
        {
            // This toolbar switch does not change any ShowDeleteFor switch. Those act per item
            // kind.
            get => StiOptions.Designer.Panels.Dictionary.ShowDeleteButton;
            set => StiOptions.Designer.Panels.Dictionary.ShowDeleteButton = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show edit button.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowEditButton
        {
            // This toolbar switch does not change any ShowEditFor switch. Those act per item kind.
            get => StiOptions.Designer.Panels.Dictionary.ShowEditButton;
            set => StiOptions.Designer.Panels.Dictionary.ShowEditButton = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show save resource option.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowSaveResource
        {
            // Saving a resource is switched apart from editing or deleting one.
            get => StiOptions.Designer.Panels.Dictionary.ShowSaveResource;
            set => StiOptions.Designer.Panels.Dictionary.ShowSaveResource = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show move Up button.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowUpButton
        {
            // The Up and Down buttons have separate switches, so one can be hidden while the other
            // stays.
            get => StiOptions.Designer.Panels.Dictionary.ShowUpButton;
            set => StiOptions.Designer.Panels.Dictionary.ShowUpButton = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show panel's Down button.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDownButton
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDownButton;
            set => StiOptions.Designer.Panels.Dictionary.ShowDownButton = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show SortItems button.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowSortItemsButton
        {
            // Sorting is switched apart from the Up and Down buttons.
            get => StiOptions.Designer.Panels.Dictionary.ShowSortItemsButton;
            set => StiOptions.Designer.Panels.Dictionary.ShowSortItemsButton = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - Merge xml dictionary.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDictXmlMergeMenuItem
        {
            // The xml dictionary menu items for merge, export and import each have their own
            // switch. They are separate from the plain dictionary Save, Merge and Open items
            // below.
            get => StiOptions.Designer.Panels.Dictionary.ShowDictXmlMergeMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowDictXmlMergeMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - Save xml dictionary.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDictXmlExportMenuItem
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDictXmlExportMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowDictXmlExportMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - Open xml dictionary.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDictXmlImportMenuItem
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDictXmlImportMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowDictXmlImportMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - Dictionary Save.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDictSaveMenuItem
        {
            // This is stored apart from ShowDictXmlExportMenuItem, so the two save items can be
            // shown or hidden separately.
            get => StiOptions.Designer.Panels.Dictionary.ShowDictSaveMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowDictSaveMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - Dictionary Merge.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDictMergeMenuItem
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDictMergeMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowDictMergeMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - Dictionary Open.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDictOpenMenuItem
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDictOpenMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowDictOpenMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - Dictionary New.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDictNewMenuItem
        {
            // Creating a new dictionary is switched apart from the New button and from the per
            // item New menu items.
            get => StiOptions.Designer.Panels.Dictionary.ShowDictNewMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowDictNewMenuItem = value;
        }

        /// <summary>
        /// This alias keeps no value of its own. Both accessors forward to
        /// ShowConnectionNewMenuItem, so reading or writing either name reaches the same stored
        /// switch. Because it forwards through the public property rather than to the options
        /// directly, any later change to that property applies here too. It has no StiServiceParam
        /// or DefaultValue attribute, so only the new name is treated as a service parameter.
        /// </summary>
        [System.Obsolete("Please use property 'ShowConnectionNewMenuItem'.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        // Old name for compatibility.
        public bool ShowDatabaseNewMenuItem
        {
            // The getter reads the new property, so it always reports the same value as
            // ShowConnectionNewMenuItem.
            get => ShowConnectionNewMenuItem;
            // The setter writes through the new property. Setting this and then
            // ShowConnectionNewMenuItem leaves the last value written.
            set => ShowConnectionNewMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - Connection New. 
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowConnectionNewMenuItem
        {
            // ShowDatabaseNewMenuItem forwards here, so writes through the old name change this
            // value too.
            get => StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - Data Transformation New. 
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDataTransformationNewMenuItem
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDataTransformationNewMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowDataTransformationNewMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - Relation New.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowRelationNewMenuItem
        {
            // This hides only the New menu item for relations. Editing and deleting relations keep
            // their own switches.
            get => StiOptions.Designer.Panels.Dictionary.ShowRelationNewMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowRelationNewMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - DataSource New.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowDataSourceNewMenuItem
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;
            set => StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether show MenuItem - BusinessObject New.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Core)]
        public bool ShowBusinessObjectNewMenuItem
        {
            get => StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem;
            // Like every switch here, this forwards to the shared options and keeps no value in
            // the service.
            set => StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem = value;
        }
        #endregion
    }
}

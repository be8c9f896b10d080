/*
 * Declares the data dictionary panel of the WPF report designer as a designer panel service: the
 * fields that hold its toolbar, drop-down menus, context menu, no-data view and drag state, and
 * the settings it exposes. Each public Show* setting has no storage of its own and reads and
 * writes the like-named switch under StiOptions.Designer.Panels.Dictionary, so its value is shared
 * designer state rather than instance state. The constructor restores the dictionary sort order
 * from stored settings into CurrentSort. IsEmptyDictionary reports whether the current report's
 * dictionary has nothing in its five main collections. The class is partial, so these fields and
 * properties are shared with the other parts that build and drive the panel.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Animation;
using Stimulsoft.Report.WpfDesign.Helpers;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Image = System.Windows.Controls.Image;

namespace Stimulsoft.Report.WpfDesign
{
    [StiServiceBitmap(typeof(StiWpfDictionaryPanelService), "Stimulsoft.Report.WpfDesign.ImagesLight.Actions.Dictionary.png",
        null, "Stimulsoft.Report.WpfDesign.ImagesDark.Actions.Dictionary.png")]
    public partial class StiWpfDictionaryPanelService : StiWpfPanelService
    {
        #region Fields

        /// <summary>
        /// Every control field in this region starts null, and the constructor below assigns none
        /// of them, so any code that reads one must run after that control has been created and
        /// stored here.
        /// </summary>
        private StiNoDataControl noDataControl;
        private StiLinkButton buttonShowMore;

        /// <summary>
        /// panelContent is a Grid, so anything placed in it is positioned by its rows and columns;
        /// dropFilesControl is held as a separate field next to it.
        /// </summary>
        private Grid panelContent;
        private StiDictionaryDropFilesControl dropFilesControl;
        /// <summary>
        /// The toolbar is a StackPanel; btActions and btNew are StiMenu drop-downs, while the
        /// buttons further down are plain StiButton3 instances, a different type with a different
        /// click model.
        /// </summary>
        private StackPanel ToolBar;
        private StiMenu btActions;
        private StiMenu btNew;

        /// <summary>
        /// btActionsItem is a RibbonMenuItem2, whereas btNewItem is a RibbonMenuItem whose caption
        /// sits in its own TextBlock field, btNewItemLabel, so that caption can be reached without
        /// searching the item's content.
        /// </summary>
        private RibbonMenuItem2 btActionsItem;

        private RibbonMenuItem btNewItem;
        private TextBlock btNewItemLabel;

        /// <summary>
        /// Five toolbar buttons held as fields so their enabled or visible state can be changed
        /// after they are built.
        /// </summary>
        private StiButton3 btEdit;
        private StiButton3 btDelete;
        private StiButton3 btUp;
        private StiButton3 btDown;
        private StiButton3 btSettings;

        /// <summary>
        /// The mi fields are menu items; a parallel ci set follows under ciEditMenu. Each of the
        /// ten mi...New items (database, database from resource, business object, column,
        /// calculated column, relation, category, variable, resource, data parameter) has a ci twin
        /// of the same name, so a new kind of entry is normally mirrored in both sets.
        /// </summary>
        private StiMenuItem miDictNew;
        private StiMenuItem miDictOpen;
        private StiMenuItem miDictMerge;
        private StiMenuItem miDictSave;
        private StiMenuItem miDictXmlMerge;
        private StiMenuItem miDictXmlExport;
        private StiMenuItem miDictXmlImport;
        /// <summary>
        /// miSynchronize, miMarkUsed and miRemoveUnused have no ci counterpart; they exist only in
        /// the mi set.
        /// </summary>
        private StiMenuItem miSynchronize;
        private StiMenuItem miMarkUsed;
        private StiMenuItem miRemoveUnused;
        private StiMenuItem miDatabaseNew;
        private StiMenuItem miDatabaseNewFromResource;
        private StiMenuItem miBusinessObjectNew;
        private StiMenuItem miColumnNew;
        private StiMenuItem miCalcColumnNew;
        private StiMenuItem miRelationNew;
        private StiMenuItem miCategoryNew;
        private StiMenuItem miVariableNew;
        private StiMenuItem miResourceNew;
        private StiMenuItem miDataParameterNew;

        /// <summary>
        /// ciEditMenu is a StiContextMenu; the ci fields after it are its entries, held
        /// individually so each can be shown, hidden or enabled on its own.
        /// </summary>
        private StiContextMenu ciEditMenu;
        private StiMenuItem ciDatabaseNew;
        private StiMenuItem ciDatabaseNewFromResource;
        private StiMenuItem ciBusinessObjectNew;
        private StiMenuItem ciColumnNew;
        private StiMenuItem ciCalcColumnNew;
        private StiMenuItem ciRelationNew;
        private StiMenuItem ciCategoryNew;
        private StiMenuItem ciVariableNew;
        private StiMenuItem ciResourceNew;
        private StiMenuItem ciDataParameterNew;
        /// <summary>
        /// Besides the mirrored New items, the ci set adds view-data, save-resource,
        /// make-this-relation-active, edit, properties, delete, expand-all and collapse-all
        /// entries, with two separators kept as fields so they can be toggled together with the
        /// items they divide.
        /// </summary>
        private StiMenuItemSeparator separatorViewData;
        private StiMenuItem ciViewData;
        private StiMenuItem ciSaveResource;
        private StiMenuItem ciMakeThisRelationActive;
        private StiMenuItemSeparator separatorMakeThisRelationActive;
        private StiMenuItem ciEdit;
        private StiMenuItem ciProperties;
        private StiMenuItem ciDelete;
        private StiMenuItem ciExpandAll;
        private StiMenuItem ciCollapseAll;
        /// <summary>
        /// Drag state lives on the instance so it outlives any single method call; both flags start
        /// false.
        /// </summary>
        private bool dragDropStart = false;

        private bool isDragVariables = false;

        /// <summary>
        /// dragElement is the StiTreeViewItem involved in a drag; it is null until assigned.
        /// </summary>
        private StiTreeViewItem dragElement;
        /// <summary>
        /// startPoint and oldCurrentPosition are WPF Point structs, so before any assignment they
        /// read as (0,0) rather than null, and an unset point cannot be told apart by value from a
        /// real one at the origin.
        /// </summary>
        private Point startPoint;
        private Point oldCurrentPosition;

        /// <summary>
        /// Two adorner fields, a general StiWpfSimpleAdorner and a StiWpfMoveVariablesAdorner; both
        /// are null until created.
        /// </summary>
        private StiWpfSimpleAdorner simpleAdorner;
        private StiWpfMoveVariablesAdorner arrowAnimation;

        /// <summary>
        /// Tree item kept next to arrowAnimation; null until assigned.
        /// </summary>
        private StiTreeViewItem arrowAnimationItem;

        /// <summary>
        /// Starts true, unlike the drag flags above, which start false.
        /// </summary>
        private bool isShowMore = true;

        #endregion

        #region Properties
        /// <summary>
        /// None of the Show* properties below has a backing field: get and set go straight to the
        /// like-named option under StiOptions.Designer.Panels.Dictionary, so writing one through
        /// this panel changes the shared option for every reader of it. DefaultValue(true) only
        /// tells designers and serializers what the default is; it never assigns the value.
        /// Browsable(false) keeps the property out of property grids.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForVariable;
            }
            set
            {
                // No check or change notification happens here; the new value simply replaces the
                // shared option, and nothing on this instance is refreshed by the assignment
                // itself.
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForVariable = value;
            }
        }

        /// <summary>
        /// Same pass-through pattern as ShowPropertiesForVariable, aimed at the data source option.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataSource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataSource;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataSource = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForBusinessObject
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForBusinessObject;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForBusinessObject = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataColumn
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataColumn;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataColumn = value;
            }
        }

        /// <summary>
        /// The ShowPropertiesFor* group has seven members (variable, data source, business object,
        /// data column, data relation, data parameter, data connection); it has none for resources.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataRelation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataRelation;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataRelation = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataParameter
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataParameter;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataParameter = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataConnection
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataConnection;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataConnection = value;
            }
        }

        /// <summary>
        /// The ShowEditFor* group has eight members: the same seven kinds as ShowPropertiesFor*
        /// plus ShowEditForResource.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForVariable;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForVariable = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataSource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataSource;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataSource = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForBusinessObject
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForBusinessObject;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForBusinessObject = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataColumn
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataColumn;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataColumn = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataRelation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataRelation;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataRelation = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataParameter
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataParameter;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataParameter = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataConnection
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataConnection;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataConnection = value;
            }
        }

        /// <summary>
        /// Resource flag present here but absent from the ShowPropertiesFor* group above.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForResource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForResource;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForResource = value;
            }
        }

        /// <summary>
        /// The ShowDeleteFor* group mirrors ShowEditFor* with the same eight kinds, resource
        /// included.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForVariable;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForVariable = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataSource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataSource;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataSource = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForBusinessObject
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForBusinessObject;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForBusinessObject = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataColumn
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataColumn;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataColumn = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataRelation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataRelation;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataRelation = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataParameter
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataParameter;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataParameter = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataConnection
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataConnection;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataConnection = value;
            }
        }

        /// <summary>
        /// Last of the per-kind delete flags; the switches after it concern general features and
        /// toolbar or menu entries rather than one kind of dictionary entry.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForResource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForResource;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForResource = value;
            }
        }

        /// <summary>
        /// From here on the switches are not tied to one entry kind; they still forward to
        /// StiOptions in the same way.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowUseAliases
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowUseAliases;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowUseAliases = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCreateFieldOnDoubleClick
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCreateFieldOnDoubleClick;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCreateFieldOnDoubleClick = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCreateLabel
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCreateLabel;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCreateLabel = value;
            }
        }

        /// <summary>
        /// Toolbar flags: actions, new, delete, edit, up, down and sort items, each forwarding to
        /// its own option.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowActionsButton
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowActionsButton;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowActionsButton = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowNewButton
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowNewButton;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowNewButton = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteButton
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteButton;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteButton = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditButton
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditButton;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditButton = value;
            }
        }

        /// <summary>
        /// Switches for two single context actions; they forward to StiOptions like the rest and
        /// hold no value on this instance.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowMakeThisRelationActive
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowMakeThisRelationActive;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowMakeThisRelationActive = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowSaveResource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowSaveResource;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowSaveResource = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowUpButton
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowUpButton;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowUpButton = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDownButton
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDownButton;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDownButton = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowSortItemsButton
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowSortItemsButton;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowSortItemsButton = value;
            }
        }

        /// <summary>
        /// Two XML menu switches follow, for merge and export, each forwarding to its own option.
        /// </summary>
        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDictXmlMergeMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDictXmlMergeMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDictXmlMergeMenuItem = value;
            }
        }

        [StiServiceParam, System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDictXmlExportMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDictXmlExportMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDictXmlExportMenuItem = value;
            }
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Plain auto-property with no initializer, so it is null until some code assigns it; it is
        /// internal, so only code in this assembly can read or set it.
        /// </summary>
        internal StiXmlDatabase MoveToResourceXmlDatabase { get; set; }

        /// <summary>
        /// Set by the constructor from stored settings, so it has a value as soon as the panel
        /// exists; later assignments replace it only in memory on this instance.
        /// </summary>
        internal StiDictionarySortOrder CurrentSort { get; set; }

        /// <summary>
        /// Public to read but privately set, so only code inside this class, in any of its partial
        /// parts, can assign it; it stays null until that happens.
        /// </summary>
        public StiWpfDictionaryControl DictionaryControl { get; private set; }
        #endregion

        #region Overrides Properties
        /// <summary>
        /// Computed on every read rather than stored: the localized caption is fetched and padded
        /// with one space on each side, so a caption of "Dictionary" yields " Dictionary ".
        /// </summary>
        public override string ServiceName => $" {StiLocalization.Get("Panels", "Dictionary")} ";
        #endregion

        #region Private Properties
        /// <summary>
        /// True only when all five counts below are zero; a report with one variable and nothing
        /// else gives false.
        /// </summary>
        private bool IsEmptyDictionary
        {
            get
            {
                // With no designer or no report attached, the panel is treated as empty rather
                // than failing, so callers can ask before a report is loaded.
                if (this.Designer == null || this.Designer.Report == null)
                    return true;

                var dictionary = this.Designer.Report.Dictionary;
                // The && chain stops at the first nonzero count, so with a non-empty Variables
                // collection the other four collections are not read; only these five collections
                // are counted.
                return dictionary.Variables.Count == 0 &&
                    dictionary.Databases.Count == 0 &&
                    dictionary.DataSources.Count == 0 &&
                    dictionary.BusinessObjects.Count == 0 &&
                    dictionary.Resources.Count == 0;
            }
        }
        #endregion

        /// <summary>
        /// Only CurrentSort is set here; every UI field is left null for other code to create.
        /// </summary>
        public StiWpfDictionaryPanelService()
        {
            // The stored integer under section "Designer", key "DictSortType", is cast straight to
            // StiDictionarySortOrder; a C# enum cast does not check range, so a stored number with
            // no matching member still becomes the CurrentSort value.
            this.CurrentSort = (StiDictionarySortOrder)StiSettings.GetInt("Designer", "DictSortType", 2, false);
        }
    }
}

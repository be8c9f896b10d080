/*
 * Exposes the designer's dictionary panel show/hide switches as service parameters on this panel
 * service. Each property passes its getter and setter straight to the matching static option under
 * StiOptions.Designer.Panels.Dictionary. No value is held on the instance, so a write through any
 * service instance changes the option for every other instance and every other reader, and a read
 * returns the latest write from anywhere. The attributes add metadata only: StiServiceParam marks
 * a service parameter, Browsable(false) keeps it out of property grids, and DefaultValue records a
 * default without assigning one. ShowDatabaseNewMenuItem is an alias that routes to
 * ShowConnectionNewMenuItem.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using System;
using System.ComponentModel;


namespace ObtaFen.Panels
{
    public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService
    {
        #region Properties.Wrappers
        /// <summary>
        /// Before any assignment, the getter returns whatever the static option currently holds.
        /// DefaultValue(true) does not set it, so keep the attribute matched to the option's real
        /// starting value whenever either one changes.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowEditForDataSource { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataSource; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataSource = value; }

        /// <summary>
        /// Uses the same forwarding pattern as the data source switch but is bound to its own
        /// option, so toggling business object editing leaves ShowEditForDataSource untouched.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowEditForBusinessObject { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForBusinessObject; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForBusinessObject = value; }

        /// <summary>
        /// Example: setting ShowEditForDataColumn = false on one service writes false into the
        /// static option, and a second service instance then reads false from this property without
        /// being touched.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowEditForDataColumn { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataColumn; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataColumn = value; }

        /// <summary>
        /// The getter and setter name the option directly, so renaming or removing that option
        /// breaks this line at compile time. That name is the only link between the wrapper and its
        /// setting.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowEditForDataRelation { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataRelation; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataRelation = value; }

        /// <summary>
        /// The setter does no validation or change check. Any bool, including one equal to the
        /// current value, is written straight through to the option.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowEditForDataParameter { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataParameter; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataParameter = value; }

        /// <summary>
        /// The edit and delete switches for connections are separate options. Setting this to false
        /// leaves ShowDeleteForDataConnection as it was, so each pair must be set on its own to
        /// hide both actions.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowEditForDataConnection { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataConnection; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataConnection = value; }

        /// <summary>
        /// The seven edit switches in this file cover data sources, business objects, columns,
        /// relations, parameters, connections and transformations. Each of those kinds also has a
        /// matching delete switch below.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowEditForDataTransformation { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataTransformation; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditForDataTransformation = value; }

        /// <summary>
        /// Variables get a delete switch here but no edit switch, unlike the seven data kinds above
        /// that have both.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDeleteForVariable { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForVariable; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForVariable = value; }

        /// <summary>
        /// Resources also have only a delete switch among the per-kind pairs. ShowSaveResource
        /// further down is a separate option and is not changed when this one is set.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDeleteForResource { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForResource; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForResource = value; }

        /// <summary>
        /// Both the edit and delete switches for data sources declare true as their default.
        /// Reading one never reflects the other, because each maps to its own option.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDeleteForDataSource { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataSource; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataSource = value; }

        /// <summary>
        /// This setting is global rather than per instance, so a value set here stays in force
        /// after the service that set it is gone, until something writes the option again.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDeleteForBusinessObject { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForBusinessObject; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForBusinessObject = value; }

        /// <summary>
        /// The column delete switch is independent of the column edit switch and of
        /// ShowColumnNewMenuItem. Each of the three maps to a distinct option.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDeleteForDataColumn { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataColumn; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataColumn = value; }

        /// <summary>
        /// Relations have three independent switches in this file: edit, delete and
        /// ShowRelationNewMenuItem. There is also ShowRelationsImportMenuItem, which declares a
        /// default of false.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDeleteForDataRelation { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataRelation; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataRelation = value; }

        /// <summary>
        /// Data parameters likewise have edit, delete and ShowDataParameterNewMenuItem switches.
        /// Each forwards to its own option of the same name.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDeleteForDataParameter { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataParameter; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataParameter = value; }

        /// <summary>
        /// The getter and setter touch nothing but the static property, so the cost of reading or
        /// writing here is just that of the option itself.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDeleteForDataConnection { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataConnection; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataConnection = value; }

        /// <summary>
        /// This is the last of the nine delete switches. Together they cover the seven data kinds
        /// plus variables and resources.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDeleteForDataTransformation { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataTransformation; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataTransformation = value; }

        /// <summary>
        /// Declared default is true. Like every wrapper here, it carries the "Parameters" category
        /// with StiCategorySource.Wrapper, which marks it as a wrapper over an option rather than
        /// its own storage.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowUseAliases { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowUseAliases; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowUseAliases = value; }

        /// <summary>
        /// Wired exactly like the button switches, a plain bool forwarded to a same-named option.
        /// It has no extra logic of its own in this class.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowCreateFieldOnDoubleClick { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowCreateFieldOnDoubleClick; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowCreateFieldOnDoubleClick = value; }

        /// <summary>
        /// Example: reading ShowCreateLabel straight after another component assigns
        /// StiOptions.Designer.Panels.Dictionary.ShowCreateLabel = false returns false, even though
        /// this service never set it.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowCreateLabel { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowCreateLabel; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowCreateLabel = value; }

        /// <summary>
        /// Default is true. The property exists only to expose the option through this service, so
        /// changing behaviour means changing the option, not this wrapper.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowActionsButton { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowActionsButton; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowActionsButton = value; }

        /// <summary>
        /// ShowNewButton and the individual "New" menu item switches below are separate options.
        /// Setting one does not change any of the others.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowNewButton { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowNewButton; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowNewButton = value; }

        /// <summary>
        /// ShowDeleteButton is a separate option from the per-kind ShowDeleteFor switches above.
        /// Setting it does not change any of them.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDeleteButton { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteButton; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDeleteButton = value; }

        /// <summary>
        /// ShowEditButton is a separate option from the per-kind ShowEditFor switches. Each is
        /// written and read on its own.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowEditButton { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditButton; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEditButton = value; }

        /// <summary>
        /// The setter writes through unconditionally, and concurrent writers from different threads
        /// all target the same static option.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowSaveResource { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowSaveResource; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowSaveResource = value; }

        /// <summary>
        /// ShowUpButton and ShowDownButton are two independent options. Turning one off leaves the
        /// other at whatever value it currently holds.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowUpButton { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowUpButton; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowUpButton = value; }

        /// <summary>
        /// Forwards to the ShowDownButton option with the same true default as its companion
        /// ShowUpButton.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDownButton { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDownButton; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDownButton = value; }

        /// <summary>
        /// ShowSortItemsButton is an option of its own, separate from the up and down button
        /// switches.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowSortItemsButton { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowSortItemsButton; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowSortItemsButton = value; }

        /// <summary>
        /// This is the first of three XML menu switches (merge, export, import). Each maps to a
        /// separately named option.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDictXmlMergeMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictXmlMergeMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictXmlMergeMenuItem = value; }

        /// <summary>
        /// This switch only forwards the bool. It does not affect ShowDictXmlImportMenuItem or
        /// ShowDictXmlMergeMenuItem.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDictXmlExportMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictXmlExportMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictXmlExportMenuItem = value; }

        /// <summary>
        /// Default is true, matching the other two XML menu switches.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDictXmlImportMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictXmlImportMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictXmlImportMenuItem = value; }

        /// <summary>
        /// ShowDictSaveMenuItem is separate from ShowSaveResource, even though both names mention
        /// saving.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDictSaveMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictSaveMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictSaveMenuItem = value; }

        /// <summary>
        /// ShowDictMergeMenuItem and ShowDictXmlMergeMenuItem are two distinct options, so each
        /// must be set on its own.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDictMergeMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictMergeMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictMergeMenuItem = value; }

        /// <summary>
        /// Default is true. Writes reach the static option immediately, with no buffering in this
        /// class.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDictOpenMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictOpenMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictOpenMenuItem = value; }

        /// <summary>
        /// This is the last of the dictionary-level menu switches (new, open, merge, save and the
        /// XML group), each forwarding to an option of the same name.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDictNewMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictNewMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDictNewMenuItem = value; }

        /// <summary>
        /// This alias forwards to ShowConnectionNewMenuItem, so both names share one option; for
        /// example, assigning false here makes ShowConnectionNewMenuItem read false. Using it
        /// raises a compiler warning with the message shown, and EditorBrowsable(Never) hides it
        /// from IntelliSense. It carries no StiServiceParam, Browsable or DefaultValue attributes,
        /// so only the replacement property has parameter metadata.
        /// </summary>
        [Obsolete("Please use property 'ShowConnectionNewMenuItem'.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowDatabaseNewMenuItem { get => ShowConnectionNewMenuItem; set => ShowConnectionNewMenuItem = value; }

        /// <summary>
        /// This is the target of the obsolete ShowDatabaseNewMenuItem alias, so writes through
        /// either name land in this one static option.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowConnectionNewMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem = value; }

        /// <summary>
        /// Default is true. It is independent of both transformation edit and delete switches
        /// above.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDataTransformationNewMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDataTransformationNewMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDataTransformationNewMenuItem = value; }

        /// <summary>
        /// Forwards to ShowRelationNewMenuItem. That option differs from
        /// ShowRelationsImportMenuItem, which declares a default of false.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowRelationNewMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowRelationNewMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowRelationNewMenuItem = value; }

        /// <summary>
        /// ShowDataSourceNewMenuItem (singular) and ShowDataSourcesNewMenuItem (plural) below are
        /// different options with different declared defaults: true here and false there.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDataSourceNewMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem = value; }

        /// <summary>
        /// Default is true, the same as the edit and delete switches for business objects.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowBusinessObjectNewMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem = value; }

        /// <summary>
        /// This switch stands apart from column edit and delete and only forwards its bool.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowColumnNewMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowColumnNewMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowColumnNewMenuItem = value; }

        /// <summary>
        /// Default is true. Like the other new-item switches, it is read fresh from the option on
        /// every get.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDataParameterNewMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDataParameterNewMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDataParameterNewMenuItem = value; }

        /// <summary>
        /// The declared default here is false, one of only two such wrappers in this file. Designer
        /// metadata therefore treats true as the non-default value for this switch.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(false)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDataSourcesNewMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDataSourcesNewMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDataSourcesNewMenuItem = value; }

        /// <summary>
        /// This is the other wrapper that declares false as its default. DefaultValue still assigns
        /// nothing, so the live value comes only from the option.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(false)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowRelationsImportMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowRelationsImportMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowRelationsImportMenuItem = value; }

        /// <summary>
        /// Default is true. Writing it changes only the ShowSynchronizeMenuItem option and no
        /// related switch.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowSynchronizeMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowSynchronizeMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowSynchronizeMenuItem = value; }

        /// <summary>
        /// Passes straight through to ShowViewDataMenuItem, with no checks on the value.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowViewDataMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowViewDataMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowViewDataMenuItem = value; }

        /// <summary>
        /// Default is true. Setting it on any service instance changes it for all of them.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowPropertiesMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowPropertiesMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowPropertiesMenuItem = value; }

        /// <summary>
        /// ShowDuplicateMenuItem is a single option shared by every service instance and any code
        /// that reads it directly.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowDuplicateMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDuplicateMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowDuplicateMenuItem = value; }

        /// <summary>
        /// This is the last wrapper in the region, declared with the same four attributes and the
        /// same forwarding pattern as the rest.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Wrapper)]
        public bool ShowCategoryNewMenuItem { get => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowCategoryNewMenuItem; set => Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowCategoryNewMenuItem = value; }
        #endregion
    }
}

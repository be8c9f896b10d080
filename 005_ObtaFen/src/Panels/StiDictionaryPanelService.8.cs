using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using System.ComponentModel;

namespace ObtaFen.Panels
{
    public sealed partial class StiDictionaryPanelService : StiPanelService
    {
        #region Params

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the Columns is available to create a new Columns.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowColumnNewMenuItem
        {
            get
            {
                // There is no backing field: the value lives in the shared
                // StiOptions.Designer.Panels.Dictionary settings, so every instance of this
                // service reads the same flag.
                return StiOptions.Designer.Panels.Dictionary.ShowColumnNewMenuItem;
            }
            set
            {
                // Writing here changes the shared option for every panel and for any other code
                // that reads it, not only for this service instance.
                StiOptions.Designer.Panels.Dictionary.ShowColumnNewMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the DataParameter is available to create a new DataParameter.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDataParameterNewMenuItem
        {
            get
            {
                // The DefaultValue attribute only tells serializers and designers which value
                // counts as the default; it never assigns it. The real starting value is whatever
                // the shared option holds, so keep the two in step when either changes.
                return StiOptions.Designer.Panels.Dictionary.ShowDataParameterNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDataParameterNewMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the DataSources is available to create a new DataSources.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(false)]
        [StiCategory("Parameters")]
        public bool ShowDataSourcesNewMenuItem
        {
            get
            {
                // This one is declared with DefaultValue(false), unlike most of its neighbours, so
                // the attribute and the shared option must both read false for the value to be
                // treated as unchanged.
                return StiOptions.Designer.Panels.Dictionary.ShowDataSourcesNewMenuItem;
            }
            set
            {
                // A plain pass-through with no validation; the last writer wins, whether the write
                // comes through this property or straight to StiOptions.
                StiOptions.Designer.Panels.Dictionary.ShowDataSourcesNewMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the RelationsImport is available to call this action.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(false)]
        [StiCategory("Parameters")]
        public bool ShowRelationsImportMenuItem
        {
            get
            {
                // DefaultValue(false) here as well; if the shared option ships with a different
                // value, the saved settings will record it as a change.
                return StiOptions.Designer.Panels.Dictionary.ShowRelationsImportMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowRelationsImportMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the Synchronize is available to call this action.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowSynchronizeMenuItem
        {
            get
            {
                // Every getter in this region reads the option live on each call, so a change made
                // elsewhere is seen at once, without any refresh step.
                return StiOptions.Designer.Panels.Dictionary.ShowSynchronizeMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowSynchronizeMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the ViewData is available to call this action.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowViewDataMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowViewDataMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowViewDataMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the Properties is available to call this action.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the Duplicate is available to call this action.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDuplicateMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the CategoryNew is available to create a new CategoryNew.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCategoryNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCategoryNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCategoryNewMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the VariableNew is available to create a new VariableNew.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowVariableNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowVariableNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowVariableNewMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the ResourceNew is available to create a new ResourceNew.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowResourceNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowResourceNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowResourceNewMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the Edit is available to call this action.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the MakeThisRelationActive is available to call this action.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowMakeThisRelationActive
        {
            get
            {
                // Unlike the other flags, this name has no MenuItem suffix, but it reads and
                // writes the shared option of the same name all the same. Renaming either side
                // alone would leave the pair unmatched.
                return StiOptions.Designer.Panels.Dictionary.ShowMakeThisRelationActive;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowMakeThisRelationActive = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the Delete is available to call this action.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether is available to show context menu.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowContextMenu
        {
            get
            {
                // This flag sits beside the per-item flags, and every one of them is stored as its
                // own separate shared option. Nothing in this property changes any other flag when
                // it is set.
                return StiOptions.Designer.Panels.Dictionary.ShowContextMenu;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowContextMenu = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the MarkUsed is available to call this action.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(false)]
        [StiCategory("Parameters")]
        public bool ShowMarkUsedMenuItem
        {
            get
            {
                // Declared with DefaultValue(false), like RemoveUnused below, so these two actions
                // begin hidden unless the shared option says otherwise.
                return StiOptions.Designer.Panels.Dictionary.ShowMarkUsedMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowMarkUsedMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the RemoveUnused is available to call this action.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(false)]
        [StiCategory("Parameters")]
        public bool ShowRemoveUnusedMenuItem
        {
            get
            {
                // DefaultValue(false); keep this in line with the shared option's initial value.
                return StiOptions.Designer.Panels.Dictionary.ShowRemoveUnusedMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowRemoveUnusedMenuItem = value;
            }
        }
        

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the CalculatedColumn is available to create a new CalculatedColumn.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCalcColumnNewMenuItem
        {
            get
            {
                // Calculated columns have a flag of their own, separate from
                // ShowColumnNewMenuItem, so each of the two can be turned off without touching the
                // other.
                return StiOptions.Designer.Panels.Dictionary.ShowCalcColumnNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCalcColumnNewMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the ExpandAll is available to create a new ExpandAll.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowExpandAllMenuItem
        {
            get
            {
                // Stored apart from ShowCollapseAllMenuItem; setting one of them leaves the other
                // as it was.
                return StiOptions.Designer.Panels.Dictionary.ShowExpandAllMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowExpandAllMenuItem = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the context menu of the CollapseAll is available to create a new CollapseAll.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCollapseAllMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCollapseAllMenuItem;
            }
            set
            {
                // As with every setter here, nothing is raised when the value changes; the value
                // is simply stored in the shared option.
                StiOptions.Designer.Panels.Dictionary.ShowCollapseAllMenuItem = value;
            }
        }

        #endregion Params
    }
}

/*
 * Exposes the dictionary panel's context-menu switches as parameters of the cloud dictionary panel
 * service. None of the properties keeps a value of its own: each getter reads and each setter
 * writes the matching static entry under StiOptions.Designer.Panels.Dictionary. A value set
 * through one instance is therefore seen by every instance and by any other code reading those
 * options. The attributes mark each property with StiServiceParam, hide it from property grids and
 * group it under "Parameters".
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;

namespace ObtaFen.Panels
{
    public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService
    {
        #region Properties

        /// <summary>
        /// DefaultValue only tells serializers and designers which value counts as unchanged. It
        /// assigns nothing, so the value actually seen comes from the option itself. Keep each
        /// attribute in step with the option's real starting value, or tooling that compares
        /// against it will misjudge which settings were changed.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
        public bool ShowVariableNewMenuItem
        {
            // Read live on every access and never cached, so a change made elsewhere to the static
            // option shows here at once.
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowVariableNewMenuItem;
            }
            // Writes straight through to the shared static option. There is no validation or
            // change notification in this class.
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowVariableNewMenuItem = value;
            }
        }

        [StiServiceParam]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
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

        [StiServiceParam]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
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

        [StiServiceParam]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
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

        [StiServiceParam]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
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
        /// This switch is separate from the individual item switches, and this class does not
        /// combine them. How they interact is decided wherever the options are read.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
        public bool ShowContextMenu
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowContextMenu;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowContextMenu = value;
            }
        }

        /// <summary>
        /// The declared default is false here and for ShowRemoveUnusedMenuItem below, while every
        /// other switch in this class declares true.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
        public bool ShowMarkUsedMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowMarkUsedMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowMarkUsedMenuItem = value;
            }
        }

        /// <summary>
        /// Like ShowMarkUsedMenuItem it is declared off by default. The two are set independently,
        /// so enabling one does not enable the other.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
        public bool ShowRemoveUnusedMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowRemoveUnusedMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowRemoveUnusedMenuItem = value;
            }
        }

        [StiServiceParam]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
        public bool ShowCalcColumnNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCalcColumnNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCalcColumnNewMenuItem = value;
            }
        }

        [StiServiceParam]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
        public bool ShowExpandAllMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowExpandAllMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowExpandAllMenuItem = value;
            }
        }

        /// <summary>
        /// Follows the same forwarding pattern as the rest. A new switch needs a matching member
        /// under StiOptions.Designer.Panels.Dictionary, since the accessors name it directly.
        /// </summary>
        [StiServiceParam]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(false)]
        [Stimulsoft.Base.Localization.StiCategory("Parameters")]
        public bool ShowCollapseAllMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCollapseAllMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCollapseAllMenuItem = value;
            }
        }

        #endregion
    }
}

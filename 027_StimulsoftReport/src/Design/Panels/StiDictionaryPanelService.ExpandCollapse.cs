/*
 * Exposes two designer service parameters that turn the dictionary panel's expand-all and
 * collapse-all menu items on or off. Neither property keeps its own field: both read and write the
 * static StiOptions.Designer.Panels.Dictionary settings.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using System.ComponentModel;

namespace Stimulsoft.Report.Design.Panels
{
    public partial class StiDictionaryPanelService : StiPanelService
    {

        #region Properties.Parameters    

        /// <summary>
        /// Setting this on any instance changes the shared option, not per-instance state.
        /// DefaultValue(true) only describes the expected default and does not assign the option.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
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
        /// Backed by the same shared options object as ShowExpandAllMenuItem, so the same
        /// per-instance caveat applies.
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
                StiOptions.Designer.Panels.Dictionary.ShowCollapseAllMenuItem = value;
            }
        }
        #endregion
    }
}

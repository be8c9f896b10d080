/*
 * Obsolete, IntelliSense-hidden context-tool service placed in the "Options" group for a full
 * page, whose GetInterfaceType names IStiKeepFooterTogether as the component interface it
 * concerns.
 */
using System.ComponentModel;
using System;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiKeepFooterTogetherCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Options";

        public override int Position => 58;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiKeepFooterTogether);
        }

        /// <summary>
        /// Picks the first ContextMenu entry whose GetType equals this class exactly, so a subclass
        /// is not returned; yields null if no entry matches.
        /// </summary>
        public static StiKeepFooterTogetherCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiKeepFooterTogetherCTService)) as StiKeepFooterTogetherCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

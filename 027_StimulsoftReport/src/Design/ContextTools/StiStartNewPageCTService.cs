/*
 * Obsolete, IntelliSense-hidden context-tool service reporting a full page type, the "Options"
 * group and IStiStartNewPage as the interface type for its entry.
 */
using System.ComponentModel;
using System;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiStartNewPageCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Options";

        public override int Position => 55;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiStartNewPage);
        }

        /// <summary>
        /// Searches StiDesignerOptions.ContextMenu by exact type comparison and casts the hit;
        /// FirstOrDefault gives null when no entry of this type is present, and the cast keeps it.
        /// </summary>
        public static StiStartNewPageCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiStartNewPageCTService)) as StiStartNewPageCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

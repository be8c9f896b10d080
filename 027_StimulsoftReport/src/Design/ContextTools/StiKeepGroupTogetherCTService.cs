/*
 * Obsolete context-tool service, hidden from IntelliSense, that reports a full page type, the
 * "Options" group and IStiKeepGroupTogether as the interface type for its entry.
 */
using System.ComponentModel;
using System;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiKeepGroupTogetherCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Options";

        public override int Position => 57;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiKeepGroupTogether);
        }

        /// <summary>
        /// Looks up the registered instance by exact runtime type in
        /// StiDesignerOptions.ContextMenu; FirstOrDefault gives null when it is absent, and the
        /// cast keeps that null.
        /// </summary>
        public static StiKeepGroupTogetherCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiKeepGroupTogetherCTService)) as StiKeepGroupTogetherCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

/*
 * Obsolete context-tool service, hidden from IntelliSense and tagged with the EngineV2 engine
 * attribute, reporting a full page type, the "Options" group and IStiKeepChildTogether as its
 * interface type.
 */
using System.ComponentModel;
using System;
using System.Linq;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    [StiEngine(StiEngineVersion.EngineV2)]
    public class StiKeepChildTogetherCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Options";

        public override int Position => 59;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiKeepChildTogether);
        }

        /// <summary>
        /// Finds this service among the registered ContextMenu entries by exact type comparison and
        /// casts it; the result is null when the menu holds no such entry.
        /// </summary>
        public static StiKeepChildTogetherCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiKeepChildTogetherCTService)) as StiKeepChildTogetherCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

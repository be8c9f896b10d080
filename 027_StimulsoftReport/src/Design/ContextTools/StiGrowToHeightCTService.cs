/*
 * Designer context-tool service, marked obsolete and hidden from IntelliSense, that reports a full
 * page type, the "Options" group and IStiGrowToHeight as the interface its entry applies to.
 */
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System;
using System.Linq;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiGrowToHeightCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Options";

        public override int Position => 63;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiGrowToHeight);
        }

        /// <summary>
        /// Returns the first ContextMenu entry whose runtime type is exactly this class, or null
        /// when none is found.
        /// </summary>
        public static StiGrowToHeightCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiGrowToHeightCTService)) as StiGrowToHeightCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

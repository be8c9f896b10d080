/*
 * Obsolete, IntelliSense-hidden designer context-tool service in the "Options" group on a full
 * page, whose entry is tied to the IStiPrintIfEmpty interface.
 */
using System.ComponentModel;
using System;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiPrintIfEmptyCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Options";

        public override int Position => 52;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiPrintIfEmpty);
        }

        /// <summary>
        /// Returns the first StiDesignerOptions.ContextMenu entry whose GetType equals this class
        /// exactly, or null if no such entry is registered.
        /// </summary>
        public static StiPrintIfEmptyCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiPrintIfEmptyCTService)) as StiPrintIfEmptyCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

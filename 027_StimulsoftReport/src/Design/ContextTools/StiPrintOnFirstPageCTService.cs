/*
 * Obsolete context-tool service, hidden from IntelliSense, in the "Options" group with a full page
 * type; unlike the interface-bound services, it returns null from GetInterfaceType.
 */
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System;
using System.Linq;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiPrintOnFirstPageCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Options";

        public override int Position => 1;
        #endregion

        #region Methods
        /// <summary>
        /// Returns null rather than an interface type, so no component interface is named for this
        /// entry.
        /// </summary>
        public override Type GetInterfaceType()
        {
            return null;
        }

        /// <summary>
        /// Picks this service out of ContextMenu by exact runtime type; the result is null when it
        /// is not registered.
        /// </summary>
        public static StiPrintOnFirstPageCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiPrintOnFirstPageCTService)) as StiPrintOnFirstPageCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

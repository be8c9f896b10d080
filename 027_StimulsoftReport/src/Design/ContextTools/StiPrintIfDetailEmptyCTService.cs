/*
 * Obsolete context-tool service, hidden from IntelliSense, that reports a full page type, the
 * "Options" group and IStiPrintIfDetailEmpty as the component interface its entry concerns.
 */
using System.ComponentModel;
using System;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiPrintIfDetailEmptyCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Options";

        public override int Position => 51;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiPrintIfDetailEmpty);
        }

        /// <summary>
        /// Finds the registered instance by exact type match, so subclasses are skipped; when
        /// ContextMenu holds no such entry, FirstOrDefault yields null and the cast passes it on.
        /// </summary>
        public static StiPrintIfDetailEmptyCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiPrintIfDetailEmptyCTService)) as StiPrintIfDetailEmptyCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

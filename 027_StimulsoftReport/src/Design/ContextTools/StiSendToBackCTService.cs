/*
 * Obsolete context-tool service, hidden from IntelliSense, whose obsolete message points to
 * StiOrderCRService; it reports a Page page type, the "Focus" group and a null interface type.
 */
using System.ComponentModel;
using System;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more. Please use StiOrderCRService.")]
    public class StiSendToBackCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Page;

        public override string GroupCategory => "Focus";

        public override int Position => 2;
        #endregion

        #region Methods
        /// <summary>
        /// Names no component interface: the method returns null.
        /// </summary>
        public override Type GetInterfaceType()
        {
            return null;
        }

        /// <summary>
        /// Returns the first ContextMenu entry whose runtime type is exactly this class; derived
        /// classes do not match, and null comes back when none exists.
        /// </summary>
        public static StiSendToBackCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiSendToBackCTService)) as StiSendToBackCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

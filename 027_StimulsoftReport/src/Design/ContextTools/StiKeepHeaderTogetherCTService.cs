/*
 * Obsolete designer context-tool service, hidden from IntelliSense, in the "Options" group on a
 * full page, whose interface type is IStiKeepHeaderTogether.
 */
using System.ComponentModel;
using System;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiKeepHeaderTogetherCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Options";

        public override int Position => 56;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiKeepHeaderTogether);
        }

        /// <summary>
        /// Returns the first ContextMenu entry of exactly this class; a derived class would not
        /// match, and the method returns null when the menu lacks this service.
        /// </summary>
        public static StiKeepHeaderTogetherCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiKeepHeaderTogetherCTService)) as StiKeepHeaderTogetherCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

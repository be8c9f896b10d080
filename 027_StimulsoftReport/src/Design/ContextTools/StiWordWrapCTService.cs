/*
 * Obsolete context-tool service, hidden from IntelliSense, in the "Text" group on a full page,
 * whose interface type is IStiTextOptions.
 */
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System;
using System.Linq;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiWordWrapCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Text";

        public override int Position => 103;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiTextOptions);
        }

        /// <summary>
        /// Looks up the registered instance whose GetType equals this class exactly, returning null
        /// when ContextMenu contains none.
        /// </summary>
        public static StiWordWrapCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiWordWrapCTService)) as StiWordWrapCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

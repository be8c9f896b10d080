/*
 * Obsolete designer context-tool service, hidden from IntelliSense, in the "Text" group with a
 * full page type, whose entry is tied to components implementing IStiText.
 */
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System;
using System.Linq;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiHideZerosCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Text";

        public override int Position => 107;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiText);
        }

        /// <summary>
        /// Searches StiDesignerOptions.ContextMenu for an entry of exactly this type; derived types
        /// do not match, and null comes back if nothing matches.
        /// </summary>
        public static StiHideZerosCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiHideZerosCTService)) as StiHideZerosCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

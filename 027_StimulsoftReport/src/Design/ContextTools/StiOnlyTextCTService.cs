/*
 * Obsolete, IntelliSense-hidden context-tool service in the "Text" group with a full page type,
 * pointing its entry at components that implement IStiOnlyText.
 */
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System;
using System.Linq;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.")]
    public class StiOnlyTextCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Full;

        public override string GroupCategory => "Text";

        public override int Position => 104;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiOnlyText);
        }

        /// <summary>
        /// Scans StiDesignerOptions.ContextMenu for an entry whose runtime type is exactly this
        /// class and returns it, or null when there is none.
        /// </summary>
        public static StiOnlyTextCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(s => s.GetType() == typeof(StiOnlyTextCTService)) as StiOnlyTextCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {

        }
        #endregion
    }
}

/*
 * Decides whether the account commands of the designer are enabled: share, scheduler, publish and
 * report preview. Each method in States takes the designer control and applies the same test, a
 * non-null Report. With no report loaded every command is disabled, and any loaded report enables
 * all four, whatever its pages or content.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using System.Windows.Forms;
using ResourceReader = Stimulsoft.Base.Localization.StiLocalization;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        #region StiAccount
        public sealed class Account
        {
            public sealed class States
            {
                public static bool GetShareEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetSchedulerEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetPublishEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetReportPreviewEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }
            }
        }
        #endregion
    }
}

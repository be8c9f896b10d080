/*
 * Static helpers that route designer progress messages and dictionary actions to the designer's
 * dictionary service. Each method fetches the service again on every call and does nothing when it
 * is null, so callers need no null checks of their own. The two loading methods only supply a
 * localized message to ShowProgress. ShowProgress and HideProgress pass the same optional process
 * guid through to the service.
 */
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Panels
{
    public static class StiDictionaryPanelHelper
    {
        public static void ActivatePanel(StiDesignerControl designer)
        {
            var service = designer.GetDictionaryService();
            // Returns unless both the docking bar and the docking item exist; selecting the item
            // is the only effect.
            if (service?.DockingBar == null || service?.DockingItem == null)
                return;

            service.DockingItem.Selected = true;
        }

        public static void ShowLoadingReport(StiDesignerControl designer)
        {
            ShowProgress(designer, Loc.Get("DesignerFx", "LoadingReport"));
        }

        public static void ShowLoadingData(StiDesignerControl designer)
        {
            ShowProgress(designer, Loc.Get("DesignerFx", "LoadingData"));
        }

        /// <summary>
        /// Defaults are an empty message, the timer on and no process guid, all passed unchanged to
        /// the service.
        /// </summary>
        public static void ShowProgress(StiDesignerControl designer, string message = "", bool useTimer = true, string processGuid = null)
        {
            designer.GetDictionaryService()?.ShowProgress(message, useTimer, processGuid);
        }

        public static void UpdateMessageProgress(StiDesignerControl designer, string message)
        {
            designer.GetDictionaryService()?.UpdateMessage(message);
        }

        public static void HideProgress(StiDesignerControl designer, string processGuid = null)
        {
            designer.GetDictionaryService()?.HideProgress(processGuid);
        }

        public static void BuildDictionary(StiDesignerControl designer)
        {
            designer.GetDictionaryService()?.BuildDictionary();
        }
    }
}

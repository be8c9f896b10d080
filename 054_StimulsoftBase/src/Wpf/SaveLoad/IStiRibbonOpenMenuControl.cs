/*
 * A ribbon open menu with WinForms mode, reset, localization and file-state updates.
 */
namespace Stimulsoft.Base.Wpf.SaveLoad
{
    public interface IStiRibbonOpenMenuControl
    {
        void InitWinFormsMode();

        void ResetState();

        void Localize();

        void UpdateFilesState();
    }
}

/*
 * Viewer access to the parameters button's state, the report and current report, the dialogs panel
 * and component container, the show, submit and reset handlers, and BlockFormClose.
 */
using System.ComponentModel;

namespace Stimulsoft.Base.Viewer
{
    public interface IStiViewerAccessor
    {
        void CheckParametersButton();

        void UncheckParametersButton();

        void EnableParametersButton();

        IStiReport GetReport();

        IStiReport GetCurrentReport();

        dynamic GetPanelDialogs();

        IContainer GetIContainer();

        void OnShowParameters();

        bool OnSubmit();

        bool OnReset();

        bool BlockFormClose { get; set; }
    }
}

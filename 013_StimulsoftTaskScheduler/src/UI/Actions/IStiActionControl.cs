using Stimulsoft.TaskScheduler.SaveLoad.Actions;

namespace Stimulsoft.TaskScheduler.UI.Actions
{
    /// <summary>
    /// The editor of one action of a scheduled job on the actions tab.
    /// </summary>
    public interface IStiActionControl
    {
        bool Validate();

        void InitData(StiActionItem action);
    }
}

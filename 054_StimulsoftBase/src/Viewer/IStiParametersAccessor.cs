/*
 * Parameter access for the viewer: clearing and checking variable states, refreshing dialogs,
 * counting and validating parameters, and a settable mode flag.
 */
namespace Stimulsoft.Base.Viewer
{
    public interface IStiParametersAccessor
    {
        void CleanAllVariableStates();

        void RefreshDialogs();

        void CheckVariables();

        bool ParametersDialogModePassed { get; set; }

        int GetParametersCount();

        bool ValidateParameters();
    }
}

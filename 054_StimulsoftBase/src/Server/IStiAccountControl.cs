/*
 * Two parameterless calls, Localize and SelectedMyTeam, neither of which returns a value.
 */
namespace Stimulsoft.Base.Server
{
    public interface IStiAccountControl
    {
        void Localize();

        void SelectedMyTeam();
    }
}

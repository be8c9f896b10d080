namespace Stimulsoft.System.Windows.Input
{
    public interface IInputElement
    {
    }
}

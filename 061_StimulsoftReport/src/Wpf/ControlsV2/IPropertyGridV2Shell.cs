/*
 * Contract for a property grid host that accepts an arbitrary content object.
 */
#region Imports

#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    public interface IPropertyGridV2Shell
    {
        void SetContent(object content);
    }
}

/*
 * Exposes a cloud navigator window's ribbon border, main control, ribbon tab control and a
 * settable title.
 */
#region Using

using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Wpf
{
    public interface IStiCloudNavigatorWindow
    {
        CloudRibbonWindowBorder RibbonWindowBorder { get; }

        CloudNavigatorWindowsControl FlatMainControl { get; }

        CloudRibbonTabControl RibbonTabControl { get; }

        /// <summary>
        /// Write-only, so callers can set the title but not read it back.
        /// </summary>
        string WindowTitle { set; }
    }
}

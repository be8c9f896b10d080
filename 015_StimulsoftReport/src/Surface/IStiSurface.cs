using Stimulsoft.Report.Components;
using System.Collections.Generic;

namespace Stimulsoft.Report.Surface;

public enum StiSurfaceViewMode
{
    Desktop,
    Mobile,
    /// <summary>
    /// The name the designer's page commands use for the desktop surface.
    /// </summary>
    Normal = Desktop
}

public interface IStiSurface
{
    List<StiComponent> GetUnplacedElements();

    /// <summary>
    /// Selection is changed here; the two selected flags below are read-only.
    /// </summary>
    void SwitchSurfaceViewMode(StiSurfaceViewMode value);

    void RemoveMobileSurface();

    int DeviceWidth { get; set; }

    bool IsMobileSurfacePresent { get; }

    bool IsMobileSurfaceSelected { get; }

    bool IsDesktopSurfaceSelected { get; }

    double Width { get; set; }

    double Height { get; set; }

}

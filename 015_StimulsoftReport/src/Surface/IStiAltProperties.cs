/*
 * Holds alternate layout data for a surface element: title visibility, client rectangle and parent
 * key.
 */
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Surface;

public interface IStiAltProperties
{
    bool AltTitleVisible { get; set; }

    RectangleD AltClientRectangle { get; set; }

    string AltParentKey { get; set; }
}

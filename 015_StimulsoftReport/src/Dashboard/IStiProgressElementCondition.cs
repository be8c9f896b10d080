/*
 * Describes one formatting rule for a progress element. A filter condition is tested on a chosen
 * field against a string value, and the rule supplies permissions, colors and a font.
 */
using Stimulsoft.Report.Components;
using System.Drawing;

namespace Stimulsoft.Report.Dashboard;

public interface IStiProgressElementCondition
{
    #region Properties
    public StiFilterCondition Condition { get; set; }

    public StiProgressFieldCondition Field { get; set; }

    public string Value { get; set; }

    public StiProgressConditionPermissions Permissions { get; set; }

    public Color TextColor { get; set; }

    public Color Color { get; set; }

    public Color TrackColor { get; set; }

    public Font Font { get; set; }
    #endregion
}

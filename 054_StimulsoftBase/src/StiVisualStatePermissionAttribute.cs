using System;

namespace Stimulsoft.Base;

/// <summary>
/// Says whether a property of an element may be set for each of its visual states (hover, pressed,
/// checked) of a dashboard element.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class StiVisualStatePermissionAttribute : Attribute
{
    public StiVisualStatePermissionKind Permission { get; }

    public StiVisualStatePermissionAttribute(StiVisualStatePermissionKind permission)
    {
        this.Permission = permission;
    }
}

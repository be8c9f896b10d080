namespace Stimulsoft.Base;

/// <summary>
/// Describes permission for state of reports within Web Viewer
/// </summary>
public enum StiVisualStatePermissionKind
{
    /// <summary>
    /// Allow user choose style and orientation
    /// </summary>
    AllowDefaultAndStyle,

    /// <summary>
    /// Allow user choose only orientation. No changing a style allow
    /// </summary>
    AllowStyle,

    /// <summary>
    /// Deny any changes in viewer panel
    /// </summary>
    Deny,

    /// <summary>
    /// A property of a visual state of a dashboard element that each state may set (Setting) or not (None).
    /// </summary>
    None,

    Setting
}

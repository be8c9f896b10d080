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
}

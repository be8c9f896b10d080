namespace Stimulsoft.Base;

/// <summary>
/// Describes the a license level of a product.
/// </summary>
public enum StiLevel
{
    /// <summary>
    /// A basic level.
    /// </summary>
    Basic,

    /// <summary>
    /// A standard level.
    /// </summary>
    Standard,

    /// <summary>
    /// A professional level.
    /// </summary>
    Professional
}

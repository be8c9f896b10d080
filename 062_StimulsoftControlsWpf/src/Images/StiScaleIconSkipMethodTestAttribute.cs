using System;

namespace Stimulsoft.Controls.Wpf.Images
{
    /// <summary>
    /// Marks an image method that a test of the icons skips (its image depends on its arguments).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class StiScaleIconSkipMethodTestAttribute : Attribute
    {
    }
}

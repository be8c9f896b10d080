using System;

namespace Stimulsoft.Form.Components.Base
{
    /// <summary>
    /// One part of a form item (a value, a child item, a list of children); an item holds at most
    /// one component of each type and clones them with itself.
    /// </summary>
    public interface IStiComponent : ICloneable
    {
    }
}

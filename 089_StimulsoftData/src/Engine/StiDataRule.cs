using System;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The base of the rules of an element's data (its filters, sorts and actions): each is cloned whole.
    /// </summary>
    public abstract class StiDataRule : ICloneable
    {
        public abstract object Clone();
    }
}

using System;
using System.Collections.Generic;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components.Base
{
    /// <summary>
    /// A component that holds child items (one item or a list of them).
    /// </summary>
    internal interface IStiComponentWithChildren : IStiComponent
    {
        event Action<StiFormItem> ChildAdded;

        event Action<StiFormItem> ChildRemoved;

        IReadOnlyCollection<StiFormItem> Children { get; }

        /// <summary>
        /// Points the cloned component at the cloned item that owns it.
        /// </summary>
        void SetOwnerDuringCloning(StiFormItem newOwner);
    }
}

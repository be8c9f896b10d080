using System.Collections.Generic;
using System.Collections;

#if NET20
using Stimulsoft.Base.Json.Utilities.LinqBridge;
#else
#endif

namespace Stimulsoft.Base.Json.Utilities
{
    internal interface IWrappedCollection : IList
    {
        object UnderlyingCollection { get; }
    }
}

/*
 * A non-generic IDictionary that also exposes an UnderlyingDictionary object to callers.
 */
using System.Collections.Generic;
using System.Collections;

namespace Stimulsoft.Base.Json.Utilities
{
    internal interface IWrappedDictionary : IDictionary
    {
        object UnderlyingDictionary { get; }
    }
}

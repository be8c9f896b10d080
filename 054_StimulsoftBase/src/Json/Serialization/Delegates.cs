using System.Collections.Generic;
using Stimulsoft.Base.Json.Linq;
using Stimulsoft.Base.Json.Utilities;
using System.Security.Permissions;
using Stimulsoft.Base.Json.Serialization;
using Stimulsoft.Base.Json;

namespace Stimulsoft.Base.Json.Serialization
{
    /// <summary>
    /// Sets extension data for an object during deserialization.
    /// </summary>
    /// <param name="o">The object to set extension data on.</param>
    /// <param name="key">The extension data key.</param>
    /// <param name="value">The extension data value.</param>
    public delegate void ExtensionDataSetter(object o, string key, object value);

    /// <summary>
    /// Gets extension data for an object during serialization.
    /// </summary>
    /// <param name="o">The object to set extension data on.</param>
    public delegate IEnumerable<KeyValuePair<object, object>> ExtensionDataGetter(object o);
}

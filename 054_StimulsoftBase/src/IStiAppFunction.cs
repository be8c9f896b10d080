/*
 * A named, keyed function that is called with a sequence of arguments and returns an object.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base;

public interface IStiAppFunction : IStiAppCell
{
    string GetName();
    object Invoke(IEnumerable<object> arguments);
}

using System.Collections;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The SL code's last-in first-out stack of objects (Silverlight has no non-generic Stack): the undo and redo
    /// stacks of the SL designer.
    /// </summary>
    public class StiStack : Stack
    {
    }
}

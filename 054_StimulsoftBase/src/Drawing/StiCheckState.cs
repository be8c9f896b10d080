using System;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the state of a check box.
    /// </summary>
    [Flags]
    public enum StiCheckState
    {
        /// <summary>
        /// The check box is unchecked.
        /// </summary>
        Unchecked = 1,

        /// <summary>
        /// The check box is checked.
        /// </summary>
        Checked = 2,

        /// <summary>
        /// The check box state is indeterminate.
        /// </summary>
        Indeterminate = 3,
    }
}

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

        /// <summary>
        /// The check box is unchecked and drawn enabled. The enabled states carry the bit 4 over
        /// the state, so masking with Indeterminate gives the state back.
        /// </summary>
        UncheckedEnable = Unchecked | 4,

        /// <summary>
        /// The check box is checked and drawn enabled.
        /// </summary>
        CheckedEnable = Checked | 4,

        /// <summary>
        /// The check box state is indeterminate and drawn enabled.
        /// </summary>
        IndefiniteEnable = Indeterminate | 4,
    }
}

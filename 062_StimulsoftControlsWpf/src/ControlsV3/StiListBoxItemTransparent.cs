/*
 * Specializes StiListBoxItem only by reporting its own V3 control ID, StiListBoxItemTransparent,
 * while construction stays with the base class.
 */
using Stimulsoft.Base;
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiListBoxItemTransparent : StiListBoxItem
    {
        #region Methods.V3
        public StiListBoxItemTransparent()
            : base()
        {
        }

        /// <summary>
        /// Overrides the base ID so that code keyed by ID can tell this item apart from a plain
        /// StiListBoxItem.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiListBoxItemTransparent;
        }
        #endregion
    }
}

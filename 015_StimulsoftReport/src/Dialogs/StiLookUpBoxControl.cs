using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a look-up box of a report form: a combo box whose items each have a key.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiLookUpBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiLookUpBoxControl : StiComboBoxControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the key of the selected item.
        /// </summary>
        [Browsable(false)]
        public object SelectedKey { get; set; }

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiLookUpBoxControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiLookUpBoxControl();
        }

        public StiLookUpBoxControl() : this(RectangleD.Empty)
        {
        }

        public StiLookUpBoxControl(RectangleD rect) : base(rect)
        {
        }
    }
}

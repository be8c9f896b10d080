using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a list box of a report form: its items.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiListBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiListBoxControl : StiReportControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the items of the list box.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiArrayList Items { get; set; } = new StiArrayList();

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiListBoxControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiListBoxControl();
        }

        public StiListBoxControl() : this(RectangleD.Empty)
        {
        }

        public StiListBoxControl(RectangleD rect) : base(rect)
        {
        }
    }
}

using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a group box of a report form: a frame with its caption.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiGroupBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiGroupBoxControl : StiReportControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the caption of the group box.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = "";

        [StiSerializable]
        [DefaultValue("")]
        public string TextBinding { get; set; } = string.Empty;

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiGroupBoxControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiGroupBoxControl();
        }

        public StiGroupBoxControl() : this(RectangleD.Empty)
        {
        }

        public StiGroupBoxControl(RectangleD rect) : base(rect)
        {
        }
    }
}

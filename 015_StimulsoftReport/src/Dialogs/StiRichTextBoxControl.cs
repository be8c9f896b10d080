using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a rich text box of a report form: its text in RTF.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiRichTextBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiRichTextBoxControl : StiReportControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text of the box in RTF.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string RtfText { get; set; } = "";

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiRichTextBoxControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiRichTextBoxControl();
        }

        public StiRichTextBoxControl() : this(RectangleD.Empty)
        {
        }

        public StiRichTextBoxControl(RectangleD rect) : base(rect)
        {
        }
    }
}

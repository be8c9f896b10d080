using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a radio button of a report form: its text and whether it is checked.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiRadioButtonControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiRadioButtonControl : StiReportControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text of the radio button.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = "";

        /// <summary>
        /// Gets or sets a value indicating whether the radio button is checked.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool Checked { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        public string CheckedBinding { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        public string TextBinding { get; set; } = string.Empty;

        public event EventHandler CheckedChanged;

        public void InvokeCheckedChanged(EventArgs e)
        {
            CheckedChanged?.Invoke(this, e);
        }

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiRadioButtonControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiRadioButtonControl();
        }

        public StiRadioButtonControl() : this(RectangleD.Empty)
        {
        }

        public StiRadioButtonControl(RectangleD rect) : base(rect)
        {
        }
    }
}

using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a numeric up-down of a report form.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiNumericUpDownControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiNumericUpDownControl : StiReportControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the number of the control.
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(decimal), "0")]
        public decimal Value
        {
            get { return valueField; }
            set
            {
                valueField = value;
                OnPropertyUpdate(nameof(Value));
            }
        }
        private decimal valueField = 0m;

        /// <summary>
        /// Gets or sets the least number.
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(decimal), "0")]
        public decimal Minimum
        {
            get { return minimumField; }
            set
            {
                minimumField = value;
                OnPropertyUpdate(nameof(Minimum));
            }
        }
        private decimal minimumField = 0m;

        /// <summary>
        /// Gets or sets the greatest number.
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(decimal), "100")]
        public decimal Maximum
        {
            get { return maximumField; }
            set
            {
                maximumField = value;
                OnPropertyUpdate(nameof(Maximum));
            }
        }
        private decimal maximumField = 100m;

        /// <summary>
        /// Gets or sets the step of the arrows.
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(decimal), "1")]
        public decimal Increment
        {
            get { return incrementField; }
            set
            {
                incrementField = value;
                OnPropertyUpdate(nameof(Increment));
            }
        }
        private decimal incrementField = 1m;

        /// <summary>
        /// Gets or sets the data column or variable that the number is read from; a variable gets the number back when the form is closed with OK.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string ValueBinding { get; set; } = string.Empty;
        [StiSerializable]
        [DefaultValue("")]
        public string MinimumBinding { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        public string MaximumBinding { get; set; } = string.Empty;

        public event EventHandler ValueChanged;

        public void InvokeValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiNumericUpDownControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiNumericUpDownControl();
        }

        public StiNumericUpDownControl() : this(RectangleD.Empty)
        {
        }

        public StiNumericUpDownControl(RectangleD rect) : base(rect)
        {
        }
    }
}

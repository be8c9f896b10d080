using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a date and time picker of a report form.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiDateTimePickerControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiDateTimePickerControl : StiReportControl, IStiDateTimePickerControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the date of the picker.
        /// </summary>
        [StiSerializable]
        public DateTime Value
        {
            get { return valueField; }
            set
            {
                valueField = value;
                OnPropertyUpdate(nameof(Value));
            }
        }
        private DateTime valueField = DateTime.Today;

        /// <summary>
        /// Gets or sets the data column or variable that the date is read from; a variable gets the date back when the form is closed with OK.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string ValueBinding { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets how the date is shown.
        /// </summary>
        [StiSerializable]
        [DefaultValue(System.Windows.Forms.DateTimePickerFormat.Long)]
        public System.Windows.Forms.DateTimePickerFormat Format
        {
            get { return formatField; }
            set
            {
                formatField = value;
                OnPropertyUpdate(nameof(Format));
            }
        }
        private System.Windows.Forms.DateTimePickerFormat formatField = System.Windows.Forms.DateTimePickerFormat.Long;

        [StiSerializable]
        [DefaultValue(typeof(DateTime), "1/1/1753")]
        public DateTime MinDate { get; set; } = new DateTime(1753, 1, 1);

        [StiSerializable]
        [DefaultValue(typeof(DateTime), "12/31/9998")]
        public DateTime MaxDate { get; set; } = new DateTime(9998, 12, 31);

        [StiSerializable]
        [DefaultValue("")]
        public string MinDateBinding { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        public string MaxDateBinding { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(false)]
        public bool Today { get; set; } = false;

        public event EventHandler ValueChanged;

        public void InvokeValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiDateTimePickerControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiDateTimePickerControl();
        }

        public StiDateTimePickerControl() : this(RectangleD.Empty)
        {
        }

        public StiDateTimePickerControl(RectangleD rect) : base(rect)
        {
        }
    }
}

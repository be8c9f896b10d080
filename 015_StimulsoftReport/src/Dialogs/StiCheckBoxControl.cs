using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a check box of a report form.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiCheckBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiCheckBoxControl : StiReportControl, IStiCheckBoxControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text of the check box.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Text
        {
            get { return textField; }
            set
            {
                textField = value;
                OnPropertyUpdate(nameof(Text));
            }
        }
        private string textField = "";

        /// <summary>
        /// Gets or sets a value which indicates whether the check box is checked.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool Checked
        {
            get { return checkedField; }
            set
            {
                checkedField = value;
                OnPropertyUpdate(nameof(Checked));
            }
        }
        private bool checkedField = false;

        /// <summary>
        /// Gets or sets the data column or variable that the checked state is read from; a variable gets the checked state back when the form is closed with OK.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string CheckedBinding { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the data column or variable that the text is read from; a variable gets the text back when the form is closed with OK.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string TextBinding { get; set; } = string.Empty;
        public event EventHandler CheckedChanged;

        public void InvokeCheckedChanged(EventArgs e)
        {
            CheckedChanged?.Invoke(this, e);
        }

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiCheckBoxControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiCheckBoxControl();
        }

        public StiCheckBoxControl() : this(RectangleD.Empty)
        {
        }

        public StiCheckBoxControl(RectangleD rect) : base(rect)
        {
        }
    }
}

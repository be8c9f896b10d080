using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a text box of a report form.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiTextBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiTextBoxControl : StiReportControl, IStiTextBoxControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text of the text box.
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
        /// Gets or sets the data column or variable that the text is read from; a variable gets the text back when the form is closed with OK.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string TextBinding { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value which indicates whether the text box has several lines.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool Multiline
        {
            get { return multilineField; }
            set
            {
                multilineField = value;
                OnPropertyUpdate(nameof(Multiline));
            }
        }
        private bool multilineField = false;

        /// <summary>
        /// Gets or sets the number of characters that can be typed.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool WordWrap { get; set; } = true;

        [StiSerializable]
        [DefaultValue(32767)]
        public int MaxLength
        {
            get { return maxLengthField; }
            set
            {
                maxLengthField = value;
                OnPropertyUpdate(nameof(MaxLength));
            }
        }
        private int maxLengthField = 32767;

        /// <summary>
        /// Gets or sets the character shown in place of the typed ones.
        /// </summary>
        [StiSerializable]
        [DefaultValue('\0')]
        public char PasswordChar
        {
            get { return passwordCharField; }
            set
            {
                passwordCharField = value;
                OnPropertyUpdate(nameof(PasswordChar));
            }
        }
        private char passwordCharField = '\0';

        [StiSerializable]
        [DefaultValue(false)]
        public bool AcceptsReturn { get; set; } = false;

        [StiSerializable]
        [DefaultValue(false)]
        public bool AcceptsTab { get; set; } = false;

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiTextBoxControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiTextBoxControl();
        }

        public StiTextBoxControl() : this(RectangleD.Empty)
        {
        }

        public StiTextBoxControl(RectangleD rect) : base(rect)
        {
        }
    }
}

using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a label of a report form.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiLabelControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiLabelControl : StiReportControl, IStiLabelControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text of the label.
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
        /// Gets or sets the place of the text in the label.
        /// </summary>
        [StiSerializable]
        [DefaultValue(System.Drawing.ContentAlignment.TopLeft)]
        public System.Drawing.ContentAlignment TextAlign { get; set; } = System.Drawing.ContentAlignment.TopLeft;

        [StiSerializable]
        [DefaultValue(System.Windows.Forms.RightToLeft.No)]
        public System.Windows.Forms.RightToLeft RightToLeft { get; set; } = System.Windows.Forms.RightToLeft.No;
        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiLabelControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiLabelControl();
        }

        public StiLabelControl() : this(RectangleD.Empty)
        {
        }

        public StiLabelControl(RectangleD rect) : base(rect)
        {
        }
    }
}

using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a button of a report form: a button with a dialog result closes the window with it.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiButtonControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiButtonControl : StiReportControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text of the button.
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
        /// Gets or sets the result that the button gives the window.
        /// </summary>
        [StiSerializable]
        [DefaultValue(System.Windows.Forms.DialogResult.None)]
        public System.Windows.Forms.DialogResult DialogResult
        {
            get { return dialogResultField; }
            set
            {
                dialogResultField = value;
                OnPropertyUpdate(nameof(DialogResult));
            }
        }
        private System.Windows.Forms.DialogResult dialogResultField = System.Windows.Forms.DialogResult.None;

        /// <summary>
        /// Gets or sets the place of the text (and image) in the button.
        /// </summary>
        [StiSerializable]
        [DefaultValue(System.Drawing.ContentAlignment.MiddleCenter)]
        public System.Drawing.ContentAlignment TextAlign { get; set; } = System.Drawing.ContentAlignment.MiddleCenter;

        /// <summary>
        /// Gets or sets the image shown before the text of the button.
        /// </summary>
        [StiSerializable]
        public System.Drawing.Image Image { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        public bool Default { get; set; } = false;

        [StiSerializable]
        [DefaultValue(false)]
        public bool Cancel { get; set; } = false;

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiButtonControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiButtonControl();
        }

        public StiButtonControl() : this(RectangleD.Empty)
        {
        }

        public StiButtonControl(RectangleD rect) : base(rect)
        {
        }
    }
}

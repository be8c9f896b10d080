using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a rich text box of a report form: its text is RTF, edited in the rich text editor of the designer.
    /// </summary>
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Report.Dialogs.Design.StiRichTextBoxControlDesigner, Stimulsoft.Report.Design")]
    [Stimulsoft.Report.Components.Design.StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfRichTextBoxControlDesigner, Stimulsoft.Report.WpfDesign")]
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiRichTextBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiRichTextBoxControl : StiReportControl, IStiRichTextBoxControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text (RTF) of the rich text box.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Editor("Stimulsoft.Report.Components.Design.StiRichTextExpressionEditor, Stimulsoft.Report.Design", typeof(UITypeEditor))]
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
        /// Gets or sets the RTF of the box, as its WPF painter reads it: the box's Text.
        /// </summary>
        [Browsable(false)]
        public string RtfText
        {
            get { return Text; }
            set { Text = value; }
        }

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

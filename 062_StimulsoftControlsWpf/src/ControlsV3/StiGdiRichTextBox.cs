using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The WinForms rich text box that the WPF editors host (rich text, globalization and signature editors): RTF and
    /// the selection's font set from the editors' toggle buttons and size boxes.
    /// </summary>
    [ToolboxItem(false)]
    public class StiGdiRichTextBox : RichTextBox
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new StiRtfSelectionAlign SelectionAlignment
        {
            get
            {
                switch (base.SelectionAlignment)
                {
                    case HorizontalAlignment.Right:
                        return StiRtfSelectionAlign.Right;

                    case HorizontalAlignment.Center:
                        return StiRtfSelectionAlign.Center;

                    default:
                        return StiRtfSelectionAlign.Left;
                }
            }
            set
            {
                base.SelectionAlignment = value == StiRtfSelectionAlign.Right ? HorizontalAlignment.Right :
                    value == StiRtfSelectionAlign.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
            }
        }
        #endregion

        #region Methods
        public void SetSelectionBold(bool value)
        {
            SetSelectionStyle(FontStyle.Bold, value);
        }

        public void SetSelectionItalic(bool value)
        {
            SetSelectionStyle(FontStyle.Italic, value);
        }

        public void SetSelectionUnderlined(bool value)
        {
            SetSelectionStyle(FontStyle.Underline, value);
        }

        public void SetSelectionSize(int size)
        {
            var font = SelectionFont ?? Font;
            if (size > 0)
                SelectionFont = new Font(font.FontFamily, size, font.Style);
        }

        private void SetSelectionStyle(FontStyle style, bool value)
        {
            var font = SelectionFont ?? Font;
            var newStyle = value ? font.Style | style : font.Style & ~style;
            if (newStyle != font.Style)
                SelectionFont = new Font(font, newStyle);
        }
        #endregion
    }
}

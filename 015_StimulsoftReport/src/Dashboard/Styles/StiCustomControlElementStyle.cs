using System.Drawing;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// Offers a report dialog style to the control elements by name (Custom): its back and text colors, the system's selection colors.
    /// </summary>
    public class StiCustomControlElementStyle : StiControlElementStyle
    {
        #region Properties
        public StiDialogStyle DialogStyle { get; }

        /// <summary>
        /// A custom style is shown by the name of its report style.
        /// </summary>
        public override string LocalizedName => Name;
        #endregion

        #region Methods
        public override void SetStyleToComponent(Stimulsoft.Report.Components.StiComponent component)
        {
            var element = component as IStiControlElement;
            if (element == null) return;

            element.Style = StiElementStyleIdent.Custom;
            element.CustomStyleName = Name;
        }
        #endregion

        public StiCustomControlElementStyle(StiDialogStyle dialogStyle) : base(StiElementStyleIdent.Custom)
        {
            DialogStyle = dialogStyle;
            Name = dialogStyle.Name;

            ForeColor = dialogStyle.ForeColor;
            BackColor = dialogStyle.BackColor;
            GlyphColor = dialogStyle.ForeColor;
            SelectedForeColor = SystemColors.HighlightText;
            SelectedBackColor = dialogStyle.SelectedBackColor;
            SelectedGlyphColor = SystemColors.HighlightText;
            HotForeColor = dialogStyle.ForeColor;
            HotBackColor = SystemColors.ControlLight;
            HotGlyphColor = dialogStyle.ForeColor;
            HotSelectedForeColor = SystemColors.HighlightText;
            HotSelectedBackColor = dialogStyle.SelectedBackColor;
            HotSelectedGlyphColor = SystemColors.HighlightText;
            SeparatorColor = SystemColors.ControlDark;
        }
    }
}

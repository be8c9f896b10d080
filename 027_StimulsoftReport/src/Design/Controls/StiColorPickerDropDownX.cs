using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// The color button of the designer's toolbars: a color picker drop down whose palette speaks
    /// the designer's language.
    /// </summary>
    [ToolboxItem(false)]
    public class StiColorPickerDropDownX : ColorPickerDropDown
    {
        #region Methods
        /// <summary>
        /// Takes the caption of the palette's custom color line from the localization.
        /// </summary>
        public void Localize()
        {
            this.MoreColorsText = StiLocalization.Get("Gui", "colorpicker_morecolors").Replace("&", "");
        }
        #endregion
    }
}

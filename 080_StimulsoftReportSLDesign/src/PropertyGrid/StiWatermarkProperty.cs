using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The Watermark row of a page: an expander whose sub-rows edit the first selected page's watermark (its text,
    /// font, brush, angle, and how it and its image are placed).
    /// </summary>
    public class StiWatermarkProperty : StiProperty
    {
        #region Methods
        private void CreateEditor(StackPanel content)
        {
            var watermark = objs[0].GetType().GetProperty(propertyName)?.GetValue(objs[0], null) as StiWatermark;
            if (watermark == null) return;

            AddCheckBox(ref content, watermark, "Enabled", watermark.Enabled);
            AddTextBoxString(ref content, watermark, "Text", watermark.Text);
            AddFontControl(ref content, watermark, "Font", watermark.Font);
            AddBrushControl(ref content, watermark, "TextBrush", watermark.TextBrush);
            AddTextBoxFloat(ref content, watermark, "Angle", watermark.Angle);
            AddCheckBox(ref content, watermark, "RightToLeft", watermark.RightToLeft);
            AddCheckBox(ref content, watermark, "ShowBehind", watermark.ShowBehind);
            AddComboBoxEnum(ref content, watermark, "ImageAlignment", typeof(ContentAlignment), watermark.ImageAlignment);
            AddTextBoxDouble(ref content, watermark, "ImageMultipleFactor", watermark.ImageMultipleFactor);
            AddTextBoxInt(ref content, watermark, "ImageTransparency", watermark.ImageTransparency);
            AddCheckBox(ref content, watermark, "ImageTiling", watermark.ImageTiling);
            AddCheckBox(ref content, watermark, "ImageStretch", watermark.ImageStretch);
            AddCheckBox(ref content, watermark, "AspectRatio", watermark.AspectRatio);
            AddCheckBox(ref content, watermark, "ShowImageBehind", watermark.ShowImageBehind);
        }
        #endregion

        public StiWatermarkProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Watermark", true, false, false)
        {
            var panel = new StackPanel();
            AddExpander(ref panel, propertyName, CreateEditor);
            Content = panel;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
    }
}

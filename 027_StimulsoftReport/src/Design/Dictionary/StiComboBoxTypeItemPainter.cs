using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// The pictures of the types that the type pickers of the dictionary's forms list: those of the dictionary's tree
    /// for a variable or a data column of the type.
    /// </summary>
    public static class StiComboBoxTypeItemPainter
    {
        #region Methods
        public static Image GetImageFromType(Type type, StiDictionaryType dictionaryType)
        {
            return dictionaryType == StiDictionaryType.Variable
                ? StiDataImages.Get(StiDataImages.GetImageKeyFromVariable(new StiVariable(string.Empty, string.Empty, string.Empty, type, string.Empty, false)))
                : StiDataImages.GetImageFromColumn(new StiDataColumn(string.Empty, type));
        }

        /// <summary>
        /// Draws an item of a type picker (a StiTypeWrapper): the picture of its type, then its name.
        /// </summary>
        public static void PaintComboBoxTypeItem(DrawItemEventArgs e, Stimulsoft.Controls.StiComboBox comboBox, StiDictionaryType dictionaryType)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= comboBox.Items.Count) return;

            var item = comboBox.Items[e.Index];
            var textLeft = e.Bounds.X + 2;

            var wrapper = item as StiTypeWrapper;
            var image = wrapper != null ? GetImageFromType(wrapper.Type, dictionaryType) : null;
            if (image != null)
            {
                var size = Math.Min(image.Height, e.Bounds.Height);
                e.Graphics.DrawImage(image, new Rectangle(textLeft, e.Bounds.Y + (e.Bounds.Height - size) / 2, size, size));
                textLeft += size + 4;
            }

            var textRect = new Rectangle(textLeft, e.Bounds.Y, e.Bounds.Right - textLeft, e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, item?.ToString(), e.Font ?? comboBox.Font, textRect, e.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
        #endregion
    }
}

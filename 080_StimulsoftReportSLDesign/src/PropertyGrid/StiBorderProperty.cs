using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The Border row: an expander whose sub-rows (sides, colour, size, style, shadow, topmost) edit a copy of the
    /// first selected object's border; each change puts a copy of it into every selected object.
    /// </summary>
    public class StiBorderProperty : StiProperty
    {
        #region Fields
        private StiBorder border;
        #endregion

        #region Methods
        private void ApplyBorder()
        {
            foreach (var obj in objs)
                obj.GetType().GetProperty(propertyName)?.SetValue(obj, border.Clone(), null);
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
        }

        private void CreateEditor(StackPanel content)
        {
            border = (StiBorder)((objs[0].GetType().GetProperty(propertyName)?.GetValue(objs[0], null) as StiBorder)?.Clone() ?? new StiBorder());

            AddComboBoxEnum(ref content, border, "Side", typeof(StiBorderSides), border.Side, ApplyBorder);
            AddColorButton(ref content, border, "Color", border.Color, ApplyBorder);
            AddTextBoxDouble(ref content, border, "Size", border.Size, ApplyBorder);
            AddStyleControl(ref content, border, "Style", border.Style, ApplyBorder);
            AddCheckBox(ref content, border, "DropShadow", border.DropShadow, ApplyBorder);
            AddTextBoxDouble(ref content, border, "ShadowSize", border.ShadowSize, ApplyBorder);
            AddBrushControl(ref content, border, "ShadowBrush", border.ShadowBrush, ApplyBorder);
            AddCheckBox(ref content, border, "Topmost", border.Topmost, ApplyBorder);
        }
        #endregion

        public StiBorderProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Border", false, true, false)
        {
            var panel = new StackPanel();
            AddExpander(ref panel, propertyName, CreateEditor);
            Content = panel;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
    }
}

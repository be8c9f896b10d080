using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The Interaction row: an expander whose sub-rows, built on the first opening, edit the first selected
    /// component's interaction (bookmark, hyperlink, tag and tool tip expressions, drill-down, sorting; a band's
    /// row adds collapsing and selection).
    /// </summary>
    public class StiInteractionProperty : StiProperty
    {
        #region Fields
        private readonly bool isBand;
        #endregion

        #region Methods
        private void CreateEditor(StackPanel content)
        {
            var interaction = (objs[0] as StiComponent)?.Interaction;
            if (interaction == null) return;

            AddTextBoxExpression(ref content, interaction.Bookmark, "Bookmark");
            AddTextBoxExpression(ref content, interaction.Hyperlink, "Hyperlink");
            AddTextBoxExpression(ref content, interaction.Tag, "Tag");
            AddTextBoxExpression(ref content, interaction.ToolTip, "ToolTip");
            AddCheckBox(ref content, interaction, "DrillDownEnabled", interaction.DrillDownEnabled);
            AddComboBoxEnum(ref content, interaction, "DrillDownMode", typeof(StiDrillDownMode), interaction.DrillDownMode);
            AddTextBoxString(ref content, interaction, "DrillDownReport", interaction.DrillDownReport);
            AddCheckBox(ref content, interaction, "SortingEnabled", interaction.SortingEnabled);
            AddTextBoxString(ref content, interaction, "SortingColumn", interaction.SortingColumn);

            var bandInteraction = interaction as StiBandInteraction;
            if (!isBand || bandInteraction == null) return;
            AddCheckBox(ref content, bandInteraction, "CollapsingEnabled", bandInteraction.CollapsingEnabled);
            AddCheckBox(ref content, bandInteraction, "CollapseGroupFooter", bandInteraction.CollapseGroupFooter);
            AddCheckBox(ref content, bandInteraction, "SelectionEnabled", bandInteraction.SelectionEnabled);
        }
        #endregion

        public StiInteractionProperty(IStiPropertyGrid propertyGrid, object[] objs, bool updatePage, bool updateOnlyComponents,
            bool updatePropertyGrid, bool isBand)
            : base(propertyGrid, objs, "Interaction", updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.isBand = isBand;
            var panel = new StackPanel();
            AddExpander(ref panel, propertyName, CreateEditor);
            Content = panel;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
    }
}

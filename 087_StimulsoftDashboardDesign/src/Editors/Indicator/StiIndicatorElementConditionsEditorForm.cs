using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Indicator;

namespace Stimulsoft.Dashboard.Design.Editors.Indicator
{
    /// <summary>
    /// The indicator element's conditions: its list of conditions (added, removed) and the selected condition's field,
    /// comparison, value, icons and colors in a property grid. The conditions are edited in place.
    /// </summary>
    public class StiIndicatorElementConditionsEditorForm : Form
    {
        #region Fields
        private readonly StiIndicatorElement element;
        private readonly ListBox listBoxConditions;
        private readonly PropertyGrid propertyGrid;
        #endregion

        #region Methods
        private void FillList(object selected)
        {
            listBoxConditions.Items.Clear();
            if (element != null)
                element.IndicatorConditions.ForEach(c => listBoxConditions.Items.Add(c));

            listBoxConditions.SelectedItem = selected;
            propertyGrid.SelectedObject = listBoxConditions.SelectedItem;
        }

        private Button AddButton(string text, EventHandler click)
        {
            var button = new Button { Dock = DockStyle.Left, Text = text };
            button.Click += click;
            return button;
        }
        #endregion

        public StiIndicatorElementConditionsEditorForm(StiIndicatorElement element)
        {
            this.element = element;
            Text = Loc.Get("PropertyMain", "Conditions");
            ClientSize = new Size(420, 300);
            StartPosition = FormStartPosition.CenterParent;

            listBoxConditions = new ListBox { Dock = DockStyle.Left, Width = 140, DisplayMember = "Value" };
            propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            listBoxConditions.SelectedIndexChanged += (sender, args) => propertyGrid.SelectedObject = listBoxConditions.SelectedItem;
            propertyGrid.PropertyValueChanged += (sender, args) => FillList(listBoxConditions.SelectedItem);

            var panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            panelButtons.Controls.Add(new Button { Dock = DockStyle.Right, Text = Loc.GetMain("Close"), DialogResult = DialogResult.OK });
            panelButtons.Controls.Add(AddButton(Loc.GetMain("Remove"), (sender, args) =>
            {
                if (!(listBoxConditions.SelectedItem is StiIndicatorElementCondition condition)) return;

                element?.IndicatorConditions.Remove(condition);
                FillList(null);
            }));
            panelButtons.Controls.Add(AddButton(Loc.GetMain("Add"), (sender, args) =>
            {
                if (element == null) return;

                var condition = new StiIndicatorElementCondition();
                element.IndicatorConditions.Add(condition);
                FillList(condition);
            }));

            Controls.Add(propertyGrid);
            Controls.Add(listBoxConditions);
            Controls.Add(panelButtons);

            FillList(null);
        }
    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's group condition window: the group's condition expression and its sort direction. OK writes
    /// them into the group; the caller reads DialogResult when it closes.
    /// </summary>
    public class StiSLConditionEditorWindow : StiWindow
    {
        #region Fields
        private readonly IStiGroup group;
        private readonly TextBox tbCondition = new TextBox { Margin = new Thickness(4), AcceptsReturn = true, TextWrapping = TextWrapping.Wrap };
        private readonly ComboBox cbSortDirection = new ComboBox { Margin = new Thickness(4) };
        #endregion

        #region Methods
        private void AddButton(StackPanel panel, string text, bool result)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += (sender, e) =>
            {
                if (result && group != null)
                {
                    group.Condition = new StiGroupConditionExpression(tbCondition.Text);
                    if (cbSortDirection.SelectedItem is StiGroupSortDirection direction)
                        group.SortDirection = direction;
                }
                DialogResult = result;
            };
            panel.Children.Add(button);
        }
        #endregion

        public StiSLConditionEditorWindow(IStiGroup group)
        {
            this.group = group;
            Title = StiLocalization.Get("PropertyMain", "Condition");
            Width = 400;
            Height = 250;
            AcceptControl = tbCondition;

            tbCondition.Text = group?.Condition?.Value ?? string.Empty;
            foreach (StiGroupSortDirection direction in Enum.GetValues(typeof(StiGroupSortDirection)))
                cbSortDirection.Items.Add(direction);
            if (group != null) cbSortDirection.SelectedItem = group.SortDirection;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            AddButton(buttons, StiLocalization.Get("Buttons", "Ok"), true);
            AddButton(buttons, StiLocalization.Get("Buttons", "Cancel"), false);

            var bottom = new StackPanel();
            bottom.Children.Add(cbSortDirection);
            bottom.Children.Add(buttons);

            var root = new DockPanel();
            DockPanel.SetDock(bottom, Dock.Bottom);
            root.Children.Add(bottom);
            root.Children.Add(tbCondition);
            Content = root;
        }
    }
}

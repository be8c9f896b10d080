using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's window that picks the container a clone shows: "not assigned", then the report's containers
    /// that are no band, no page and not a parent of the clone. OK writes the choice into the clone.
    /// </summary>
    public class StiContainerSelectWindow : StiWindow
    {
        #region Fields
        private readonly StiComponent component;
        private readonly ListBox lbPanels = new ListBox { Margin = new Thickness(4) };
        private readonly List<StiContainer> datas = new List<StiContainer>();
        #endregion

        #region Methods
        private void Build()
        {
            lbPanels.Items.Add("[" + StiLocalization.Get("Report", "NotAssigned") + "]");
            lbPanels.SelectedIndex = 0;
            if (component?.Report == null) return;

            foreach (StiComponent comp in component.Report.GetComponents())
            {
                var container = comp as StiContainer;
                if (container == null || comp == component || comp is StiBand || comp is StiPage) continue;

                var parent = component.Parent;
                while (parent != null && parent != container) parent = parent.Parent;
                if (parent != null) continue;

                datas.Add(container);
                lbPanels.Items.Add(comp.Name);
                if (comp == (component as IStiClone)?.Container)
                    lbPanels.SelectedIndex = lbPanels.Items.Count - 1;
            }
        }

        private void Accept()
        {
            if (component is IStiClone clone)
                clone.Container = lbPanels.SelectedIndex > 0 ? datas[lbPanels.SelectedIndex - 1] : null;
            DialogResult = true;
        }

        private void AddButton(StackPanel panel, string text, bool result)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += (sender, e) =>
            {
                if (result) Accept();
                else DialogResult = false;
            };
            panel.Children.Add(button);
        }
        #endregion

        public StiContainerSelectWindow(StiComponent component)
        {
            this.component = component;
            Title = StiLocalization.Get("FormTitles", "ContainerSelectForm");
            Width = 300;
            Height = 350;
            AcceptControl = lbPanels;

            Build();
            lbPanels.MouseDoubleClick += (sender, e) => Accept();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            AddButton(buttons, StiLocalization.Get("Buttons", "Ok"), true);
            AddButton(buttons, StiLocalization.Get("Buttons", "Cancel"), false);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(lbPanels);
            Content = root;
        }
    }
}

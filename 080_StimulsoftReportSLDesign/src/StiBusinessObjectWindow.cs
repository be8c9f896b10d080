using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's window that picks the business object of a component: "not assigned", then the report's
    /// business objects and their children by their dotted names. OK writes the choice into the component.
    /// </summary>
    public class StiBusinessObjectWindow : StiWindow
    {
        #region Fields
        private readonly StiComponent component;
        private readonly ListBox lbObjects = new ListBox { Margin = new Thickness(4) };
        #endregion

        #region Methods
        private void AddObjects(StiBusinessObjectsCollection businessObjects, string prefix)
        {
            foreach (StiBusinessObject businessObject in businessObjects)
            {
                var name = prefix + businessObject.Name;
                lbObjects.Items.Add(new ListBoxItem { Content = name, Tag = businessObject });
                if (businessObject == (component as IStiBusinessObject)?.BusinessObject)
                    lbObjects.SelectedIndex = lbObjects.Items.Count - 1;
                AddObjects(businessObject.BusinessObjects, name + ".");
            }
        }

        private void Accept()
        {
            if (component is IStiBusinessObject comp)
                comp.BusinessObjectGuid = ((lbObjects.SelectedItem as ListBoxItem)?.Tag as StiBusinessObject)?.Guid;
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

        public StiBusinessObjectWindow(StiComponent component)
        {
            this.component = component;
            Title = StiLocalization.Get("PropertyMain", "BusinessObject");
            Width = 300;
            Height = 350;
            AcceptControl = lbObjects;

            lbObjects.Items.Add(new ListBoxItem { Content = "[" + StiLocalization.Get("Report", "NotAssigned") + "]" });
            lbObjects.SelectedIndex = 0;
            if (component?.Report != null) AddObjects(component.Report.Dictionary.BusinessObjects, string.Empty);
            lbObjects.MouseDoubleClick += (sender, e) => Accept();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            AddButton(buttons, StiLocalization.Get("Buttons", "Ok"), true);
            AddButton(buttons, StiLocalization.Get("Buttons", "Cancel"), false);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(lbObjects);
            Content = root;
        }
    }
}

/*
 * Edits the RenderTo property of a component through a drop-down of names. At construction the
 * combo box holds only the current value, or an empty entry when several objects are selected. The
 * first time the list opens, OnDropDownOpened fills it with an empty choice plus the names of the
 * other text components that share the first object's parent. It then reselects the current value,
 * and only after that wires up OnSelectionChanged, so later picks are written through SetNewValue.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiRenderToProperty : StiProperty
    {
        #region Fields
        private StiComboBox comboBox;
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            PropertyInfo pi = Objs[0].GetType().GetProperty(PropertyName);
            // Only the first selected object receives the value.
            pi.SetValue(Objs[0], value, null);

            UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid, false, false);
        }

        private void Initialize()
        {
            var grid = this.CreateGrid(null, 32);
            this.comboBox = new StiComboBox();
            this.comboBox.SetValue(Grid.ColumnProperty, 1);

            string value = string.Empty;
            if (Objs.Length == 1)
            {
                PropertyInfo piText = Objs[0].GetType().GetProperty(PropertyName);
                value = (string) piText.GetValue(Objs[0], null);
            }
            comboBox.Items.Add(value);
            comboBox.SelectedIndex = 0;

            comboBox.DropDownOpened += this.OnDropDownOpened;

            grid.Children.Add(this.comboBox);
        }
        #endregion

        #region Methods.EventHandlers
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetNewValue((string) this.comboBox.SelectedItem);
        }

        private void OnDropDownOpened(object sender, System.EventArgs e)
        {
            // Removed at once so the sibling list is built only on the first opening.
            this.comboBox.DropDownOpened -= this.OnDropDownOpened;

            string oldValue = (string) this.comboBox.Items[0];

            comboBox.BeginInit();

            comboBox.Items.Clear();
            // The empty first entry lets the user clear RenderTo, and it shifts every name one
            // place down in the combo box.
            comboBox.Items.Add(string.Empty);
            int newIndex = 0;

            var list = new System.Collections.Generic.List<string>();

            var comp = (StiComponent) Objs[0];
            foreach (StiComponent component in comp.Parent.Components)
            {
                // Only text components other than the edited one are offered.
                if (component is StiText && component != comp)
                {
                    comboBox.Items.Add(component.Name);
                    list.Add(component.Name);
                }
            }

            if (list.Count > 0)
            {
                int index = list.IndexOf(oldValue);
                // For example, siblings Text1 and Text2 with a current value of Text2 give items
                // "", Text1, Text2, so list index 1 becomes combo index 2; a name not found leaves
                // the empty entry selected.
                if (index != -1)
                    newIndex = index + 1;
            }

            comboBox.EndInit();

            comboBox.SelectedIndex = newIndex;
            // Subscribed after SelectedIndex is set, so restoring the current selection does not
            // write it back.
            comboBox.SelectionChanged += this.OnSelectionChanged;
        }
        #endregion
        #region Properties
        #endregion

        public StiRenderToProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "RenderTo")
        {
            Initialize();
        }
    }
}

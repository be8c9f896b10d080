using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// The editor of a style name (a component's ComponentStyle, a data band's OddStyle/EvenStyle): a list of "No"
    /// and the report's styles; the chosen name is written to every selected object and the components redrawn.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiStyleEditorPropertyControl : UserControl
    {
        #region Fields
        private readonly StiPropertyState propertyState;
        private readonly StiPropertyDetails property;
        private readonly object[] objs;
        private readonly StiComboBox comboBox;
        private readonly StiLabel labelName;
        #endregion

        #region Methods
        /// <summary>The name all selected objects share, or null when they differ.</summary>
        private string GetActualValue()
        {
            var values = this.objs.Select(obj => obj.GetType().GetProperty(this.property.Name)?.GetValue(obj) as string).Distinct().ToList();
            return values.Count == 1 ? values[0] ?? string.Empty : null;
        }

        private void Fill()
        {
            var value = this.GetActualValue();

            this.comboBox.Items.Add(new StiComboBoxItem { Content = StiLocalization.Get("Report", "No"), Tag = string.Empty });
            if (value == string.Empty)
                this.comboBox.SelectedIndex = 0;

            var report = this.propertyState.Shell.Report;
            if (report == null) return;

            foreach (StiBaseStyle style in report.Styles)
            {
                this.comboBox.Items.Add(new StiComboBoxItem { Content = style.Name, Tag = style.Name });
                if (style.Name == value)
                    this.comboBox.SelectedIndex = this.comboBox.Items.Count - 1;
            }
        }

        private void ApplyNewValue(string newValue)
        {
            object oldValue = null;
            foreach (var obj in this.objs)
            {
                var pi = obj.GetType().GetProperty(this.property.Name);
                if (pi == null) continue;

                oldValue = pi.GetValue(obj);
                pi.SetValue(obj, newValue);
            }

            this.propertyState.Shell.UpdateReport(false, true, false, false);
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, oldValue, newValue, this.objs);
        }
        #endregion

        #region Handlers
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBox.SelectedItem is StiComboBoxItem item)
                this.ApplyNewValue((string)item.Tag);
        }
        #endregion

        public StiStyleEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.comboBox = new StiComboBox();
            StiPropertyControlLayout.Create(this, out this.labelName, this.comboBox);
            this.Fill();
            this.comboBox.SelectionChanged += this.ComboBox_SelectionChanged;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}

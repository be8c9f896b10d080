/*
 * Adds a Conditions row for a report style. The read-only box says whether the single selected
 * object has any conditions, and the button opens the conditions editor on the style's Conditions
 * collection. The caption is worked out once, at construction, by reading the property through
 * reflection. The editor is shown without a Closed handler, so editing does not change the
 * caption.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiStyleConditionsProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Set from objs[0] in the constructor before Initialize runs; null when the first object
        /// is not a StiBaseStyle.
        /// </summary>
        private readonly StiBaseStyle style;
        #endregion

        #region EventHandler
        private void ButtonOpenEditorClick(object sender, RoutedEventArgs e)
        {
            StiStyleConditionsEditorWindow editorWindow = new StiStyleConditionsEditorWindow(this.style.Conditions);
            editorWindow.Show();
        }
        #endregion

        #region Methods
        /// <summary>
        /// True only for a one-object selection whose property holds a StiConditionsCollection with
        /// at least one entry. A multi-selection, an empty collection or a value of another type
        /// all give false, which selects the NoConditions caption.
        /// </summary>
        private bool CheckValue()
        {
            if (this.objs.Length == 1)
            {
                Type type = this.objs[0].GetType();
                PropertyInfo info = type.GetProperty(this.propertyName);
                var conditions = info.GetValue(this.objs[0], null) as StiConditionsCollection;

                if (conditions != null && conditions.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        private void Initialize()
        {
            var rootGrid = this.CreateGrid(22);

            var textBox = new PropertyGridTextBox();
            textBox.SetValue(Grid.ColumnProperty, 1);

            textBox.Margin = new Thickness(3, 0, 2, 0);
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.IsReadOnly = true;
            bool value = CheckValue();
            var tempStr = value ? StiLocalization.Get("FormConditions", "title") : StiLocalization.Get("FormConditions", "NoConditions");
            textBox.Text = string.Format("[{0}]", tempStr);

            var button = new PropertyGridButton();
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += this.ButtonOpenEditorClick;

            rootGrid.Children.Add(textBox);
            rootGrid.Children.Add(button);
        }
        #endregion

        public StiStyleConditionsProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Conditions")
        {
            this.style = objs[0] as StiBaseStyle;
            this.Initialize();
        }
    }
}

/*
 * Shows the Conditions property as a read-only text box whose label says whether the selected
 * component has conditions, with a "..." button that opens the conditions editor. The click
 * handler gathers the first object's conditions into the components and globalConditions fields.
 * These stay in place until the editor closes, when OnEditorClosed writes the edited conditions
 * back using the same two objects and refreshes the label.
 */
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.Collections;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiConditionsProperty : StiProperty        
    {
        #region Fields
        private StiTextBox textBox = null;
        private StiComponentsCollection components;
        private Hashtable globalConditions;
        #endregion

        #region Methods
        /// <summary>
        /// True only for a single selected object with a non-empty conditions collection, so a
        /// multi-selection always shows the "no conditions" title.
        /// </summary>
        private bool CheckValue()
        {
            if (Objs.Length == 1)
            {
                var property = Objs[0].GetType().GetProperty(PropertyName);
                var coll = property.GetValue(Objs[0], null) as StiConditionsCollection;
                if (coll != null && coll.Count > 0) return true;
            }
            return false;
        }
        private void Initialize()
        {
            var grid = CreateGrid(null, 32);
            
            #region Conditions
            var button = new StiButton3 { Width = 20, Height = 20, Content = "..." };
            button.Click += OnEditorClick;
            this.textBox = 
                new StiTextBox 
                { 
                    AdditionalData = button,
                    Margin = new Thickness(0, 3, 0, 3),
                    IsReadOnly = true };
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            string title = CheckValue() ? StiLocalization.Get("FormConditions", "title") : StiLocalization.Get("FormConditions", "NoConditions");
            // The title is shown wrapped in square brackets.
            this.textBox.Text = "[" + title + "]";
            grid.Children.Add(this.textBox);
            #endregion
        }
        
        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // New containers on each click. GetConditions fills globalConditions through ref, and
            // the same table must be handed back to SetConditions when the editor closes.
            this.globalConditions = new Hashtable();
            this.components = new StiComponentsCollection();
            this.components.Add((StiComponent)Objs[0]);

            var conditions = StiConditionsHelper.GetConditions(this.components, ref this.globalConditions);
            try
            {
                var form = new StiConditionsEditorWindow(
                    Shell.designerControl,
                    Shell.designerControl.Report,
                    conditions,
                    this.components[0])
                {
                    Owner = Shell.designerControl.Parameters.GetRootWindow()
                };
                // Hooked before ShowDialog so the handler runs when the modal window closes.
                form.Closed += OnEditorClosed;
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors while building or showing the editor are shown to the user instead of
                // propagating.
                StiWpfExceptionProvider.Show(ex);
            }
        }

        private void OnEditorClosed(object sender, EventArgs e)
        {
            var form = sender as StiConditionsEditorWindow;
            // DialogResult is a nullable bool; only an explicit true applies the changes and
            // redraws the designer.
            if (form.DialogResult == true)
            {
                StiConditionsHelper.SetConditions(this.components, form.Conditions, this.globalConditions);
                Shell.designerControl.SimpleRedraw();
                string title = CheckValue() ? StiLocalization.Get("FormConditions", "title") : StiLocalization.Get("FormConditions", "NoConditions");
                this.textBox.Text = "[" + title + "]";
            }
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        // Конструктор
        public StiConditionsProperty(IStiPropertyGrid propertyGrid, object[] objs) : base(propertyGrid, objs, "Conditions")
        {
            this.Loaded += This_Loaded;
        }
    }
}

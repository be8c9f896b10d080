/*
 * Shows whether a component's conditions collection holds anything and opens a modal editor to
 * change it. The caption comes from CheckActualValue, which reports conditions only when exactly
 * one object is selected. The button handler gathers the first object's conditions into a working
 * list plus a globalConditions table and shows the editor window. On a confirmed close, the edited
 * conditions are written back using the same table and component list, the designer is redrawn and
 * the caption is refreshed.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows;

using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using System.ComponentModel;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiConditionsCollectionEditorPropertyControl
    {
        #region Fields
        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;

        /// <summary>
        /// Filled by ButtonEditor_Click and read again in OnEditorClosed, so both fields must keep
        /// their values between opening and closing the editor.
        /// </summary>
        private Hashtable globalConditions;

        private StiComponentsCollection components;
        #endregion

        #region Methods
        /// <summary>
        /// True only for a single selection whose property holds a non-empty
        /// StiConditionsCollection; with several objects selected the caption always reads as
        /// having no conditions.
        /// </summary>
        private bool CheckActualValue()
        {
            if (this.objs.Length == 1)
            {
                PropertyInfo pInfo = this.objs[0].GetType().GetProperty(this.property.Name);
                var conditions = pInfo.GetValue(this.objs[0], null) as StiConditionsCollection;
                if (conditions != null && conditions.Count > 0)
                    return true;
            }

            return false;
        }
        #endregion

        #region Handlers
        private void ButtonEditor_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.globalConditions = new Hashtable();
            this.components = new StiComponentsCollection() { (StiComponent)this.objs[0] };
            // Passed by ref so the helper can fill the table that SetConditions later needs to
            // write the edited conditions back.
            var conds = StiConditionsHelper.GetConditions(this.components, ref this.globalConditions);
            try
            {
                var conditionEditorWinow = new StiConditionsEditorWindow(this.propertyState.Shell.designerControl,
                    this.propertyState.Shell.designerControl.Report,
                    conds, components[0])
                { Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow() };
                // Closed is subscribed before ShowDialog, which blocks until the window closes.
                conditionEditorWinow.Closed += this.OnEditorClosed;
                conditionEditorWinow.ShowDialog();
            }
            catch (Exception exception)
            {
                // Errors while building or showing the editor are displayed to the user rather
                // than propagated.
                StiWpfExceptionProvider.Show(exception);
            }
        }

        private void OnEditorClosed(object sender, EventArgs e)
        {
            var conditionEditorWinow = (StiConditionsEditorWindow)sender;
            // A null or false DialogResult counts as cancel, leaving the conditions untouched.
            if (conditionEditorWinow.DialogResult is true)
            {
                StiConditionsHelper.SetConditions(this.components, conditionEditorWinow.Conditions, this.globalConditions);
                this.propertyState.Shell.designerControl.SimpleRedraw();

                var value = CheckActualValue() ? StiLocalization.Get("FormConditions", "title") : StiLocalization.Get("FormConditions", "NoConditions");
                this.textBox.Text = "[" + value + "]";
            }
        }
        #endregion

        public StiConditionsCollectionEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;

            this.property = property;

            this.objs = objs;

            var text = CheckActualValue() ? StiLocalization.Get("FormConditions", "title") : StiLocalization.Get("FormConditions", "NoConditions");
            this.textBox.Text = "[" + text + "]";

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}

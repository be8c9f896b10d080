/*
 * Edits a brush property for the selected objects inside an expander whose editor is built only
 * when it is first expanded. The constructor reads the common brush by reflection, or null when
 * the objects differ, and subscribes to the expander. The handler then creates either a plain
 * brush editor or, when expressions are allowed, an editor that also takes an expression. Brush
 * changes are written to every object through ApplyNewValue, while expression changes go only to
 * the first selected object and re-run its expressions.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.App;

using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Controls.Wpf.Helpers;
using System.Drawing.Design;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Events;
using Image = System.Windows.Controls.Image;
using SizeF = System.Drawing.SizeF;
using Stimulsoft.Controls.Wpf.ControlsV3;


namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiBrushPropertyControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Expression text read from the first object when the expression editor is built; it stays
        /// empty until then.
        /// </summary>
        private string currentExpression = "";
        #endregion

        #region Methods
        private StiBrush GetActualValue()
        {
            // Same reflection read as in the other editors, so objs must not be empty; the other
            // brushes are compared with Equals on the first one.
            StiBrush value = (StiBrush)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    StiBrush value2 = (StiBrush)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    if (!value.Equals(value2))
                        return null;
                }
            }
            return value;
        }

        private void ApplyNewValue(StiBrush newValue) 
        {
            // Each object receives its own result of Clone, and there is no unchanged-value check
            // here, so every change event writes and notifies.
            foreach (object obj in objs)
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue.Clone());

            bool isReport = objs[0] is StiPage;
            this.propertyState.Shell.UpdateReport(isReport, !isReport, false, false, false);
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, oldValue, newValue);
            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        private void Expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            // Unsubscribes on the first call, so the content is built at most once; a call while
            // collapsed returns after unsubscribing and builds nothing.
            this.expander.ExpandedChanged -= Expander_ExpandedChanged;

            if (!this.expander.IsExpanded || this.expander.IsBuild) return;
            this.expander.IsBuild = true;
            
            if (this.expressionAllowed)
            {
                this.currentExpression = StiAppExpressionHelper.GetExpressionValue(objs[0], property.Name);
                // A mixed selection (oldValue null) starts the editor from an empty brush instead
                // of null.
                var control = new BrushExpressionControl(this.expander, 
                    this.propertyState.Shell,
                    true,
                    this.currentExpression,
                    this.oldValue == null ? new StiEmptyBrush() : this.oldValue)
                {
                    Margin = new Thickness(0, 2, 2, 2),
                };
                control.BrushChanged += BrushExpressionControl_BrushChanged;
                control.ExpressionChanged += BrushExpressionControl_ExpressionChanged;
                this.expander.Content = control;
            }
            else
            {
                var control = new BrushControl(this.expander)
                {
                    Brush = this.oldValue == null ? new StiEmptyBrush() : this.oldValue,
                    Margin = new Thickness(0, 2, 2, 2),
                };
                control.BrushChanged += BrushControl_BrushChanged;
                this.expander.Content = control;        
            }
        }        

        private void BrushControl_BrushChanged(object sender, RoutedEventArgs e)
        {
            BrushControl control = (BrushControl)sender;

            ApplyNewValue(control.Brush);
        }

        private void BrushExpressionControl_BrushChanged(object sender, RoutedEventArgs e)
        {
            BrushExpressionControl control = (BrushExpressionControl)sender;

            // Picking a fixed brush clears any expression on every selected object, so the brush
            // takes effect instead of the expression.
            StiAppExpressionHelper.RemoveExpression(objs, property.Name);
            // Goes through ApplyNewValue, so the change event fires and oldValue updates as with
            // the plain editor.
            ApplyNewValue(control.Brush);
        }

        private void BrushExpressionControl_ExpressionChanged(object sender, RoutedEventArgs e)
        {
            BrushExpressionControl control = (BrushExpressionControl)sender;

            // Only the first selected object gets the expression, and oldValue and the change
            // event are left untouched, unlike the brush path.
            StiAppExpressionHelper.SetExpression(objs[0], property.Name, control.Expression);
            // Re-evaluates that object's expressions right after the text is stored, before the
            // report is refreshed.
            StiAppParser.ProcessExpressions(objs[0] as StiComponent, false);

            bool isReport = objs[0] is StiPage;
            this.propertyState.Shell.UpdateReport(isReport, !isReport, false, false, false);
        }
        #endregion

        #region Properties
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        /// <summary>
        /// Set by the caller; it decides which editor the expander builds.
        /// </summary>
        private bool expressionAllowed;
        /// <summary>
        /// Common brush of the selection, or null when the objects' brushes differ.
        /// </summary>
        private StiBrush oldValue;
        #endregion

        public StiBrushPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs, bool expressionAllowed)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.expressionAllowed = expressionAllowed;
            this.oldValue = GetActualValue();

            #region Locale
            // The localized name goes into a TextBlock that serves as the expander header.
            var text = new TextBlock();
            PropertyGridV2Helper.ApplyLocalizeName(text, property, propertyState.Shell);
            this.expander.Header = text;
            #endregion

            // No editor is built here; building waits until the expander's expanded state changes.
            this.expander.ExpandedChanged += Expander_ExpandedChanged;
        }
    }
}

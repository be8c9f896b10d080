/*
 * Edits a font property of the selected objects inside an expander. The expander's header shows
 * the property name and a summary of the common font. The editor inside is built only when the
 * expander first opens: a plain font picker, or, when expressions are allowed, one that can also
 * bind the font to an expression. Picking a font writes it to every object through ApplyNewValue.
 * Setting an expression stores it on each object and evaluates it again. Both ways refresh the
 * report, with flags chosen from the type of the first object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.App;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiFontPropertyControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiFontPropertyControl : UserControl
    {
        #region Fields
        StiPropertyState propertyState; 
        StiPropertyDetails property;
        bool expressionAllowed;
        object[] objs;
        /// <summary>
        /// Last font read or applied; null when the selected objects do not share one.
        /// </summary>
        System.Drawing.Font oldValue;

        TextBlock labelFont;
        /// <summary>
        /// Two-column header: the bold property name in the first column and the font summary,
        /// added lazily, in the second.
        /// </summary>
        Grid gridHeader;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the first object's font only when every object returns that same Font instance,
        /// else null; Font defines no equality operator, so != compares references.
        /// </summary>
        private System.Drawing.Font GetActualValue()
        {
            var actualValue = (System.Drawing.Font)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    System.Drawing.Font value = (System.Drawing.Font)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    if (actualValue != value)
                        return null;
                }
            }
            return actualValue;
        }

        /// <summary>
        /// With no common font the header shows only the name. Arial at size 8 with Bold and Italic
        /// gives "Arial, 8, style=Bold, Italic".
        /// </summary>
        private void UpdateHedear()
        {
            if (oldValue == null) return;

            // The summary label is created on the first call and reused afterwards.
            if (this.labelFont == null)
            {
                this.labelFont = new TextBlock()
                {
                   HorizontalAlignment = HorizontalAlignment.Left,
                   TextTrimming = TextTrimming.CharacterEllipsis
                };
                this.labelFont.SetValue(Grid.ColumnProperty, 1);
                gridHeader.Children.Add(labelFont);
            }

            StringBuilder task = new StringBuilder();
            task.Append(oldValue.Name);
            task.Append(", ");
            task.Append(oldValue.Size);
            if (oldValue.Style != System.Drawing.FontStyle.Regular)
            {
                List<string> param = new List<string>();
                // FontStyle is a bit field, so each style is tested on its own and several can
                // appear together.
                if ((oldValue.Style & System.Drawing.FontStyle.Bold) > 0)
                    param.Add("Bold");
                if ((oldValue.Style & System.Drawing.FontStyle.Italic) > 0)
                    param.Add("Italic");
                if ((oldValue.Style & System.Drawing.FontStyle.Underline) > 0)
                    param.Add("Underline");
                if ((oldValue.Style & System.Drawing.FontStyle.Strikeout) > 0)
                    param.Add("Strikeout");
                task.AppendFormat(", style={0}", string.Join(", ", param.ToArray()));
            }
            this.labelFont.Text = task.ToString();
        }

        private void ApplyNewValue(System.Drawing.Font newValue)
        {
            // The same instance is skipped, so no report update or notification is raised.
            if (oldValue == newValue) return;

            foreach (var obj in objs)
            {
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);
            }

            // UpdateReport is told whether the first object is a watermark and whether it is a
            // component; the other three flags stay off.
            bool isWatermarkReportChanged = objs[0] is StiWatermark;
            bool isComponentReportChanged = objs[0] is StiComponent;
            propertyState.Shell.UpdateReport(isWatermarkReportChanged, isComponentReportChanged, false, false, false);

            propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);
            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        private void Expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself on its first call, so later expand or collapse changes
            // never build the content again.
            this.expander.ExpandedChanged -= this.Expander_ExpandedChanged;

            if (this.expander.IsExpanded && !this.expander.IsBuild)
            {
                this.expander.IsBuild = true;

                if (this.expressionAllowed)
                {
                    // When the objects disagree, the editor starts from Arial 8 as its initial
                    // font.
                    var newValue = new ChangeExpressionFontControl(this.objs[0], this.oldValue == null ? new System.Drawing.Font("Arial", 8f) : this.oldValue, this.propertyState, property)
                    {
                        Margin = new Thickness(0, 2, 2, 2)
                    };

                    newValue.FontChange += ChangeFontControl_FontChange;
                    newValue.ExpressionChange += ChangeFontControl_ExpressionChange;
                    this.expander.Content = newValue;
                }
                else
                {
                    var newValue = new ChangeFontControl
                    {
                        FontValue = this.oldValue == null ? new System.Drawing.Font("Arial", 8f) : this.oldValue,
                        Margin = new Thickness(0, 2, 2, 2)
                    };

                    newValue.FontChange += ChangeFontControl_FontChange;
                    this.expander.Content = newValue;
                }
            }
        }

        private void ChangeFontControl_FontChange(object sender, RoutedEventArgs e)
        {
            var ctrl = (ChangeFontControl)sender;
            ApplyNewValue(ctrl.FontValue);
        }

        /// <summary>
        /// Clears any expression stored for the property on each object, then writes the chosen
        /// font.
        /// </summary>
        private void ChangeFontControl_FontChange(object sender, EventArgs e)
        {
            var ctrl = (ChangeExpressionFontControl)sender;
            foreach (var obj in this.objs)
            {
                StiAppExpressionHelper.RemoveExpression(obj, this.property.Name);
            }
            ApplyNewValue(ctrl.FontValue);
        }

        /// <summary>
        /// Stores the expression on every object and processes that object's expressions at once;
        /// oldValue and the header stay the same, and no global change notification is raised.
        /// </summary>
        private void ChangeFontControl_ExpressionChange(object sender, EventArgs e)
        {
            var ctrl = (ChangeExpressionFontControl)sender;
            foreach (var obj in this.objs)
            {
                StiAppExpressionHelper.SetExpression(obj, this.property.Name, ctrl.Expression);
                StiAppParser.ProcessExpressions(obj as StiComponent, false);
            }

            bool isWatermarkReportChanged = objs[0] is StiWatermark;
            bool isComponentReportChanged = objs[0] is StiComponent;
            propertyState.Shell.UpdateReport(isWatermarkReportChanged, isComponentReportChanged, false, false, false);
        }
        #endregion

        #region Builder
        public StiFontPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs, bool expressionAllowed)
        {
            InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.expressionAllowed = expressionAllowed;

            this.oldValue = this.GetActualValue();
            this.gridHeader = new Grid();
            // The name column is fixed at 123 device-independent units, and the summary column
            // takes the remaining width.
            this.gridHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(123) });
            this.gridHeader.ColumnDefinitions.Add(new ColumnDefinition());
            this.gridHeader.Children.Add(new TextBlock { Text = PropertyGridV2Helper.GetLocalizeProperty(property.Name, property.ParenthesizePropertyName), FontWeight = FontWeights.Bold });
            this.UpdateHedear();

            this.expander.Header = this.gridHeader;
            this.expander.ExpandedChanged += Expander_ExpandedChanged;

        }
        #endregion
    }
}

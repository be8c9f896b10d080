/*
 * Edits a brush-valued property, named by the caller, for the selected objects in a WPF property
 * grid. After Loaded, Initialize shows a collapsed expander whose header preview comes from
 * CheckValue. It also decides from the property's TypeConverter whether an expression-aware editor
 * is used, and that editor is built on first expansion. Brush changes go through SetNewValue,
 * which writes the same brush to every selected object by reflection, while expression changes are
 * stored on the first selected object only.
 */
using System;
using System.Reflection;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf;
using System.Windows;
using Stimulsoft.Base;
using System.ComponentModel;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using System.Linq;
using System.Collections.Generic;
using Stimulsoft.Base.Drawing.Design;

namespace ObtaFen.PropertyGrid
{
    #region StiBrushProperty
    [DesignTimeVisible(false)]
    public sealed class StiBrushProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// Unlike the border editor, this assigns the given brush instance itself to every object.
        /// oldValue holds the previous brush of the last object that has the property. When the
        /// first selected object is a page, the page watermark display is refreshed after the
        /// report update.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;
            foreach (object obj in this.Objs)
            {
                var pi = obj.GetType().GetProperty(this.PropertyName);
                if (pi != null)
                {
                    oldValue = pi.GetValue(obj);
                    pi.SetValue(obj, value, null);
                }
            }
            this.UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false, false);
            this.InvokeValueChanged(oldValue, value);

            if (this.Objs[0] is StiPage)
                Visuals.StiVisualUpdater.UpdatePageWatermark(this.Shell.designerControl);
        }

        #region Editor
        /// <summary>
        /// Returns the first object's brush instance itself, not a copy, when every collected brush
        /// equals it. A single mismatch returns a new StiEmptyBrush, so a mixed selection shows an
        /// empty brush. Values that are not a StiBrush are skipped.
        /// </summary>
        private StiBrush CheckValue()
        {
            List<StiBrush> objList = new List<StiBrush>();
            foreach (object obj in this.Objs)
            {
                var pi = obj.GetType().GetProperty(this.PropertyName);
                StiBrush shiftObj = pi.GetValue(obj, null) as StiBrush;
                if (shiftObj != null) objList.Add(shiftObj);
            }

            StiBrush defaultValue = objList[0];
            if (objList.Count > 1)
            {
                for (int index = 1; index < objList.Count; index++)
                {
                    StiBrush shiftObj = objList[index];
                    if (!defaultValue.Equals(shiftObj))
                    {
                        defaultValue = new StiEmptyBrush();
                        break;
                    }
                }
            }

            return defaultValue;
        }
        #endregion Editor

        #region Initialize
        private void Initialize()
        {
            PropertyGridV2BrushExpander expander = new PropertyGridV2BrushExpander();
            // The collapsed header already shows the current brush, converted with
            // ToWpfBrush(false).
            expander.Brush = CheckValue().ToWpfBrush(false);
            expander.Margin = new Thickness(-4, 2, -4, 2);
            expander.Header = PropertyGridV2Helper.GetLocalizeProperty(this.PropertyName);
            expander.ExpandedChanged += Expander_ExpandedChanged;

            this.Content = expander;

            this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;

            var isExpressionSpecified = StiAppExpressionHelper.IsExpressionSpecified(Objs[0], PropertyName);
            
            // The expression editor is chosen by comparing the assembly-qualified name of the
            // property's TypeConverter with that of StiExpressionBrushConverter. The flag must be
            // set here, before expansion, because Expander_ExpandedChanged reads it.
            var typeConvertorAttr = Objs[0].GetType().GetProperty(PropertyName)?.GetCustomAttributes(typeof(TypeConverterAttribute), true).FirstOrDefault(x => x is TypeConverterAttribute) as TypeConverterAttribute;
            if (typeConvertorAttr != null && typeConvertorAttr.ConverterTypeName == typeof(StiExpressionBrushConverter).AssemblyQualifiedName)
                isExpressionBrushEditor = true;
        }
        #endregion

        #region EventHandlers
        private void OnBrushChanged(object sender, RoutedEventArgs e)
        {
            var brushControl = (BrushControl)sender;
            this.SetNewValue(brushControl.Brush);
        }

        private void BrushExpressionControl_BrushChanged(object sender, RoutedEventArgs e)
        {
            var brushControl = (BrushExpressionControl)sender;
            // The expression is removed from the first selected object only, and then the fixed
            // brush is written to the whole selection.
            StiAppExpressionHelper.RemoveExpression(Objs[0], PropertyName);
            this.SetNewValue(brushControl.Brush);
        }

        private void BrushExpressionControl_ExpressionChanged(object sender, RoutedEventArgs e)
        {
            var brushControl = (BrushExpressionControl)sender;

            // The expression is set and evaluated on the first selected object only, then the
            // report is refreshed; null is reported as the old value.
            StiAppExpressionHelper.SetExpression(this.Objs[0], PropertyName, brushControl.Expression);

            StiAppParser.ProcessExpressions(this.Objs[0] as StiComponent);
            UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid);

            InvokeValueChanged(null, brushControl.Expression);
        }

        private void Expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2BrushExpander)sender;

            expander.ExpandedChanged -= Expander_ExpandedChanged;
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            // Both editors start from CheckValue. The expression editor also receives whether an
            // expression is set and its current text, which is kept in currentExpression.
            if (isExpressionBrushEditor)
            {
                var isExpressionSpecified = StiAppExpressionHelper.IsExpressionSpecified(Objs[0], PropertyName);
                currentExpression = StiAppExpressionHelper.GetExpressionValue(Objs[0], PropertyName);

                var brushControl = new BrushExpressionControl(expander, this.Shell, isExpressionSpecified, currentExpression, CheckValue());
                brushControl.Margin = new Thickness(0, 2, 2, 2);
                brushControl.BrushChanged += new RoutedEventHandler(BrushExpressionControl_BrushChanged);
                brushControl.ExpressionChanged += new RoutedEventHandler(BrushExpressionControl_ExpressionChanged);

                expander.Content = brushControl;
            }
            else
            {
                var brushControl = new BrushControl(expander);

                brushControl.Margin = new Thickness(0, 2, 2, 2);
                brushControl.Brush = CheckValue();
                brushControl.BrushChanged += new RoutedEventHandler(this.OnBrushChanged);

                expander.Content = brushControl;
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            this.Initialize();
        }
        #endregion EventHandlers

        #region Fields
        private string currentExpression = "";
        private bool isExpressionBrushEditor = false;
        #endregion Fields

        #endregion Methods

        #region Constructor
        public StiBrushProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, Object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid) :
            base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.Loaded += This_Loaded;
        }
        #endregion
    }
    #endregion
}

/*
 * Edits a Font property of the selected objects through a collapsible section whose editor can
 * either pick a font or set an expression for the property. The section is created on Loaded. The
 * editor inside it is created on expansion and is seeded with the selection's common font. A font
 * change clears each object's expression for the property, writes the chosen font and refreshes
 * the report. An expression change stores the expression on each object, processes it and
 * refreshes the report. The chosen font is kept in defaultValue, which SetNewValue writes to every
 * object.
 */
namespace ObtaFen.PropertyGrid
{
    using Stimulsoft.Base;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Report;
    using Stimulsoft.Report.App;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Design;
    using Stimulsoft.Report.PropertyGrid;
    using Color = System.Windows.Media.Color;
    using Stimulsoft.Base.Drawing;

    [DesignTimeVisible(false)]
    public sealed class StiExpressionFontProperty : StiProperty
    {
        /// <summary>
        /// Font shown in and written by the editor: the selection's common font, the Arial 13
        /// fallback for mixed fonts, or the last font picked.
        /// </summary>
        private Font defaultValue;

        /// <summary>
        /// Ignores value for the write and assigns defaultValue to every object that exposes the
        /// property. value is only forwarded to InvokeValueChanged, and the old value reported is
        /// the one read from the last such object.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;
            foreach (var obj in this.Objs)
            {
                var prop = obj.GetType().GetProperty(this.PropertyName);
                if (prop != null)
                {
                    oldValue = prop.GetValue(obj);
                    prop.SetValue(obj, this.defaultValue, null);
                }
            }

            this.UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid);
            this.InvokeValueChanged(oldValue, value);
        }

        /// <summary>
        /// Requires at least one selected object. Each font is compared with the first using Font
        /// value equality: Arial 10 and Tahoma 8 selected together give Arial 13, while two Arial
        /// 10 objects give Arial 10.
        /// </summary>
        private void GetDefaultValue()
        {
            var values = new List<Font>();
            foreach (var obj in this.Objs)
            {
                var p = obj.GetType().GetProperty(this.PropertyName);
                var font = p.GetValue(obj, null) as Font;
                values.Add(font);
            }

            this.defaultValue = values[0];
            if (values.Count > 1)
            {
                for (var index = 1; index < values.Count; index++)
                {
                    var item = values[index];
                    if (!this.defaultValue.Equals(item))
                    {
                        this.defaultValue = new Font("Arial", 13);
                        return;
                    }
                }
            }
        }

        private void Initialize()
        {
            var expander = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty("Font")
            };
            expander.ExpandedChanged += this.OnFontExpandedChanged;

            this.Content = expander;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        private void OnFontExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // The handler detaches itself before checking anything, so it acts on the first
            // ExpandedChanged only. IsBuild also stops a second editor from being built.
            expander.ExpandedChanged -= this.OnFontExpandedChanged;

            if (!expander.IsExpanded || expander.IsBuild)
                return;

            expander.IsBuild = true;

            this.GetDefaultValue();

            // The editor is bound to the first selected object and to that object's type's
            // property, though its changes are applied to every selected object.
            var f = new ChangeExpressionFontControl(this.Objs[0], this.defaultValue, new StiPropertyState(this.Shell),
                new StiPropertyDetails(this.Objs[0].GetType().GetProperty(this.PropertyName), 0, true, false, null, null, null, false));
            f.FontChange += this.ChangeFontControl_FontChange;
            f.ExpressionChange += this.ChangeFontControl_ExpressionChange;
            f.Margin = new Thickness(0, 2, 2, 2);
            f.SetValue(Grid.RowProperty, 1);
            expander.Content = f;
        }
        
        private void ChangeFontControl_ExpressionChange(object sender, EventArgs e)
        {
            var c = (ChangeExpressionFontControl)sender;

            foreach (var obj in this.Objs)
            {
                // The expression is set and processed per object, and the report is refreshed once
                // after the loop.
                StiAppExpressionHelper.SetExpression(obj, this.PropertyName, c.Expression);
                StiAppParser.ProcessExpressions(obj as StiComponent);
            }

            this.UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid);
        }

        private void ChangeFontControl_FontChange(object sender, EventArgs e)
        {
            var c = (ChangeExpressionFontControl)sender;

            // The new font is stored before SetNewValue because that method writes defaultValue
            // rather than its argument. Each object's expression for the property is removed
            // first, so picking a font replaces an expression.
            this.defaultValue = c.FontValue;
            foreach (var obj in this.Objs)
            {
                StiAppExpressionHelper.RemoveExpression(obj, this.PropertyName);
            }

            this.SetNewValue(null);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }

        /// <summary>
        /// UI construction waits for Loaded. The base receives updatePage false,
        /// updateOnlyComponents true and updatePropertyGrid false, in the order StiFloatProperty
        /// forwards those flags.
        /// </summary>
        public StiExpressionFontProperty(IStiPropertyGrid propertyGrid, object[] objs, string propName)
            : base(propertyGrid, objs, propName, false, true, false)
        {
            this.Loaded += this.This_Loaded;
        }
    }
}

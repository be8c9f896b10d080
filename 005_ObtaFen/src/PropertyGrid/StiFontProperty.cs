/*
 * Edits a Font property of the selected objects through a collapsible section headed by the
 * property's localized name. The section is created on Loaded, and its font picker only on
 * expansion, seeded with the selection's common font or with an Arial 13 fallback when the fonts
 * differ. Each pick is stored in defaultValue, and SetNewValue writes it to every object before
 * refreshing the report.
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
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Design;
    using Stimulsoft.Report.PropertyGrid;
    using Color = System.Windows.Media.Color;
    using Stimulsoft.Base.Drawing;

    [DesignTimeVisible(false)]
    public sealed class StiFontProperty : StiProperty
    {
        /// <summary>
        /// Font currently shown and written: the common font, the Arial 13 fallback, or the last
        /// pick.
        /// </summary>
        private Font defaultValue;

        /// <summary>
        /// Writes defaultValue, not value, to each object exposing the property. value goes only to
        /// InvokeValueChanged, which receives null from OnFontChange together with the old value
        /// read from the last such object.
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
        /// Needs at least one object. Fonts are compared with Font value equality, so Arial 10 and
        /// Arial 10 keep Arial 10, while Arial 10 and Tahoma 8 fall back to Arial 13.
        /// </summary>
        private void SetDefaultValue()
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
                Header = PropertyGridV2Helper.GetLocalizeProperty(this.PropertyName)
            };
            expander.ExpandedChanged += this.OnFontExpandedChanged;

            this.Content = expander;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        private void OnFontExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // Detaches before any check, so only the first ExpandedChanged can build the picker.
            // IsBuild guards against a second build.
            expander.ExpandedChanged -= this.OnFontExpandedChanged;

            if (!expander.IsExpanded || expander.IsBuild)
                return;

            expander.IsBuild = true;

            var f = new ChangeFontControl();
            // The common font is read at expansion time, so it reflects changes made after the
            // section was loaded.
            this.SetDefaultValue();
            f.FontValue = this.defaultValue;
            f.FontChange += this.OnFontChange;
            f.Margin = new Thickness(0, 2, 2, 2);
            f.SetValue(Grid.RowProperty, 1);
            expander.Content = f;
        }

        private void OnFontChange(object sender, RoutedEventArgs e)
        {
            var c = (ChangeFontControl)sender;

            // The pick is stored first because SetNewValue writes defaultValue rather than its
            // argument.
            this.defaultValue = c.FontValue;
            this.SetNewValue(null);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }

        /// <summary>
        /// The base flags are updatePage false, updateOnlyComponents true and updatePropertyGrid
        /// false, and the UI waits for Loaded.
        /// </summary>
        public StiFontProperty(IStiPropertyGrid propertyGrid, object[] objs, string propName)
            : base(propertyGrid, objs, propName, false, true, false)
        {
            this.Loaded += this.This_Loaded;
        }
    }
}

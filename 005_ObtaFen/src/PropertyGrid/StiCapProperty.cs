/*
 * Edits a StiCap value through an expander whose sub-editors are built only the first time it is
 * expanded. Loaded triggers Initialize, which creates the expander. The expander's first
 * ExpandedChanged event, when it expands, runs GetDefaultValue to pick one StiCap shared by all
 * selected objects. It then runs CreateEditor to add controls for that cap's Color, Fill, Height,
 * Style and Width. SetNewValue writes that shared StiCap back to every selected object and
 * refreshes the report.
 */
#region Using directives

using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

#endregion

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiCapProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// The StiCap the sub-editors are built on: the first object's cap when all selected caps
        /// are equal, otherwise a new StiCap.
        /// </summary>
        private StiCap defaultValue;
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            // The value argument is not written; each object that has PropertyName receives
            // this.defaultValue instead.
            foreach (var obj in Objs)
            {
                var prop = obj.GetType().GetProperty(PropertyName);
                if (prop != null)
                    prop.SetValue(obj, this.defaultValue, null);
            }
            UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false);
        }        

        private void GetDefaultValue()
        {
            var defaultValues = new System.Collections.Generic.List<StiCap>();
            foreach (var obj in Objs)
            {
                var mainPI = obj.GetType().GetProperty(PropertyName);

                StiCap selectedValue = mainPI.GetValue(obj, null) as StiCap;
                defaultValues.Add(selectedValue);
            }

            // Starts from the first object's cap, and with a single selected object no comparison
            // happens.
            this.defaultValue = defaultValues[0];

            if (defaultValues.Count > 1)
            {
                for(int index=1; index<defaultValues.Count; index++)
                {
                    StiCap element = defaultValues[index];

                    // One mismatch is enough: with caps A, A, B the loop reaches index 2, finds B
                    // unequal and replaces the default with a fresh StiCap.
                    if (!this.defaultValue.Equals(element))
                    {
                        this.defaultValue = new StiCap();
                        break;
                    }
                }
            }
        }

        private void CreateEditor(StackPanel panel)
        {
            AddColorButton(ref panel, defaultValue, "Color", defaultValue.Color.ToWpfColor());
            AddCheckBox(ref panel, defaultValue, "Fill", defaultValue.Fill);
            AddTextBoxInt(ref panel, defaultValue, "Height", defaultValue.Height);
            // Style is the only editor given the PropertyUpdate delegate, which calls
            // UpdateReport.
            AddComboBoxEnum(ref panel, defaultValue, "Style", defaultValue.Style.GetType(), defaultValue.Style, new PropertyGridV2UpdateDelegate(PropertyUpdate));
            AddTextBoxInt(ref panel, defaultValue, "Width", defaultValue.Width);
        }

        private void Initialize()
        {
            var expander = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(PropertyName),
            };
            expander.ExpandedChanged += new RoutedEventHandler(OnExpandedChanged);

            this.Content = expander;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
        #endregion

        #region Handles
        private void PropertyUpdate()
        {
            UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false);
        }

        private void OnExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // The handler removes itself on its first call, so later expand or collapse events
            // never reach it.
            expander.ExpandedChanged -= new RoutedEventHandler(OnExpandedChanged);
            // Nothing is built when the event reports a collapse or the expander has already been
            // built.
            if (!expander.IsExpanded || expander.IsBuild)
                return;

            // Marked before building so the IsBuild check above stops a second build.
            expander.IsBuild = true;

            // The shared value is computed at first expansion, so it reflects the objects' caps at
            // that moment rather than when the control loaded.
            GetDefaultValue();

            var panel = new StackPanel();
            CreateEditor(panel);

            expander.Content = panel;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribed first so the expander is created only on the first Loaded event.
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);
            Initialize();
        }
        #endregion
        
        public StiCapProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.Loaded += new RoutedEventHandler(this.This_Loaded);
        }
    }
}

/*
 * Shows text options as a collapsible group whose editors are built only the first time it is
 * expanded. The Loaded event triggers Initialize once, which installs an expander as the content.
 * The first expansion reads the current options into defaultValue and fills the expander with two
 * float boxes, two enum combo boxes and two check boxes, each given that instance. SetNewValue
 * writes that same instance back to every selected object, refreshes through UpdateReport and
 * reports the change through InvokeValueChanged.
 */
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiTextOptionsProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Despite the name, this holds the options being edited: the single object's own instance,
        /// or a new StiTextOptions when several objects are selected. It stays null until the
        /// expander is first opened.
        /// </summary>
        private StiTextOptions defaultValue = null;
        #endregion

        #region Methods.
        protected override void SetNewValue(object value)
        {
            // With several objects, only the last object's previous value survives the loop, and
            // that is what InvokeValueChanged receives.
            object oldValue = null;

            foreach (var obj in this.Objs)
            {
                var property = obj.GetType().GetProperty(this.PropertyName);

                if (property != null)
                {
                    oldValue = property.GetValue(obj);
                    // Each object receives the same reference, so after a multi-selection edit all
                    // of them share one options instance.
                    property.SetValue(obj, this.defaultValue, null);
                }
            }

            this.UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false, false);

            this.InvokeValueChanged(oldValue, this.defaultValue);
        }

        private void CheckDefaultValue()
        {
            // For a multi-selection, editing starts from default-constructed options instead of
            // any one object's values.
            if (this.Objs.Length > 1)
            {
                this.defaultValue = new StiTextOptions();
                return;
            }

            var propObj = this.Objs[0].GetType().GetProperty(this.PropertyName);
            this.defaultValue = (StiTextOptions)propObj.GetValue(this.Objs[0], null);
        }

        private void CreateEditor(StackPanel expanderContent)
        {
            // The six editors cover DistanceBetweenTabs, FirstTabOffset, HotkeyPrefix, LineLimit,
            // RightToLeft and Trimming. Each is given the options instance, the member name and
            // its current value.
            AddTextBoxFloat(ref expanderContent, this.defaultValue, "DistanceBetweenTabs", defaultValue.DistanceBetweenTabs);
            AddTextBoxFloat(ref expanderContent, this.defaultValue, "FirstTabOffset", defaultValue.FirstTabOffset);
            AddComboBoxEnum(ref expanderContent, this.defaultValue, "HotkeyPrefix", typeof(System.Drawing.Text.HotkeyPrefix), defaultValue.HotkeyPrefix);
            AddCheckBox(ref expanderContent, this.defaultValue, "LineLimit", defaultValue.LineLimit);
            AddCheckBox(ref expanderContent, this.defaultValue, "RightToLeft", defaultValue.RightToLeft);
            AddComboBoxEnum(ref expanderContent, this.defaultValue, "Trimming", typeof(StringTrimming), defaultValue.Trimming);
        }

        private void Initialize()
        {
            // Stretch lets the expander span the full width of the row.
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;

            var expander = new Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(this.PropertyName)
            };
            expander.ExpandedChanged += new RoutedEventHandler(OnExpandedChanged);
            this.Content = expander;
        }
        #endregion

        #region Event handlers.
        private void OnExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2Expander)sender;
            // This keeps the handler subscribed exactly once; the IsBuild check below is what keeps the
            // content from being built twice.
            expander.ExpandedChanged -= new RoutedEventHandler(OnExpandedChanged);
            expander.ExpandedChanged += new RoutedEventHandler(OnExpandedChanged);

            // Collapsing, or expanding again after the first build, does nothing. Values are
            // therefore read once, and changes made elsewhere later are not reloaded into the
            // editors.
            if (!expander.IsExpanded || expander.IsBuild)
                return;

            // The flag is set before the content is built, so a nested expansion event cannot
            // start a second build.
            expander.IsBuild = true;

            // This must run before CreateEditor, which dereferences defaultValue.
            CheckDefaultValue();

            var expanderContent = new System.Windows.Controls.StackPanel();
            CreateEditor(expanderContent);
            expander.Content = expanderContent;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing keeps Initialize from replacing the expander, and any built editors,
            // on later Loaded events.
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);
            this.Initialize();
        }
        #endregion

        #region Ctor.
        public StiTextOptionsProperty(IStiPropertyGrid propertyGrid, object[] objs) : 
            base(propertyGrid, objs, "TextOptions", false, true, false)
        {
            this.Loaded += new RoutedEventHandler(this.This_Loaded);
        }
        #endregion
    }
}

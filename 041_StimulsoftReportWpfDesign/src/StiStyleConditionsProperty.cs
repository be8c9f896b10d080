/*
 * Shows a style's conditions in the property grid as a caption and opens a conditions editor from
 * a "..." button. The editor works on the style's own Conditions collection, and on confirmation
 * that collection is assigned back to Value before the caption is rebuilt.
 */
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiStyleConditionsProperty : StiProperty
    {

        #region Properties
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiStyleConditionsProperty),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public StiButton3 Button { get; set; }

        #endregion

        /// <summary>
        /// Square brackets with the NoConditions text appear only for an empty collection. A
        /// non-empty collection, a null Value or any other type gets round brackets with the
        /// Conditions label.
        /// </summary>
        private void UpdateText()
        {
            var collection = this.Value as StiStyleConditionsCollection;

            if (collection != null && collection.Count == 0)
            {
                this.Text = "[" + StiLocalization.Get("FormConditions", "NoConditions") + "]";
                return;
            }

            this.Text = "(" + StiLocalization.Get("PropertyMain", "Conditions") + ")";
        }

        public StiStyleConditionsProperty(object[] values, System.Collections.Generic.List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // The style is captured once, so every click edits the conditions of the first
            // selected object.
            var style = values[0] as StiBaseStyle;

            this.Button = new StiButton3();
            this.Button.Click +=
                (a, b) =>
                {
                    var conditions = style.Conditions;
                    // The editor receives the same collection object the style holds, not a copy.
                    var editor = new StiStyleConditionsEditorWindow(conditions);
                    editor.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this.Button);
                    if (editor.ShowDialog() == true)
                    {
                        // The same reference is written back to Value on OK, and UpdateText is
                        // called directly so the caption reflects the new count.
                        this.Value = conditions;
                        UpdateText();
                    }
                };
            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.Content = "...";
            this.Button.IsTabStop = false;
            this.Button.Focusable = false;

            UpdateText();
        }

    }
}

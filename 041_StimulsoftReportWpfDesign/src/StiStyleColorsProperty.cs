/*
 * Shows a style's colour array in the property grid as a caption and opens a colour collection
 * editor from a "..." button. The caption depends only on whether Value holds at least one colour.
 * The dialog's result is written back through Value.
 */
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiStyleColorsProperty : StiProperty
    {

        #region Properties
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiStyleColorsProperty),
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

        protected override void OnValueChanged()
        {
            UpdateText();
        }

        /// <summary>
        /// Any Value that is not a Color array, null included, counts as no colours.
        /// </summary>
        private void UpdateText()
        {
            var colors = this.Value as System.Drawing.Color[];

            // Square brackets mark an array with at least one colour; an empty array, or a null
            // value, gets round brackets.
            if (colors != null && colors.Length > 0)
            {
                this.Text = "[" + StiLocalization.Get("PropertyMain", "StyleColors") + "]";
                return;
            }

            this.Text = "(" + StiLocalization.Get("PropertyMain", "StyleColors") + ")";
        }

        public StiStyleColorsProperty(object[] values, System.Collections.Generic.List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            this.Button = new StiButton3();
            this.Button.Click +=
                (a, b) =>
                {
                    // The colours are read by reflection from the first edited object, using the
                    // descriptor's property name, rather than from Value. Only values[0] is
                    // consulted.
                    var colors = values[0].GetType().GetProperty(properties[0].Name).GetValue(values[0]) as System.Drawing.Color[];
                    var editor = new StiColorCollectionEditorWindow(colors);
                    editor.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this.Button);
                    // ShowDialog returns true only on confirmation. A cancelled or closed dialog
                    // leaves Value as it was.
                    if (editor.ShowDialog() == true)
                    {
                        this.Value = editor.ResultColors;
                    }
                };
            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.Content = "...";
            this.Button.IsTabStop = false;
            // With Focusable false, clicking the button does not take keyboard focus from the
            // grid.
            this.Button.Focusable = false;

            UpdateText();
        }

    }
}

/*
 * Shows an image-valued property in the property grid as a bracketed, localized caption with a
 * small "..." button. The constructor reads the starting image through the first descriptor and
 * the first selected object, builds the button and sets the first caption. A click opens a simple
 * image editor on that image. A confirmed dialog stores the edited image in Value, and the
 * OnValueChanged override then recomputes the caption.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiImageProperty : StiProperty
    {
        #region Properties
        /// <summary>
        /// Caption shown in the grid. It never describes the image itself; it is one of two
        /// localized labels in square brackets.
        /// </summary>
        public string Text
        {
            get
            {
                return (string)GetValue(StiImageProperty.TextProperty);
            }
            set
            {
                SetValue(StiImageProperty.TextProperty, value);
            }
        }
        public StiButton3 Button { get; set; }
        #endregion

        #region Overridened Methods
        /// <summary>
        /// Recomputes the caption through UpdateText whenever the base class invokes this override.
        /// </summary>
        protected override void OnValueChanged()
        {
            UpdateText();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Any System.Drawing.Image, including subclasses, gives the "Image" label. Null or any
        /// other type gives the "NotAssigned" label.
        /// </summary>
        private void UpdateText()
        {
            if (Value is System.Drawing.Image)
                this.Text = "[" + StiLocalization.Get("PropertyMain", "Image") + "]";

            else
                this.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
        }
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiImageProperty), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        #endregion

        public StiImageProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // Only the first selected object and the first descriptor are read, so with several
            // objects selected the editor starts from the first object's image.
            var image = properties[0].GetValue(values[0]) as System.Drawing.Image;

            Button = new StiButton3();
            // The handler passes the image read above to the editor as its starting image.
            Button.Click += (a, b) =>
            {
                var editor = new StiSimpleImageEditorWindow(image)
                {
                    Owner = StiWindowHelper.FindWindow(Button)
                };

                // ShowDialog returns a nullable bool, so only an explicit true writes the edited
                // image back; false or null leaves Value as it was.
                if (editor.ShowDialog() == true)
                    this.Value = editor.Image;
            };
            Button.Width = 20;
            Button.Height = 20;
            // With IsTabStop and Focusable both false, keyboard navigation and focus pass over the
            // button.
            Button.IsTabStop = false;
            Button.Focusable = false;
            Button.Content = "...";


            // Sets the caption for the starting value, because no value change has happened yet
            // during construction.
            UpdateText();
        }
    }
}

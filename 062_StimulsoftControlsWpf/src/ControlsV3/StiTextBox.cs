using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A text box that loads the V3 theme; its subclasses override GetV3ID only to pick another style.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTextBox : System.Windows.Controls.TextBox, IStiWpfV3Control
    {
        public StiTextBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        /// <summary>
        /// Set by an editor while the user types and cleared when the text is applied, so the text is applied once.
        /// </summary>
        public bool IsChanged { get; set; }

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(object), typeof(StiTextBox),
            new PropertyMetadata(null, OnPartChanged));

        public static readonly DependencyProperty AdditionalDataProperty = DependencyProperty.Register(nameof(AdditionalData), typeof(object), typeof(StiTextBox),
            new PropertyMetadata(null, OnPartChanged));

        /// <summary>
        /// An icon or short text shown before the text (an expression mark, the side of a margin).
        /// </summary>
        public object Icon
        {
            get => GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        /// <summary>
        /// A control shown after the text, inside the box (the "..." button that opens an editor).
        /// </summary>
        public object AdditionalData
        {
            get => GetValue(AdditionalDataProperty);
            set => SetValue(AdditionalDataProperty, value);
        }

        /// <summary>
        /// The first icon or additional control gives the box a template with a place for each: the icon on the
        /// left, the text host in the middle, the control on the right.
        /// </summary>
        private static void OnPartChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = (StiTextBox)d;
            if (textBox.hasPartsTemplate)
                return;

            textBox.hasPartsTemplate = true;
            textBox.Template = CreatePartsTemplate();
        }

        private bool hasPartsTemplate;

        private static ControlTemplate CreatePartsTemplate()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));

            var dock = new FrameworkElementFactory(typeof(DockPanel));
            border.AppendChild(dock);

            var icon = new FrameworkElementFactory(typeof(ContentPresenter));
            icon.SetValue(DockPanel.DockProperty, Dock.Left);
            icon.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            icon.SetValue(MarginProperty, new Thickness(3, 0, 2, 0));
            icon.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(IconProperty));
            dock.AppendChild(icon);

            var additional = new FrameworkElementFactory(typeof(ContentPresenter));
            additional.SetValue(DockPanel.DockProperty, Dock.Right);
            additional.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            additional.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(AdditionalDataProperty));
            dock.AppendChild(additional);

            var host = new FrameworkElementFactory(typeof(ScrollViewer), "PART_ContentHost");
            host.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            dock.AppendChild(host);

            return new ControlTemplate(typeof(StiTextBox)) { VisualTree = border };
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTextBox;
        }
    }
}

/*
 * Gives a viewer text component an editable overlay: the constructor draws a translucent rectangle
 * the size of the component, and a press on it builds a TextBox styled from the component, adds it
 * and focuses it. The TextBox is built once and reused on later presses. Losing focus writes the
 * text back into the component, asks the visual to refresh, and takes the TextBox off the canvas.
 * Each text change flags the current report as edited, and Escape hands control to the viewer's
 * CloseEditor.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Viewer;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.Editable
{
    internal sealed class StiEditorTextBox : Canvas
    {
        private StiViewerControl viewer;
        private StiText textComp;
        private StiTextVisual visual;
        private Rect rect;

        private TextBox textBox = null;

        private void StiEditorCheckBox_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            // Marking the press handled keeps it from reaching the viewer surface underneath.
            e.Handled = true;

            // The TextBox is created and wired once; later presses only re-add and refocus it, so
            // handlers are never attached twice.
            if (this.textBox == null)
            {
                this.textBox = new TextBox()
                {
                    Width = this.rect.Width,
                    Height = this.rect.Height
                };

                // Alignments other than Left, Center and Right leave the TextBox's default
                // alignment.
                switch (this.textComp.HorAlignment)
                {
                    case StiTextHorAlignment.Left:
                        this.textBox.TextAlignment = global::Avalonia.Media.TextAlignment.Left;
                        break;

                    case StiTextHorAlignment.Center:
                        this.textBox.TextAlignment = global::Avalonia.Media.TextAlignment.Center;
                        break;

                    case StiTextHorAlignment.Right:
                        this.textBox.TextAlignment = global::Avalonia.Media.TextAlignment.Right;
                        break;
                }

                var color = StiBrush.ToColor(this.textComp.Brush);
                // A fully transparent component brush would leave the editor see-through over the
                // page, so an opaque white background is used instead.
                if (color.A == 0)
                    this.textBox.Background = global::Avalonia.Media.Brushes.White;
                else
                    this.textBox.Background = StiColorHelper.ToBrush(color);

                this.textBox.Foreground = StiBrushHelper.ToBrush(this.textComp.TextBrush, false);
                this.textBox.TextWrapping = this.textComp.TextOptions.WordWrap ? global::Avalonia.Media.TextWrapping.Wrap : global::Avalonia.Media.TextWrapping.NoWrap;

                var font = this.textComp.Font;

                this.textBox.FontStyle = font.Italic ? global::Avalonia.Media.FontStyle.Italic : global::Avalonia.Media.FontStyle.Normal;
                this.textBox.FontWeight = font.Bold ? global::Avalonia.Media.FontWeight.Bold : global::Avalonia.Media.FontWeight.Normal;
                this.textBox.FontFamily = new global::Avalonia.Media.FontFamily(font.FontFamily.Name);
                // Scales the font size by 4/3; for example, 12 becomes 16.
                this.textBox.FontSize = font.Size * 4f / 3f;

                string stringText = this.textComp.Text.Value;
                // The force-width alignment tag is stripped only for plain text, so it is not
                // shown or edited as visible characters.
                if (stringText != null && stringText.EndsWith(StiTextRenderer.StiForceWidthAlignTag) && !this.textComp.AllowHtmlTags)
                {
                    stringText = stringText.Substring(0, stringText.Length - StiTextRenderer.StiForceWidthAlignTag.Length);
                }
                this.textBox.Text = stringText;

                this.textBox.AcceptsReturn = true;
                this.textBox.AcceptsTab = false;

                this.textBox.TextChanged += TextBox_TextChanged;
                this.textBox.KeyDown += TextBox_KeyDown;
                this.textBox.LostFocus += TextBox_LostFocus;
            }

            // The TextBox is removed from the canvas whenever it loses focus, so it must be added
            // again on each new press.
            if (!this.Children.Contains(this.textBox))
                this.Children.Add(this.textBox);

            this.textBox.Focus();
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Every loss of focus commits the text, whether or not it changed.
            this.textComp.Text.Value = this.textBox.Text;

            this.visual.UpdateAfterEditable();

            if (this.Children.Contains(this.textBox))
                this.Children.Remove(this.textBox);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab and Enter are marked handled here, and Escape also asks the viewer to close the
            // editor.
            switch (e.Key)
            {
                case Key.Tab:
                    e.Handled = true;
                    break;

                case Key.Escape:
                    this.viewer.CloseEditor();
                    e.Handled = true;
                    break;

                case Key.Enter:
                    e.Handled = true;
                    break;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both the viewer and its report are checked for null before the edited flag is set.
            if (this.viewer != null && this.viewer.CurrentReport != null)
                this.viewer.CurrentReport.IsEditedInViewer = true;
        }

        public StiEditorTextBox(StiViewerControl viewer, StiText text, StiTextVisual visual, Rect rect)
        {
            this.viewer = viewer;
            this.textComp = text;
            this.visual = visual;
            this.rect = rect;

            var rectControl = new global::Avalonia.Controls.Shapes.Rectangle()
            {
                // Alpha 50 out of 255 keeps the fill faint, so the report content beneath stays
                // visible.
                Width = rect.Width,
                Height = rect.Height,
                Fill = new SolidColorBrush(global::Avalonia.Media.Color.FromArgb(50, 255, 215, 0)),
                Stroke = global::Avalonia.Media.Brushes.Gray,
                StrokeThickness = 2,
                RadiusX = 2,
                RadiusY = 2
            };

            rectControl.PointerPressed += StiEditorCheckBox_PointerPressed;

            this.Children.Add(rectControl);
        }
    }
}

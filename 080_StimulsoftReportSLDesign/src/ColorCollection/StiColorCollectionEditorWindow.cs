using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign.PropertyGrid;
using static Stimulsoft.Controls.Wpf.Extensions;

namespace Stimulsoft.Report.SLDesign.ColorCollection
{
    /// <summary>
    /// The SL designer's colour collection window (a chart style's colours): a colour box for each colour (a click
    /// picks another), Add and Remove (the last one), OK and Cancel. The caller reads DialogResult and StyleColors
    /// when it closes.
    /// </summary>
    public class StiColorCollectionEditorWindow : StiWindow
    {
        #region Fields
        private readonly List<System.Drawing.Color> colors;
        private readonly StackPanel panelColors = new StackPanel { Margin = new Thickness(4) };
        #endregion

        #region Properties
        public System.Drawing.Color[] StyleColors => colors.ToArray();
        #endregion

        #region Methods
        private void FillColors()
        {
            panelColors.Children.Clear();
            for (int index = 0; index < colors.Count; index++)
            {
                var colorIndex = index;
                var colorButton = new PropertyGridColorButton
                {
                    Height = 20,
                    Margin = new Thickness(2),
                    SelectedBrush = new SolidColorBrush(colors[index].ToWpfColor())
                };
                colorButton.SelectedColorChanged += (sender, e) => colors[colorIndex] = e.Color.ToGdiColor();
                panelColors.Children.Add(colorButton);
            }
        }

        private void AddButton(Panel panel, string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += click;
            panel.Children.Add(button);
        }
        #endregion

        public StiColorCollectionEditorWindow(System.Drawing.Color[] colors)
        {
            this.colors = colors?.ToList() ?? new List<System.Drawing.Color>();
            Title = StiLocalization.Get("PropertyCategory", "ColorsCategory");
            Width = 300;
            Height = 400;
            FillColors();

            var buttons = new WrapPanel();
            AddButton(buttons, StiLocalization.Get("Buttons", "Add"), (sender, e) =>
            {
                this.colors.Add(System.Drawing.Color.Gray);
                FillColors();
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "Remove"), (sender, e) =>
            {
                if (this.colors.Count == 0) return;
                this.colors.RemoveAt(this.colors.Count - 1);
                FillColors();
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "Ok"), (sender, e) => DialogResult = true);
            AddButton(buttons, StiLocalization.Get("Buttons", "Cancel"), (sender, e) => DialogResult = false);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(new ScrollViewer { Content = panelColors });
            Content = root;
        }
    }
}

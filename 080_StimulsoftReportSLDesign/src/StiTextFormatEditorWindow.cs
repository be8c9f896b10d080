using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's text format window: the engine's formats in a list (the current one selected), the format
    /// string and a sample formatted by the choice. OK writes the chosen format into the component; the caller reads
    /// DialogResult when it closes.
    /// </summary>
    public class StiTextFormatEditorWindow : StiWindow
    {
        #region Fields
        private readonly IStiTextFormat component;
        private readonly ListBox lbFormats = new ListBox { Margin = new Thickness(4) };
        private readonly TextBox tbFormat = new TextBox { Margin = new Thickness(4) };
        private readonly TextBlock tbSample = new TextBlock { Margin = new Thickness(4) };
        private StiFormatService format;
        #endregion

        #region Methods
        private void UpdateSample()
        {
            try
            {
                tbSample.Text = format.Format(format.Sample);
            }
            catch (FormatException)
            {
                tbSample.Text = string.Empty;
            }
        }

        private void AddButton(StackPanel panel, string text, bool result)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += (sender, e) =>
            {
                if (result && component != null) component.TextFormat = format;
                DialogResult = result;
            };
            panel.Children.Add(button);
        }
        #endregion

        public StiTextFormatEditorWindow(IStiTextFormat component)
        {
            this.component = component;
            format = (component?.TextFormat?.Clone() as StiFormatService) ?? new StiGeneralFormatService();
            Title = StiLocalization.Get("FormFormatEditor", "title");
            Width = 400;
            Height = 350;
            AcceptControl = lbFormats;

            var formats = new StiFormatService[]
            {
                new StiGeneralFormatService(), new StiNumberFormatService(), new StiCurrencyFormatService(),
                new StiDateFormatService(), new StiTimeFormatService(), new StiPercentageFormatService(),
                new StiBooleanFormatService(), new StiCustomFormatService()
            };
            foreach (var service in formats)
            {
                var item = new ListBoxItem { Content = service.ServiceName, Tag = service };
                lbFormats.Items.Add(item);
                if (service.GetType() == format.GetType()) lbFormats.SelectedItem = item;
            }
            lbFormats.SelectionChanged += (sender, e) =>
            {
                var service = (lbFormats.SelectedItem as ListBoxItem)?.Tag as StiFormatService;
                if (service == null || service.GetType() == format.GetType()) return;
                format = (StiFormatService)service.Clone();
                tbFormat.Text = format.StringFormat;
                UpdateSample();
            };

            tbFormat.Text = format.StringFormat;
            tbFormat.TextChanged += (sender, e) =>
            {
                format.StringFormat = tbFormat.Text;
                UpdateSample();
            };
            UpdateSample();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            AddButton(buttons, StiLocalization.Get("Buttons", "Ok"), true);
            AddButton(buttons, StiLocalization.Get("Buttons", "Cancel"), false);

            var bottom = new StackPanel();
            bottom.Children.Add(tbFormat);
            bottom.Children.Add(tbSample);
            bottom.Children.Add(buttons);

            var root = new DockPanel();
            DockPanel.SetDock(bottom, Dock.Bottom);
            root.Children.Add(bottom);
            root.Children.Add(lbFormats);
            Content = root;
        }
    }
}

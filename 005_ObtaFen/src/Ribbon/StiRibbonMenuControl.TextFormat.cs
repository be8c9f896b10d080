using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using ObtaFen.Components.TextFormats;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// The text format group of the home tab: the quick formats, the currency symbols, the date formats
    /// and the text format window.
    /// </summary>
    public sealed partial class StiRibbonMenuControl
    {
        #region Methods.TextFormat
        private void SetTextFormat(StiFormatService service)
        {
            try
            {
                this.designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "TextFormat"), true);
                this.designerControl.Report.GetCurrentPage().SetTextFormat(service);
                this.designerControl.Refresh();
                this.designerControl.InvokeSelectedObjectsChanged();
            }
            catch (Exception e)
            {
                Stimulsoft.Report.Wpf.StiWpfExceptionProvider.Show(e);
            }
        }

        private IStiTextFormat GetFirstTextFormat() =>
            this.designerControl.SelectedComponentsOnPage.OfType<IStiTextFormat>().FirstOrDefault();

        private void RibbonBarTextFormat_RunDialogButtonClick(object sender, RoutedEventArgs e)
        {
            var component = GetFirstTextFormat();
            if (component == null) return;

            this.designerControl.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);
            var window = new StiTextFormatEditorWindow(this.designerControl, component) { Owner = this.designerControl.Parameters.GetRootWindow() };
            if (window.ShowDialog() != true) return;

            foreach (var item in this.designerControl.SelectedComponentsOnPage.OfType<IStiTextFormat>())
                item.TextFormat = (StiFormatService)component.TextFormat.Clone();

            this.designerControl.Refresh();
        }

        /// <summary>Checks the quick format of the first selected text.</summary>
        private void ButtonTextFormat_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var format = GetFirstTextFormat()?.TextFormat;
            this.menuItemFormatGeneral.IsChecked = format is StiGeneralFormatService;
            this.menuItemFormatNumber.IsChecked = format is StiNumberFormatService && !(format is StiCurrencyFormatService) && !(format is StiPercentageFormatService);
            this.menuItemFormatCurrency.IsChecked = format is StiCurrencyFormatService;
            this.menuItemFormatDate.IsChecked = format is StiDateFormatService;
            this.menuItemFormatTime.IsChecked = format is StiTimeFormatService;
            this.menuItemFormatPercentage.IsChecked = format is StiPercentageFormatService;
            this.menuItemFormatBoolean.IsChecked = format is StiBooleanFormatService;
        }

        private void MenuItemFormatGeneral_Click(object sender, RoutedEventArgs e) => SetTextFormat(new StiGeneralFormatService());

        private void MenuItemFormatNumber_Click(object sender, RoutedEventArgs e) => SetTextFormat(new StiNumberFormatService());

        private void MenuItemFormatCurrency_Click(object sender, RoutedEventArgs e) => SetTextFormat(new StiCurrencyFormatService());

        private void MenuItemFormatDate_Click(object sender, RoutedEventArgs e) => SetTextFormat(new StiDateFormatService());

        private void MenuItemFormatTime_Click(object sender, RoutedEventArgs e) => SetTextFormat(new StiTimeFormatService());

        private void MenuItemFormatPercentage_Click(object sender, RoutedEventArgs e) => SetTextFormat(new StiPercentageFormatService());

        private void MenuItemFormatBoolean_Click(object sender, RoutedEventArgs e) => SetTextFormat(new StiBooleanFormatService());

        /// <summary>Lists the currency symbols of the specific cultures; a click sets a currency format with it.</summary>
        private void MenuItemCurrencySymbol_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var menu = (MenuItem)sender;
            if (menu.Items.Count > 0) return;

            var symbols = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(c => c.NumberFormat.CurrencySymbol).Distinct().OrderBy(s => s).Take(30);
            foreach (var symbol in symbols)
            {
                var item = new MenuItem { Header = symbol };
                item.Click += (s, args) => SetTextFormat(new StiCurrencyFormatService { Symbol = symbol });
                menu.Items.Add(item);
            }
        }

        /// <summary>Lists the current culture's date and time patterns; a click sets a date format with it.</summary>
        private void MenuItemDateTimeFormat_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var menu = (MenuItem)sender;
            if (menu.Items.Count > 0) return;

            var patterns = CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns().Distinct().Take(30);
            foreach (var pattern in patterns)
            {
                var item = new MenuItem { Header = DateTime.Now.ToString(pattern), Tag = pattern };
                item.Click += (s, args) => SetTextFormat(new StiDateFormatService((string)((MenuItem)s).Tag));
                menu.Items.Add(item);
            }
        }
        #endregion
    }
}

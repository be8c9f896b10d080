/*
 * Lets the user pick one of the report's style collections as a theme. On first load it lists the
 * distinct, non-empty collection names of the report's StiStyle entries as radio buttons, with the
 * first one checked. OnNext stores the checked name in ResultCollectionName. The invoice window
 * then keeps only that collection's styles and applies it.
 */
using System.Collections.Generic;

namespace Stimulsoft.Wizard.Wpf.Wizards.Invoice
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiThemesControl
    {
        private List<Stimulsoft.Report.StiStyle> styles = new List<Stimulsoft.Report.StiStyle>();
        private List<string> stylesCollection = new List<string>();
        private Stimulsoft.Report.StiReport report;

        public StiThemesControl(Stimulsoft.Report.StiReport report)
        {
            this.InitializeComponent();
            this.report = report;

            this.Loaded += this.OnLoaded;
        }

        /// <summary>
        /// Fills the panel with a radio button for each style collection of the report, the first one checked;
        /// its tag is the collection name that OnNext reads.
        /// </summary>
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The handler removes itself, so the list is built only on the first load.
            this.Loaded -= this.OnLoaded;
            this.styles.Clear();
            this.stylesCollection.Clear();
            this.panelStyles.Children.Clear();

            foreach (var baseStyle in this.report.Styles)
            {
                var style = baseStyle as Stimulsoft.Report.StiStyle;
                if (style == null)
                    continue;

                this.styles.Add(style);
                // Each name is kept once, in first-seen order. Styles without a collection name
                // add no entry.
                if (!string.IsNullOrEmpty(style.CollectionName) && !this.stylesCollection.Contains(style.CollectionName))
                    this.stylesCollection.Add(style.CollectionName);
            }

            foreach (var name in this.stylesCollection)
            {
                // IsChecked is evaluated before the button is added, so only the first button
                // starts checked.
                this.panelStyles.Children.Add(new System.Windows.Controls.RadioButton
                {
                    Content = name,
                    Tag = name,
                    Margin = new System.Windows.Thickness(4),
                    IsChecked = this.panelStyles.Children.Count == 0
                });
            }
        }

		public string ResultCollectionName { get; private set; }

		public void OnNext()
        {
            // Stays null when there are no collections or nothing is checked; the window then
            // applies no theme.
            this.ResultCollectionName = null;
            if (this.panelStyles.Children.Count > 0)
            {
                foreach (System.Windows.Controls.RadioButton rb in this.panelStyles.Children)
                {
                    if (rb.IsChecked == true)
                    {
                        this.ResultCollectionName = (string)rb.Tag;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the conversion fails.
        /// </summary>
        internal static System.Windows.Media.Imaging.BitmapSource ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            try
            {
                return Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
            }
            catch
            {
                return null;
            }
        }
    }
}

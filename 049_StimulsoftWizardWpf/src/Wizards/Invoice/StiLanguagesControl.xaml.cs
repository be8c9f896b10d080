/*
 * Offers one radio button per globalization culture defined in the report, so the wizard can
 * localize the report to one of them. The buttons are built once, on the first Loaded event, and
 * only when the report has globalization strings; otherwise the panel stays empty. The first
 * button is an "Auto" option that is checked and has no Tag, followed by the first English, German
 * and Russian cultures and then the remaining cultures in their original order. OnNext turns the
 * checked button's Tag into ResultCultureName, which stays null for "Auto" or an empty panel.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;

namespace Stimulsoft.Wizard.Wpf.Wizards.Invoice
{
    [DesignTimeVisible(false)]
    public partial class StiLanguagesControl : UserControl
    {
        #region Methods
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself, so reloading the control never adds duplicate buttons.
            this.Loaded -= this.This_Loaded;
            if (this.report.GlobalizationStrings.Count > 0)
            {
                // ToList gives a separate list, so the removals below reorder only the buttons and
                // leave the report's strings alone.
                var list = this.report.GlobalizationStrings.ToList();

                // This button has no Tag, so choosing it makes OnNext report null and the window
                // skips localization.
                var control = new Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton
                {
                    Width = 48,
                    Height = 48,
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0, 0, 4, 0),
                    Content = Base.Localization.StiLocalization.Get("Export", "Auto"),
                    IsChecked = true
                };
                this.panelLanguages.Children.Add(control);

                // Matching lower-cases the name and checks its prefix, so "de-DE" counts as
                // German. Only the first match for each prefix is moved to the front; any others
                // stay in the list.
                var en = list.FirstOrDefault(x => x.CultureName.ToLowerInvariant().StartsWithInvariant("en"));
                var de = list.FirstOrDefault(x => x.CultureName.ToLowerInvariant().StartsWithInvariant("de"));
                var ru = list.FirstOrDefault(x => x.CultureName.ToLowerInvariant().StartsWithInvariant("ru"));

                // Each found culture is removed from the list before its button is added, so the
                // loop at the end does not add it a second time.
                if (en != null)
                {
                    list.Remove(en);

                    var radioButtonEn = new Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton
                    {
                        Width = 48,
                        Height = 48,
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center,
                        Margin = new Thickness(0, 0, 4, 0),
                        Tag = en.CultureName,
                        Content = en.CultureName
                    };
                    this.panelLanguages.Children.Add(radioButtonEn);
                }

                if (de != null)
                {
                    list.Remove(de);

                    var radioButtonDe = new Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton
                    {
                        Width = 48,
                        Height = 48,
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center,
                        Margin = new Thickness(0, 0, 4, 0),
                        Tag = de.CultureName,
                        Content = de.CultureName
                    };
                    this.panelLanguages.Children.Add(radioButtonDe);
                }

                if (ru != null)
                {
                    list.Remove(ru);

                    var radioButtonRu = new Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton
                    {
                        Width = 48,
                        Height = 48,
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center,
                        Margin = new Thickness(0, 0, 4, 0),
                        Tag = ru.CultureName,
                        Content = ru.CultureName
                    };
                    this.panelLanguages.Children.Add(radioButtonRu);
                }

                // The cultures left over keep the order in which the report lists them.
                foreach (var item in list)
                {
                    var radioButton = new Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton
                    {
                        Width = 48,
                        Height = 48,
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        VerticalContentAlignment = VerticalAlignment.Center,
                        Margin = new Thickness(0, 0, 4, 0),
                        Tag = item.CultureName,
                        Content = item.CultureName
                    };
                    this.panelLanguages.Children.Add(radioButton);
                }
            }
        }

        /// <summary>
        /// Fills ResultCultureName from the first checked button in panel order. Every child of the
        /// panel is expected to be a PublishRadioButton.
        /// </summary>
        public void OnNext()
        {
            // The result is reset first, so a call with nothing checked, or with an empty panel,
            // leaves null rather than an earlier choice.
            this.ResultCultureName = null;
            if (this.panelLanguages.Children.Count > 0)
            {
                foreach (Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton radioButton in this.panelLanguages.Children)
                {
                    if (radioButton.IsChecked.GetValueOrDefault())
                    {
                        this.ResultCultureName = radioButton.Tag as string;
                        break;
                    }
                }
            }
        }
        #endregion

        #region Constructors
        public StiLanguagesControl(Stimulsoft.Report.StiReport report)
        {
            this.InitializeComponent();

            this.report = report;

            // The buttons are built on Loaded rather than here, once the control has been placed
            // into the window.
            this.Loaded += this.This_Loaded;
        }
        #endregion

        #region Properties
        public string ResultCultureName { get; private set; }
        #endregion

        #region Fields
        private Stimulsoft.Report.StiReport report;
        #endregion
    }
}

/*
 * A user control for choosing which pages an export covers: all pages, the current page, or page
 * ranges typed into a text box. The constructor loads the XAML and binds the named child controls,
 * then sets the localized texts and the theme colour. It also makes any typing in the text box
 * select the pages option. GetPagesRange turns the radio-button choice, the box text and
 * CurrentPage into a StiPagesRange, and SetPagesRange and Reset write a choice back into the
 * controls.
 */
using Avalonia.Controls;
using Avalonia;
using Avalonia.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;


namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public class StiPagesRangeControl : UserControl
    {
        #region Fields
        internal global::Avalonia.Controls.Expander expander;
        internal global::Avalonia.Controls.RadioButton radioButtonAll;
        internal global::Avalonia.Controls.RadioButton radioButtonCurrentPage;
        internal global::Avalonia.Controls.RadioButton radioButtonPages;
        internal global::Avalonia.Controls.TextBox textBoxCustom;
        internal global::Avalonia.Controls.TextBlock labelInfo;
        #endregion

        #region Properties
        /// <summary>
        /// Nothing on screen shows this value, so the caller must set it before calling
        /// GetPagesRange, which passes it into the range.
        /// </summary>
        public int CurrentPage { get; set; }
        #endregion

        #region Methods
        public StiPagesRangeControl()
        {
            InitializeComponent();
            Localize();
            DoScaling();
            // The handler is added for the tunnel phase, so it runs as the input travels down to
            // the box, before the box handles the typed text.
            this.textBoxCustom.AddHandler(InputElement.TextInputEvent, TextBoxCustom_TextInput, global::Avalonia.Interactivity.RoutingStrategies.Tunnel);
        }

        /// <summary>
        /// If no name scope is found, the fields keep their current values.
        /// </summary>
        private void InitializeComponent()
        {
            global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.expander = nameScope.Find<global::Avalonia.Controls.Expander>("expander");
                this.radioButtonAll = nameScope.Find<global::Avalonia.Controls.RadioButton>("radioButtonAll");
                this.radioButtonCurrentPage = nameScope.Find<global::Avalonia.Controls.RadioButton>("radioButtonCurrentPage");
                this.radioButtonPages = nameScope.Find<global::Avalonia.Controls.RadioButton>("radioButtonPages");
                this.textBoxCustom = nameScope.Find<global::Avalonia.Controls.TextBox>("textBoxCustom");
                this.labelInfo = nameScope.Find<global::Avalonia.Controls.TextBlock>("labelInfo");
            }
        }

        public void Localize()
        {
            StiRadioButtonInfoCreator.Do(this.radioButtonAll, StiLocalization.Get("Report", "RangeAll"), null, StiLocalization.Get("HelpViewer", "PageAll"));
            StiRadioButtonInfoCreator.Do(this.radioButtonCurrentPage, StiLocalization.Get("Report", "RangeCurrentPage"), null, StiLocalization.Get("HelpViewer", "CurrentPage"));
            StiRadioButtonInfoCreator.Do(this.radioButtonPages, StiLocalization.Get("Report", "RangePages"), null, StiLocalization.Get("HelpViewer", "RangePages"));

            // Avalonia marks access keys with an underscore, so an ampersand marker in the
            // localized text becomes an underscore.
            this.expander.Header = StiLocalization.Get("Report", "RangePage").Replace("&", "_");
            this.labelInfo.Text = StiLocalization.Get("Report", "RangeInfo");
        }

        private void DoScaling()
        {
            this.labelInfo.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        public Stimulsoft.Report.Export.StiPagesRange GetPagesRange()
        {
            var rangeType = Stimulsoft.Report.StiRangeType.All;
            // IsChecked is a nullable bool, so a null state counts as unchecked, and if neither of
            // the first two buttons is checked the result is Pages.
            if (radioButtonAll.IsChecked == true)
                rangeType = Stimulsoft.Report.StiRangeType.All;
            else if (radioButtonCurrentPage.IsChecked == true)
                rangeType = Stimulsoft.Report.StiRangeType.CurrentPage;
            else
                rangeType = Stimulsoft.Report.StiRangeType.Pages;

            return new Stimulsoft.Report.Export.StiPagesRange(rangeType, textBoxCustom.Text, CurrentPage);
        }

        public void SetPagesRange(Stimulsoft.Report.Export.StiPagesRange range)
        {
            switch (range.RangeType)
            {
                case Stimulsoft.Report.StiRangeType.All:
                    radioButtonAll.IsChecked = true;
                    break;

                case Stimulsoft.Report.StiRangeType.CurrentPage:
                    radioButtonCurrentPage.IsChecked = true;
                    break;

                case Stimulsoft.Report.StiRangeType.Pages:
                    radioButtonPages.IsChecked = true;
                    break;
            }
            // The text is copied for every range type, and a type not listed above leaves the
            // radio buttons as they were.
            this.textBoxCustom.Text = range.PageRanges;
        }

        public void Reset()
        {
            this.radioButtonAll.IsChecked = true;
            this.textBoxCustom.Text = string.Empty;
        }

        private void TextBoxCustom_TextInput(object sender, TextInputEventArgs e)
        {
            this.radioButtonPages.IsChecked = true;
        }

        /// <summary>
        /// With loadXaml false, only the fields are looked up again, and each field becomes null
        /// when no name scope exists.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);

            }
            this.expander = this.FindNameScope()?.Find<global::Avalonia.Controls.Expander>("expander");
            this.radioButtonAll = this.FindNameScope()?.Find<global::Avalonia.Controls.RadioButton>("radioButtonAll");
            this.radioButtonCurrentPage = this.FindNameScope()?.Find<global::Avalonia.Controls.RadioButton>("radioButtonCurrentPage");
            this.radioButtonPages = this.FindNameScope()?.Find<global::Avalonia.Controls.RadioButton>("radioButtonPages");
            this.textBoxCustom = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBox>("textBoxCustom");
            this.labelInfo = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelInfo");
        }
        #endregion
    }
}
